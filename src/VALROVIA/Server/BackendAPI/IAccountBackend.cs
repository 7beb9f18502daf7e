/*
 * Account contract whose Login and RegisterAccount each return a uPromise Promise of UserInfo.
 */
using uPromise;

namespace VALROVIA.Server.BackendAPI
{
    public interface IAccountBackend
    {
        Promise<UserInfo> Login(string email, string password);
        Promise<UserInfo> RegisterAccount(string email, bool terms_and_policy, bool newsletter);
    }
}
