/*
 * Contract giving an app's name and its ids for iOS, Android and OSX.
 */
namespace VALROVIA.Store {
    public interface IApp {
        string GetAppName();
        string GetAppIdIOS();
        string GetAppIdAndroid();
        string GetAppIdOSX();
    }
}
