/*
 * Backend contract with three GetAccessToken overloads that differ only by parameters, plus
 * GetUserInfo. All four return IEnumerator, the type Unity runs as coroutines.
 */
using System.Collections;

namespace VALROVIA.Server.BackendAPI
{
    public interface IBackendClient
    {
        IEnumerator GetAccessToken(string _ClientID, string _ClientSecret);
        IEnumerator GetAccessToken(string _ClientToken, string email, string password);
        IEnumerator GetAccessToken(string _ClientToken, string email, bool terms_and_policy, bool newsletter);
        IEnumerator GetUserInfo(string _AuthToken);
    }
}
