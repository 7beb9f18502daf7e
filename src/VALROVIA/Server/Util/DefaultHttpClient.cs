/*
 * Runs one HTTP request with Unity's WWW as a coroutine. It copies the extra headers, adds
 * Content-Length when a body is given, and waits for the response. Its final yielded value is a
 * PageData built from that response, which callers take as the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VALROVIA.Server.Util
{
    /// <summary>
    /// Http client.
    ///
    /// https://forum.unity3d.com/threads/www-does-not-read-http-error-codes.12871/
    /// http://docs.unity3d.com/ScriptReference/WWW-responseHeaders.html
    /// </summary>
	public class DefaultHttpClient : IHttpClient
    {
        public DefaultHttpClient()
        {

        }

        public IEnumerator RequestData(string _Uri, Dictionary<string, string> _ExtraHeaders, byte[] _PostData = null)
        {

            var postHeader = AsHeaders(_ExtraHeaders);

            byte[] postBytes = _PostData;
            // When there is no body, no Content-Length header is added.
            if (postBytes != null)
            {
                postHeader.Add("Content-Length", postBytes.Length.ToString());
            }

            string url = _Uri;
            
            WWW www = new WWW(url, postBytes, postHeader);

            yield return www;

            var pageData = PageData.FromWWW(www);

            yield return pageData;
        }



        private static Dictionary<string, string> AsHeaders(Dictionary<string, string> _ExtraHeaders)
        {
            Dictionary<string, string> Headers = new Dictionary<string, string>();

            // Copying into a new dictionary leaves the caller's dictionary unchanged when
            // Content-Length is added; a null argument throws here.
            foreach(var header in _ExtraHeaders)
            {
                Headers.Add(header.Key, header.Value);
            }

            return Headers;
        }
    }
}
