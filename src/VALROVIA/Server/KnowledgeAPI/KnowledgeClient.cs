using System;
using System.Collections;
using System.Collections.Generic;
using VALROVIA.IO;
using VALROVIA.Server.Util;


/// Minagerable client. You can send Knowledge to this baby. All the unity
/// specific overhead is relegated to @VALROVIA.Server.KnowledgeAPI.KnowledgeBackend
namespace VALROVIA.Server.KnowledgeAPI
{
    public class KnowledgeClient : IKnowledgeClient
    {
        public string EndPointURL;

        private IHttpClient m_Client = new DefaultHttpClient();

        private static System.Text.Encoding encoding = new System.Text.UTF8Encoding();
        private static IEncoder encoder = new GZipEncoder();

        /// <summary>
        /// The string goes through the encoder and is posted as bytes with no extra headers. The
        /// returned enumerator yields a PageData last, which the caller reads as the result.
        /// </summary>
        public IEnumerator StoreKnowledge(string _Data)
        {
            Dictionary<string, string> extraHeaders = new Dictionary<string, string>();
            
            Byte[] data = encoder.Encode(_Data);

            return m_Client.RequestData(EndPointURL, extraHeaders, data);
        }
    }

}
