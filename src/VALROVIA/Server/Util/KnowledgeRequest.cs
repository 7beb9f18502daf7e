using System;
using System.Collections.Generic;
using UnityEngine;


using uPromise;

namespace VALROVIA.Server.Util
{
    /// <summary>
    /// These values are negative, so they cannot collide with real HTTP status codes.
    /// </summary>
    public class PageDataConst
    {
        public const int ERROR_UNKNOWN = -1;
        public const int ERROR_SSL_HANDSHAKE = -2;
    }

    /// <summary>
    /// The two-argument constructor creates an empty header dictionary, while default(PageData) has
    /// null Text and Headers.
    /// </summary>
    public struct PageData
    {
        private int m_StatusCode;
        private string m_Text;
        private Dictionary<string, string> m_Headers;

        public PageData(int _statusCode, string _text)
        {
            m_StatusCode = _statusCode;
            m_Text = _text;
            m_Headers = new Dictionary<string, string>();
        }

        public PageData(int _statusCode, string _text, Dictionary<string, string> _headers)
        {
            m_StatusCode = _statusCode;
            m_Text = _text;
            m_Headers = _headers;
        }

        public int StatusCode { get { return m_StatusCode; } }

        public string Text { get { return m_Text; } }

        public Dictionary<string, string> Headers { get { return m_Headers; } }

        public static PageData FromWWW(WWW _www)
        {
            // WWW error are: if (error.IndexOf("404") != -1)
            // Error: 400: Http/1.0 400 Bad Request
            // Error: 0: Malformed Http request.
            // < responseHeader > responseHeader[STATUS] HTTP/1.1 400 Bad Request
            // 400: Http/1.0 400 Bad Request

            // Error: 598: javax.net.ssl.SSLHandshakeException: javax.net.ssl.SSLHandshakeException: Handshake failed
            // < responseHeader >  responseHeader[NULL] HTTP/1.1 598: javax.net.ssl.SSLHandshakeException: javax.net.ssl.SSLHandshakeException: Handshake failed
            // Cannot parse Http response status from www.responseHeaders
            // 598: javax.net.ssl.SSLHandshakeException: javax.net.ssl.SSLHandshakeException: Handshake failed
            PageData result;
            int statusCode;
            string text;

            Dump(_www);

            string httpStatusKey = FindHTTPStatusKey(_www);
            if (httpStatusKey != null)
            {
                string httpStatusValue;

                httpStatusValue = _www.responseHeaders[httpStatusKey];
                // Example: "HTTP/1.1 400 Bad Request" splits into HTTP/1.1, 400, Bad and Request.
                // Token 0 fails to parse, so the catch reads 400 from token 1 and keeps "Bad" as
                // the text.
                string[] arrays = httpStatusValue.Split(' ');

                try
                {
                    statusCode = int.Parse(arrays[0]);
                    text = arrays[1];

                }
                catch (FormatException)
                {
                    // Example: "598: javax.net.ssl.SSLHandshakeException: ..." fails on "598:" and
                    // again on token 1, so the result is ERROR_UNKNOWN with the whole header value
                    // as text.
                    try
                    {
                        statusCode = int.Parse(arrays[1]);
                        if (arrays.Length > 2)
                        {
                            text = arrays[2];
                        }
                        else
                        {
                            text = string.Empty;
                        }
                    }
                    catch (FormatException ex)
                    {
                        Debug.Log("Error parsing Http Status: " + httpStatusValue);
                        Debug.LogException(ex);
                        statusCode = PageDataConst.ERROR_UNKNOWN;
                        text = httpStatusValue;
                    }
                }

                // On 200 the single reason word is replaced by the full response body.
                if (statusCode == 200)
                {
                    text = _www.text;
                }
            }
            else
            {
                // In the android empty http response case we can load www.text into memory stil.
                // also exceptions to the rule are thrown into the WWW.error property
                if (!string.IsNullOrEmpty(_www.error))
                {
                    //Error: 400: Http/1.0 400 Bad Request
                    var match = System.Text.RegularExpressions.Regex.Match(_www.error, @"([0-9][0-9][0-9]): .*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // Example: "400: Http/1.0 400 Bad Request" matches, giving status 400 and the
                    // whole error string as text.
                    if (match.Success)
                    {

                        var _statusCode = match.Groups[1].Value;
                        statusCode = int.Parse(_statusCode);
                        text = _www.error;

                    }
                    else if (_www.error.IndexOf("javax.net.ssl.SSLHandshakeException") != -1)
                    {
                        // This branch runs only when no three-digit code matched, so "598:
                        // javax.net.ssl.SSLHandshakeException ..." yields 598, not
                        // ERROR_SSL_HANDSHAKE.
                        statusCode = PageDataConst.ERROR_SSL_HANDSHAKE;
                        text = _www.error;
                    }
                    else
                    {
                        Debug.Log("Unable to parse " + _www.error);
                        statusCode = PageDataConst.ERROR_UNKNOWN;
                        text = _www.error;
                    }

                }
                else
                {
                    // A response with no status header and no error is treated as success, with
                    // the body as text.
                    statusCode = 200;
                    text = _www.text;
                }
            }

            result = new PageData(statusCode, text, _www.responseHeaders);

            return result;

        }


        /// <summary>
        /// Find the Http Response Code.
        /// Had a problem when the Response didn't contain the HTTP/1.1
        /// This normally happend in the SSL error scenario:
        /// 
        /// www.responseHeaders.Add("STATUS", "HTTP/1.1 400 BAD REQUEST");
        /// < responseHeader >  responseHeader[null] HTTP/1.1 598: javax.net.ssl.SSLHandshakeException: javax.net.ssl.SSLHandshakeException: Handshake failed.
        ///
        /// So the koy is now null.
        /// </summary>
        /// <returns>The HTTP status key.</returns>
        /// <param name="_www">Www.</param>
        private static string FindHTTPStatusKey(WWW _www)
        {
            string[] keyz = { "STATUS", "NULL" };

            foreach (var key in keyz)
            {

                if (_www.responseHeaders.ContainsKey(key))
                {
                    return key;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs on every parse, including successful ones, and logs the whole body. The bytes line
        /// prints the array's type name, not its contents.
        /// </summary>
        private static void Dump(WWW _www)
        {

            Debug.Log("ERROR:" + _www.error);
            Debug.Log("isDone:" + _www.isDone);
            Debug.Log("bytes:" + _www.bytes);

            if (_www.responseHeaders != null)
            {
                Debug.Log("responseHeaders:" + _www.responseHeaders.Count);

                foreach (var key in _www.responseHeaders.Keys)
                {
                    Debug.Log("responseHeaders[" + key + "]:" + _www.responseHeaders[key]);
                }
            }

            Debug.Log("TEXT:" + _www.text);

        }



        /// <summary>
        /// There are no separators between fields, e.g. "PageDataStatus=200Text=ok".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("PageData");
            sb.Append("Status=").Append(m_StatusCode);
            sb.Append("Text=").Append(m_Text);
            return sb.ToString();
        }

    }
}
