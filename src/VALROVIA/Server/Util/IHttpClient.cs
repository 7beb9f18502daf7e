/*
 * Contract for one request to a URI, with extra headers and post bytes, returning an IEnumerator.
 */
using System.Collections;
using System.Collections.Generic;

namespace VALROVIA.Server.Util
{
    public interface IHttpClient
    {
        IEnumerator RequestData(string uri, Dictionary<string, string> extraHeaders, byte[] postData);
    }
}
