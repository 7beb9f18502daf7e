/*
 * Data types for the account backend. AccessToken and UserInfo are set only through their
 * constructors, and the two exceptions carry the numeric codes that AccountBackend maps to
 * BackendErrorCode values.
 */
using System;

namespace VALROVIA.Server.BackendAPI
{
    public class AccessToken
    {
        public AccessToken( string access_token, string refresh_token, string token_type, int expires_in, long created_at )
        {
            this.access_token = access_token;
            this.refresh_token = refresh_token;
            this.token_type = token_type;
            this.expires_in = expires_in;
            this.created_at = created_at;
        }

        public string access_token { get; private set; }
        public string refresh_token { get; private set; }
        public string token_type { get; private set; }
        /// <summary>
        /// A lifetime in seconds; AccountBackend adds it to the cache time to decide whether the
        /// token is still valid.
        /// </summary>
        public int expires_in { get; private set; }
        /// <summary>
        /// Stored as a long, although Util passes a value already narrowed to int.
        /// </summary>
        public long created_at { get; private set; }
        public override string ToString ()
        {
            return string.Format( "{0}, access_token: {1}, refresh_token: {2}, token_type: {3}, expires_in: {4}, created_at: {5}",
                                  base.ToString(), access_token, refresh_token, token_type, expires_in, created_at );
        }
    }

    public class UserInfo
    {
        public UserInfo(string uid, string email, string login)
        {
            this.uid = uid;
            this.email = email;
            this.login = login;
        }

        public string uid { get; private set; }
        public string email { get; private set; }
        public string login { get; private set; }
        public override string ToString ()
        {
            return string.Format ("{0}, uid: {1}, email: {2}, login: {3}",
                                  base.ToString (), uid, email, login);
        }

    }

    public class HttpStatusException : Exception
    {
        /// <summary>
        /// The message joins both values, so code 404 with body "x" gives "StatusCode: 404: x".
        /// </summary>
        public HttpStatusException(int _Code, string _Text) : base(BuildMessage(_Code, _Text))
        {
            Code = _Code;
            Text = _Text;
        }

        /// <summary>
        /// The reply's HTTP status, or -1 or -2, which AccountBackend maps to connection and SSL
        /// handshake failures.
        /// </summary>
        public int Code { get; private set; }

        public string Text { get; private set; }

        private static string BuildMessage(int _Code, string _Text)
        {
            return "StatusCode: " + _Code + ": " + _Text;
        }
    }

    public class RegistrationException : Exception {
        /// <summary>
        /// No message is passed to the base, so only Code describes the failure.
        /// </summary>
        public RegistrationException(int _Code) {
            Code = _Code;
        }

        public int Code { get; private set; }
    }
}
