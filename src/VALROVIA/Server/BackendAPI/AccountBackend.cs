/*
 * Handles log-in and sign-up as a chain of three HTTP steps run as promises: get an application
 * token with client credentials, get a user token by password or registration, then fetch the
 * user's info with that token. Each request is a BackendClient coroutine that AsPromise turns into
 * a promise. Non-200 replies are thrown and come back as rejections carrying a BackendErrorCode.
 * Both tokens are cached with the time they arrived and reused until expires_in seconds pass.
 * Start must run before any call, since it builds the client from Server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using uPromise;
using VALROVIA.Persistence;
using VALROVIA.Server.Util;
using VALROVIA.Util;

namespace VALROVIA.Server.BackendAPI
{
    public class AccountBackend : MonoBehaviour, IAccountBackend
    {
        /// <summary>
        /// The base address handed to BackendClient in Start; endpoint paths are appended to it
        /// directly.
        /// </summary>
        public string Server;
        public string ClientId;
        public string ClientSecret;

        private IBackendClient m_BackendClient;
        private AccessToken m_AccessToken;
        /// <summary>
        /// Seconds from the time service at caching; the token stays valid until this plus
        /// expires_in.
        /// </summary>
        private long m_AccessTokenTime;
        private AccessToken m_AuthToken;
        private long m_AuthTokenTime;
        private ITimeService m_TimeService = new DefaultTimeService();

        void Start()
        {
            BackendClient backend_client = new BackendClient();
            Debug.Log( "Using backend " + Server );
            backend_client.ServerURL = Server;
            m_BackendClient = backend_client;
        }

        public Promise<UserInfo> Login(string email, string password)
        {
            // Each step waits for the previous one, so the client token exists before the user
            // token is requested.
            // The user token of an earlier log-in is dropped, so the typed account is asked for.
            m_AuthToken = null;
            return GetClientCredentialsPromise().Then(x => GetLoginPromise(email, password)).Then(y => GetUserInfoPromise());
        }

        /// <summary>
        /// Unlike Login, the cached user token is kept here, but the register step always calls the
        /// server and overwrites it before user info is fetched.
        /// </summary>
        public Promise<UserInfo> RegisterAccount(string email, bool terms_and_policy, bool newsletter)
        {
            return GetClientCredentialsPromise().Then(x => GetRegisterAccountPromise(email, terms_and_policy, newsletter)).Then(y => GetUserInfoPromise());
        }

        /// <summary>
        /// An unexpired cached token resolves at once with no request. Otherwise, a non-200 reply
        /// throws HttpStatusException inside Then, and that is returned as a rejection with a
        /// mapped code.
        /// </summary>
        Promise<AccessToken> GetClientCredentialsPromise()
        {
            if (IsValidClientCredentials())
            {
                return PromiseFactory.StartNew(() => m_AccessToken);
            }
            else
            {
                return AsPromise<PageData>(m_BackendClient.GetAccessToken(ClientId, ClientSecret)).
                    Then(JSON_PD => {
                        try
                        {
                            AccessToken AT = ParseAccessToken(JSON_PD);
                            CacheAccessToken(AT);
                            return PromiseFactory.StartNew(() => AT);
                        }
                        catch (HttpStatusException re)
                        {
                            return Promise.Reject<AccessToken>(AsGetClientCredentialsErrorCode(re));
                        }
                    });
            }
        }

        /// <summary>
        /// Only -2 and -1 get their own values. Any real HTTP status, such as 500, is logged and
        /// reported as UNKNOWN_ERROR.
        /// </summary>
        BackendErrorCode AsGetClientCredentialsErrorCode(HttpStatusException re)
        {
            BackendErrorCode code = BackendErrorCode.UNKNOWN_ERROR;
            if (re.Code == -2)
                code = BackendErrorCode.CLIENT_SSL_HANDSHAKE;
            else if (re.Code == -1)
                code = BackendErrorCode.CONNECTION_FAILED;
            else
                Debug.LogException(re);

            return code;
        }

        Promise<AccessToken> GetLoginPromise(string email, string password)
        {
            if (IsValidUserCredentials())
            {
                return PromiseFactory.StartNew(() => m_AuthToken);
            }
            else
            {
                // Uses the client token cached by the preceding credentials step.
                return AsPromise<PageData>(m_BackendClient.GetAccessToken(m_AccessToken.access_token, email, password)).
                    Then(JSON_PD => {
                        try
                        {
                            AccessToken AT = ParseAccessToken(JSON_PD);
                            CacheAuthToken(AT);
                            return PromiseFactory.StartNew(() => AT);

                        }
                        catch (HttpStatusException re)
                        {
                            return Promise.Reject<AccessToken>(AsLoginErrorCode(re));
                        }
                    });
            }
        }

        /// <summary>
        /// Here -1 and -2 are not mapped, so a connection failure during log-in comes back as
        /// UNKNOWN_ERROR. Only 401 and 403 get their own codes.
        /// </summary>
        BackendErrorCode AsLoginErrorCode(HttpStatusException re)
        {
            BackendErrorCode code = BackendErrorCode.UNKNOWN_ERROR;
            if (re.Code == 401)
            {
                code = BackendErrorCode.LOGIN_UNSUCCESSFUL;
            }
            else if (re.Code == 403)
            {
                code = BackendErrorCode.DRAGONBOX_PRO_REQUIRED;
            }
            else
            {
                Debug.LogException(re);
            }

            return code;
        }

        Promise<UserInfo> GetUserInfoPromise()
        {
            // Sends a Bearer request with the user token cached by the login or register step. A
            // non-200 reply rejects with the PageData itself instead of an error code.
            return AsPromise<PageData>(m_BackendClient.GetUserInfo(m_AuthToken.access_token)).
                Then(PD => PD.StatusCode != 200
                     ? Promise.Reject<UserInfo>(PD)
                     : PromiseFactory.StartNew(() => Util.GetUserInfo(PD.Text)));
        }

        /// <summary>
        /// There is no cached shortcut here, so every call registers on the server.
        /// </summary>
        Promise<AccessToken> GetRegisterAccountPromise(string email, bool terms_and_policy, bool newsletter)
        {
            return AsPromise<PageData>(m_BackendClient.GetAccessToken(m_AccessToken.access_token, email, terms_and_policy, newsletter)).
                Then(JSON_PD =>
                     {
                        try
                        {
                            // Throws RegistrationException with the server's code when the body
                            // reports an error, or HttpStatusException on a non-200 status; each
                            // is mapped below.
                            AccessToken AT = ParseRegisterAccessToken(JSON_PD);
                            CacheAuthToken(AT);
                            return PromiseFactory.StartNew(() => AT);

                        }
                        catch (RegistrationException re)
                        {
                            return Promise.Reject<AccessToken>(AsRegisterErrorCode(re));
                        }
                        catch (HttpStatusException he)
                        {
                            return Promise.Reject<AccessToken>(AsGetClientCredentialsErrorCode(he));
                        }
                    });
        }

        /// <summary>
        /// 103 means the account exists, and 101 or 102 means an invalid email. Any other code is
        /// logged and reported as UNKNOWN_ERROR.
        /// </summary>
        BackendErrorCode AsRegisterErrorCode(RegistrationException re)
        {
            BackendErrorCode code = BackendErrorCode.UNKNOWN_ERROR;
            if( re.Code == 103 )
                code = BackendErrorCode.REGISTER_USER_ALREADY_EXISTS;
            else if( re.Code == 101 || re.Code == 102 )
                code = BackendErrorCode.REGISTER_INVALID_EMAIL;
            else
                Debug.LogException(re);

            return code;
        }

        bool IsValidClientCredentials()
        {
            // A token cached at 1000 with expires_in 7200 counts as valid while now is below 8200.
            return m_AccessToken != null && m_AccessTokenTime + m_AccessToken.expires_in > m_TimeService.NowInSeconds();
        }

        bool IsValidUserCredentials()
        {
            return m_AuthToken != null && m_AuthTokenTime + m_AuthToken.expires_in > m_TimeService.NowInSeconds();
        }

        void CacheAccessToken(AccessToken _AccessToken)
        {
            m_AccessToken = _AccessToken;
            m_AccessTokenTime = m_TimeService.NowInSeconds();
        }

        void CacheAuthToken(AccessToken _AccessToken)
        {
            m_AuthToken = _AccessToken;
            m_AuthTokenTime = m_TimeService.NowInSeconds();
        }

        /// <summary>
        /// Non-200 replies become exceptions carrying the status and body. A 200 body goes to Util,
        /// which throws if it has no access_token.
        /// </summary>
        AccessToken ParseAccessToken(PageData _PageData)
        {
            if ( _PageData.StatusCode != 200 )
            {
                throw new HttpStatusException( _PageData.StatusCode, _PageData.Text );
            }
            return Util.GetAccessToken( _PageData.Text );
        }

        AccessToken ParseRegisterAccessToken(PageData _PageData)
        {
            if ( _PageData.StatusCode != 200 )
            {
                throw new HttpStatusException( _PageData.StatusCode, _PageData.Text );
            }
            return Util.GetAccessToken( _PageData.Text, true );
        }

        /// <summary>
        /// Bridges a coroutine to a promise: the handler runs the coroutine on this component and
        /// settles the deferred when it ends. If the object is deactivated first, the coroutine
        /// stops and the promise is never settled.
        /// </summary>
        Promise<T> AsPromise<T>(IEnumerator Routine)
        {
            Deferred<T> deferred = new Deferred<T>();
            StartCoroutine( IEnumeratorAsPromise_CoroutineHandler(Routine, deferred) );
            return deferred.Promise;
        }

        IEnumerator IEnumeratorAsPromise_CoroutineHandler<T>(IEnumerator Routine, Deferred<T> deferred)
        {
            Coroutine<T> routine = this.StartCoroutine<T>(Routine);
            yield return routine.coroutine; /* providing the original routine */
            // Reading Value inside try turns any exception it raises into a rejection instead of
            // letting it escape the coroutine.
            try {
                T result = routine.Value;
                deferred.Resolve( result );

            } catch( Exception e ) {
                deferred.Reject( e );
            }
        }
     }
}
