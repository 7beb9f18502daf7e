/*
 * Builds a feed-dialog URL for Facebook's share endpoint from the given fields, URL-escaping every
 * value except app_id. It opens the URL through OpenURL.OpenUrl, which also reports it to
 * analytics. The private constructor leaves only the static method to use.
 */
namespace VALROVIA
{
    public class Facebook
    {
        private Facebook()
        { }
        
       public static void OpenFacebookShare(string app_id, string link, string picture, string name, string caption, string description, string redirect_uri)
       {
           string url = "https://www.facebook.com/dialog/feed?app_id=" + app_id + 
               "&link=" + UnityEngine.WWW.EscapeURL(link) +
               "&picture=" + UnityEngine.WWW.EscapeURL(picture) +
               "&name=" + UnityEngine.WWW.EscapeURL(name) +
               "&caption=" + UnityEngine.WWW.EscapeURL(caption) +
               "&description=" + UnityEngine.WWW.EscapeURL(description) +
               "&redirect_uri=" + UnityEngine.WWW.EscapeURL(redirect_uri);
           
           OpenURL.OpenUrl(url, "Facebook Share", true);
       }

    }
}
