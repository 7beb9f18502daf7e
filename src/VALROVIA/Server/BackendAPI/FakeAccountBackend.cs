/*
 * Answers account registration and login from a list of email addresses held in memory, after a
 * random wait, instead of contacting a server. Each public method creates a Deferred, runs a
 * coroutine on the MonoBehaviour passed to the constructor to settle it, and returns its promise
 * at once. Newly registered addresses are kept only as long as this instance exists.
 */
using System.Collections.Generic;
using UnityEngine;
using uPromise;
using System.Linq;
using System.Collections;
using VALROVIA.Server.BackendAPI;

namespace VALROVIA.Server.BackendAPI
{
    //
    // Simulates sending an email but doesn't and really calls the Registration callback
    //
    public class FakeAccountBackend : IAccountBackend
    {
        private MonoBehaviour m_Root;

        private List<string> KnownUsers = new List<string>()
        {
            "test@test.com",
            "testpro@test.com"
        };

        public FakeAccountBackend(MonoBehaviour _MnB)
        {
            m_Root = _MnB;
        }

        private IEnumerator RegisterAccount_LL(string email, bool terms_and_policy, bool newsletter, Deferred<UserInfo> Deferred)
        {
            // Random.Range with int arguments excludes the maximum, so the wait is 1 or 2 whole
            // seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3));

            // A listed address is rejected as already existing before the format check runs.
            if (KnownUsers.Contains(email))
            {
                Deferred.Reject(BackendErrorCode.REGISTER_USER_ALREADY_EXISTS);
            }
            else if(!IsEmailValid(email))
            {
                Deferred.Reject(BackendErrorCode.REGISTER_INVALID_EMAIL);
            }
            else
            {
                KnownUsers.Add(email);
                Deferred.Resolve(CreateUserInfo(email));
            }
            Debug.Log(">> " + KnownUsers.Count + "Known Users");
        }

        public Promise<UserInfo> RegisterAccount(string email, bool terms_and_policy, bool newsletter)
        {
            var Deferred = new Deferred<UserInfo>();
            // Unity stops coroutines when their host object is destroyed or deactivated, and the
            // promise then stays pending.
            m_Root.StartCoroutine(RegisterAccount_LL(email, terms_and_policy, newsletter, Deferred));
            return Deferred.Promise;
        }

        private bool IsEmailValid(string email)
        {
            RegexUtilities Regex = new RegexUtilities();
            return Regex.IsValidEmail(email);
        }

        private bool IsPasswordValid(string email, string password)
        {
            return email == password;
        }

        public Promise<UserInfo> Login(string email, string password)
        {
            var Deferred = new Deferred<UserInfo>();
            m_Root.StartCoroutine(Login_LL(email, password, Deferred));
            return Deferred.Promise;
        }

        private IEnumerator Login_LL(string email, string password, Deferred<UserInfo> Deferred)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3));

            if (!KnownUsers.Contains(email) || !IsPasswordValid(email, password))
            {
                Deferred.Reject(BackendErrorCode.LOGIN_UNSUCCESSFUL);
            } 
            else if (PrefMgr.IsPro() && email != "testpro@test.com")
            {
                Deferred.Reject(BackendErrorCode.DRAGONBOX_PRO_REQUIRED);
            }
            else
            {
                Deferred.Resolve(CreateUserInfo(email));
            }
        }

        static UserInfo CreateUserInfo(string email)
        {
            // Each call creates a new GUID and a name number from 1 to 32767, so two logins with
            // the same email return different ids.
            return new UserInfo(System.Guid.NewGuid().ToString(), 
                                email,
                               "Anonymous." + UnityEngine.Random.Range(1, 32768));
        }
    }
}
