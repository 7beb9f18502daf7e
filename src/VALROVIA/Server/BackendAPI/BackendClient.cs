/*
 * Builds form-encoded requests for the account server and returns IHttpClient.RequestData
 * enumerators, which do nothing until the caller runs them; AccountBackend runs them as
 * coroutines. The GetAccessToken overloads differ only in their parameters: two strings for client
 * credentials, one string for a refresh token, a client token with email and password for a
 * password grant, and a client token with email and two flags for registration. ServerURL must be
 * set before any call.
 */
using System.Collections.Generic;
using VALROVIA.Server.Util;

namespace VALROVIA.Server.BackendAPI
{ 
    public class BackendClient : IBackendClient
    {
        public string ServerURL;
        IHttpClient m_Client = new DefaultHttpClient ();

        /// <summary>
        /// Paths begin with a slash and are appended as they are, so a ServerURL ending in a slash
        /// yields a double slash.
        /// </summary>
        string BackendRoot { get { return ServerURL; } }

        public System.Collections.IEnumerator GetAccessToken(string _ClientID, string _ClientSecret)
        {
            Dictionary<string, string> headers = new Dictionary<string, string> ();
            UnityEngine.WWWForm form = new UnityEngine.WWWForm ();
            form.AddField ( "grant_type"   , "client_credentials" );
            form.AddField ( "client_id"    , _ClientID            );
            form.AddField ( "client_secret", _ClientSecret        );
            return m_Client.RequestData ( BackendRoot + "/oauth/token", headers, form.data );
        }

        public System.Collections.IEnumerator GetAccessToken(string _RefreshToken)
        {
            Dictionary<string, string> headers = new Dictionary<string, string> ();
            UnityEngine.WWWForm form = new UnityEngine.WWWForm ();
            form.AddField ( "grant_type"   , "refresh_token" );
            form.AddField ( "refresh_token", _RefreshToken   );
            return m_Client.RequestData ( BackendRoot + "/oauth/token", headers, form.data );
        }

        /// <summary>
        /// Registration posts to the account register endpoint instead of the token endpoint and
        /// sends no password. Both flags are sent as "true" or "false".
        /// </summary>
        public System.Collections.IEnumerator GetAccessToken(string _ClientToken, string email, bool terms_and_policy, bool newsletter) {
            Dictionary<string, string> headers = new Dictionary<string, string> ();
            UnityEngine.WWWForm form = new UnityEngine.WWWForm ();
            form.AddField ( "access_token"      , _ClientToken         );
            form.AddField ( "terms_and_policy"  , BoolParam(terms_and_policy));
            form.AddField ( "news_agree"        , BoolParam(newsletter));
            form.AddField ( "email"             , email                );
            form.AddField ( "scope"             , "contact public"     );
            return m_Client.RequestData ( BackendRoot + "/api/v1/account/register", headers, form.data );
        }

        /// <summary>
        /// The client token goes as a form field, and the user's email is sent as the username.
        /// </summary>
        public System.Collections.IEnumerator GetAccessToken(string _ClientToken, string email, string password)
        {
            Dictionary<string, string> headers = new Dictionary<string, string> ();
            UnityEngine.WWWForm form = new UnityEngine.WWWForm ();
            form.AddField ( "grant_type"     , "password"       );
            form.AddField ( "access_token"   , _ClientToken     );
            form.AddField ( "username"       , email            );
            form.AddField ( "password"       , password         );
            form.AddField ( "scope"          , "contact public" );
            return m_Client.RequestData ( BackendRoot + "/oauth/token", headers, form.data );
        }

        /// <summary>
        /// There is no form body; the user token travels only in the Authorization header as a
        /// Bearer value.
        /// </summary>
        public System.Collections.IEnumerator GetUserInfo(string _AuthToken)
        {
            Dictionary<string, string> headers = new Dictionary<string, string> ();
            headers.Add ("Authorization", "Bearer " + _AuthToken);
            return m_Client.RequestData ( BackendRoot + "/api/v1/account/info", headers, null);
        }

        private string BoolParam(bool p) {
            return p ? "true" : "false";
        }
    }
}
