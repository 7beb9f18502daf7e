// Stand-in for the Unity engine API used by src: WWW and WWWForm. Not the engine: requests go
// through System.Net.Http on a background task (ftp:// through FtpWebRequest), and only to this
// machine (localhost, 127.x, ::1); any other host answers an error without anything being sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        /// <summary>
        /// Requests here fail with an error after 30 seconds, while Unity's WWW sets no timeout of
        /// its own.
        /// </summary>
        static readonly HttpClient s_Http = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            Timeout = TimeSpan.FromSeconds(30)
        };

        readonly string m_Url;
        volatile bool m_IsDone;
        string m_Error;
        byte[] m_Bytes = new byte[0];
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        string m_Text;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
        {
        }

        // A POST when there is post data, else a GET.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Fail("Malformed URL");
                return;
            }
            if (!uri.IsLoopback)
            {
                Fail("Couldn't resolve host '" + uri.Host + "'");
                return;
            }
            Dictionary<string, string> sent = headers == null ? new Dictionary<string, string>() : new Dictionary<string, string>(headers);
            if (uri.Scheme == Uri.UriSchemeFtp) Task.Run(() => Ftp(uri));
            else Task.Run(() => Http(uri, postData, sent));
        }

        void Fail(string error)
        {
            m_Error = error;
            m_IsDone = true;
        }

        async Task Http(Uri uri, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri))
                {
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        string contentType;
                        if (!headers.TryGetValue("Content-Type", out contentType)) contentType = "application/x-www-form-urlencoded";
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) continue;
                        if (string.Equals(h.Key, "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    using (HttpResponseMessage response = await s_Http.SendAsync(request).ConfigureAwait(false))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        Dictionary<string, string> received = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        received["STATUS"] = "HTTP/" + response.Version.Major + "." + response.Version.Minor + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) received[h.Key] = string.Join(", ", h.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) received[h.Key] = string.Join(", ", h.Value);
                        m_Bytes = body;
                        m_ResponseHeaders = received;
                        if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = Innermost(e).Message;
            }
            m_IsDone = true;
        }

        void Ftp(Uri uri)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                if (!string.IsNullOrEmpty(uri.UserInfo))
                {
                    string[] parts = uri.UserInfo.Split(new[] { ':' }, 2);
                    request.Credentials = new NetworkCredential(Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty);
                }
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    m_Bytes = ms.ToArray();
                }
            }
            catch (Exception e)
            {
                m_Error = Innermost(e).Message;
            }
            m_IsDone = true;
        }

        static Exception Innermost(Exception e)
        {
            while (e.InnerException != null) e = e.InnerException;
            return e;
        }

        public bool isDone { get { return m_IsDone; } }

        public string error { get { return m_IsDone ? m_Error : null; } }

        public byte[] bytes { get { return m_IsDone ? m_Bytes : new byte[0]; } }

        public string text
        {
            get
            {
                if (!m_IsDone) return string.Empty;
                if (m_Text == null)
                {
                    using (StreamReader reader = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
                        m_Text = reader.ReadToEnd();
                }
                return m_Text;
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return m_IsDone ? m_ResponseHeaders : new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }
        }

        // Decodes the downloaded image into the texture (its size becomes the image's).
        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (!m_IsDone || m_Bytes.Length == 0) return;
            texture.LoadImage(m_Bytes);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        sealed class Field
        {
            public string Name;
            public byte[] Data;
        }

        readonly List<Field> m_Fields = new List<Field>();

        public WWWForm()
        {
        }

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new Field { Name = fieldName, Data = Encoding.UTF8.GetBytes(value ?? string.Empty) });
        }

        // "a=1&b=2" (URL-encoded).
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (Field f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(f.Name)).Append('=').Append(WWW.EscapeURL(Encoding.UTF8.GetString(f.Data)));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }
    }
}
