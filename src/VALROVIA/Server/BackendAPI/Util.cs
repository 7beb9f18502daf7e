/*
 * Turns JSON response bodies into AccessToken and UserInfo objects by deserializing them into a
 * string-keyed dictionary and reading fixed keys. The registration variant of GetAccessToken also
 * recognizes an error body and throws RegistrationException with its code.
 */
using System.Collections;
using System.Collections.Generic;
using VALROVIA.Persistence;

namespace VALROVIA.Server.BackendAPI
{
    public class Util
    {
        static ISerializor<string> Json = new JsonSerializor ();

        public static AccessToken GetAccessToken(IDictionary Res)
        {
            // Read through the non-generic IDictionary, so a missing key yields null instead of
            // throwing, and the field is left null.
            string access_token  = (string) Res [ "access_token"];
            string refresh_token = (string) Res [ "refresh_token"];
            string token_type    = (string) Res [ "token_type"];
            int expires_in = AsInt (Res [ "expires_in" ]);
            int created_at = AsInt (Res [ "created_at" ]);
            return new AccessToken (access_token, refresh_token, token_type, expires_in, created_at);
        }

        /// <summary>
        /// JSON numbers may arrive as int, long or string. A long outside int range makes
        /// Convert.ToInt32 throw, and "7200" parses to 7200.
        /// </summary>
        static int AsInt(object o)
        {
            if (o is int) {
                return (int) o;
            } else if (o is long) {
                return System.Convert.ToInt32 ((long) o);
            } else if (o is string) {
                return int.Parse ((string) o);
            }
            throw new System.Exception ("Cannot parse " + o + " of type " + o.GetType () + " into Int");
        }

        public static AccessToken GetAccessToken(string Text, bool registerFailuresPossible = false)
        {
            Dictionary<string, object> Res = Json.Deserialize<Dictionary<string, object>> (Text);

            if (!Res.ContainsKey ("access_token")) {
                // With registerFailuresPossible set, {"result":"error","code":103} throws
                // RegistrationException(103). Without the flag, the same body falls through to the
                // generic exception.
                if ( registerFailuresPossible && Res.ContainsKey ( "result" ) && ( string ) Res[ "result" ] == "error" ) {
                    int errorCode = AsInt( Res[ "code" ] );
                    throw new RegistrationException( errorCode );
                }
                throw new System.Exception ("Failed to generate an access_token: " + Text);
            }
            return GetAccessToken (  Res );
        }

        public static UserInfo GetUserInfo(IDictionary Res)
        {
            string uid   = (string) Res [ "uid"];
            string email = (string) Res [ "email"];
            string login = (string) Res [ "login"];
            return new UserInfo (uid, email, login);
        }

        public static UserInfo GetUserInfo(string Text)
        {
            Dictionary<string, object> Res = Json.Deserialize<Dictionary<string, object>> (Text);
            return GetUserInfo ( Res );
        }
    }
}
