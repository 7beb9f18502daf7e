/*
 * Opens store pages for an app on the running platform. Each public method reads
 * Application.platform and takes the matching store ID from the IApp passed in. On iOS and macOS
 * it opens a store URL through Application.OpenURL. On Android it picks the store reported by
 * ResourceBasedAndroidStoreService and starts a VIEW intent through JNI. IsOnStore reports whether
 * the current platform has a store ID, and is always true in the editors.
 */
using System;
using UnityEngine;

namespace VALROVIA.Store
{
    public class StoreService : IStoreService
    {
        public StoreService ()
        {
        }

        RuntimePlatform GetCurrentPlatform ()
        {
            RuntimePlatform pl = Application.platform;
            return pl;
        }

        public bool IsOnStore (IApp _App)
        {
            // Editors return true regardless of IDs; a player platform needs a non-empty ID for
            // that platform, and any other platform returns false.
            return
                GetCurrentPlatform () == RuntimePlatform.OSXEditor ||
                GetCurrentPlatform () == RuntimePlatform.WindowsEditor ||
                (GetCurrentPlatform () == RuntimePlatform.IPhonePlayer && 
				!String.IsNullOrEmpty (_App.GetAppIdIOS ())) ||
                (GetCurrentPlatform () == RuntimePlatform.Android && 
				!String.IsNullOrEmpty (_App.GetAppIdAndroid ())) ||
                (GetCurrentPlatform () == RuntimePlatform.OSXPlayer && 
				!String.IsNullOrEmpty (_App.GetAppIdOSX ()));
        }

        /// <summary>
        /// Each platform check is independent; on a platform not listed here nothing opens.
        /// </summary>
        public void OpenRateDialog (IApp _App)
        {
            if (GetCurrentPlatform () == RuntimePlatform.IPhonePlayer)
                OpenRateDialogIOS (_App.GetAppIdIOS ());
            if (GetCurrentPlatform () == RuntimePlatform.Android)
                OpenRateDialogAndroid (_App.GetAppIdAndroid ());
            if (GetCurrentPlatform () == RuntimePlatform.OSXPlayer)
                OpenRateDialogOSX (_App.GetAppIdOSX ());
        }

        /// <summary>
        /// On Android and macOS this opens the same pages as OpenRateDialog; only iOS goes through
        /// a separate app-store path.
        /// </summary>
        public void OpenBuyAppDialog (IApp _App)
        {
            if (GetCurrentPlatform () == RuntimePlatform.IPhonePlayer)
                OpenAppStoreDialogIOS (_App.GetAppIdIOS ());
            if (GetCurrentPlatform () == RuntimePlatform.Android)
                OpenRateDialogAndroid (_App.GetAppIdAndroid ());
            if (GetCurrentPlatform () == RuntimePlatform.OSXPlayer)
                OpenRateDialogOSX (_App.GetAppIdOSX ());
        }

        static void OpenAppStoreDialogIOS(string appID)
        {
            // Below iOS 6 the store site URL is opened directly.
            if (IsIOS6OrNewer ())
            OpenAppStoreDialogPopupIOS (appID);
            else
            OpenAppstoreSiteIOS (appID);
        }

        static void OpenAppStoreDialogPopupIOS(string appID)
        {
        }

        static bool IsIOS6OrNewer()
        {
            // The comparison result is treated like a comparer: zero or more means at least 6.0.
            bool rt = OSes.CompareIOSVersionTo ("6.0") >= 0;
            Debug.Log ("IsIOS6OrNewer: " + rt);
            return rt;
        }

        static bool IsIOS7OrNewer()
        {
            bool rt = OSes.CompareIOSVersionTo ("7.0") >= 0;
            Debug.Log ("IsIOS7OrNewer: " + rt);
            return rt;
        }

        static void OpenAppstoreSiteIOS(string appId)
        {
            Debug.LogWarning ("SystemInfo.operatingSystem = " + SystemInfo.operatingSystem);
            string AppstoreUrl = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=" + appId;
            // On iOS 7 and later the older WebObjects URL is replaced by the shorter app URL.
            if (IsIOS7OrNewer())
            AppstoreUrl = "itms-apps://itunes.apple.com/app/id" + appId + "?at=YOUR_AFFILIATE_TOKEN";
            OpenURL (AppstoreUrl);
        }

        static void OpenRateDialogOSX(string appId){
            string AppstoreUrl = "macappstore://itunes.apple.com/app/id" + appId;
            OpenURL (AppstoreUrl);
        }

        static void OpenRateDialogIOS(string appId)
        {
            string AppstoreUrl = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + appId;
            // Same version switch as in OpenAppstoreSiteIOS: the review-page URL is only used
            // below iOS 7.
            if (IsIOS7OrNewer ())
                AppstoreUrl = "itms-apps://itunes.apple.com/app/id" + appId + "?at=YOUR_AFFILIATE_TOKEN";
            OpenURL (AppstoreUrl);
        }

        static void OpenRateDialogMetro (string PackageFamilyName)
        {
            // The package family name, not an app ID, identifies the app in this review URL.
            string metrostoreurl = "ms-windows-store:REVIEW?PFN=" + PackageFamilyName;
            OpenURL (metrostoreurl);
        }

        static void OpenURL (string url)
        {
            // Every store URL passes through here, so each attempt is logged before it is opened.
            Debug.Log ("opening " + url);
            Application.OpenURL (url);
        }

        /// <summary>
        /// Opens the rate dialog android.
        /// </summary>
        /// <param name="appName">Application name == package name</param>
        void OpenRateDialogAndroid (string appName)
        {
            // Guards the JNI code below, which needs the Android Java runtime.
            if (GetCurrentPlatform () != RuntimePlatform.Android)
                return;			

            // Any other store value falls through the switch and nothing opens.
            switch (ResourceBasedAndroidStoreService.GetAndroidStore ()) {
                case AndroidStore.GooglePlay:
                    OpenRateDialogAndroidGooglePlay (appName);
                    break;
                case AndroidStore.Amazon:
                    OpenRateDialogAndroidAmazon (appName);
                    break;
                case AndroidStore.AndroidPit:
                    OpenRateDialogAndroidAndroidPit (appName);
                    break;
            }
        }
		
        void OpenRateDialogAndroidGooglePlay(string appName)
        {
			// Every Android store helper uses AndroidStartActionViewActivity, differing only in
			// the URI scheme and prefix.
			AndroidStartActionViewActivity("market://details?id=" + appName);
        }

        void OpenRateDialogAndroidAmazon(string appName)
        {
			AndroidStartActionViewActivity("http://www.amazon.com/gp/mas/dl/android?p=" + appName);
		}

        void OpenRateDialogAndroidAndroidPit(string appName)
        {
			AndroidStartActionViewActivity("appcenter://package/" + appName);
		}

        void AndroidStartActionViewActivity (string uri)
        {
            // Each Java handle sits in a using block, so all are released even when startActivity
            // reports an error.
            using (var actClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
                using (var intentObject = new AndroidJavaClass ("android.content.Intent")) {
                    using (var uriClass = new AndroidJavaClass ("android.net.Uri")) {
                        using (var activity = actClass.GetStatic<AndroidJavaObject> ("currentActivity")) {
                            using (var uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", uri)) {
                                // The intent is created with the VIEW action and the parsed URI,
                                // so Android picks whichever installed app handles that URI.
                                using (var intentObject2 = new AndroidJavaObject ("android.content.Intent", "android.intent.action.VIEW", uriObject)) {
                                    activity.Call ("startActivity", intentObject2);								
                                    // A pending Java exception is logged and cleared here;
                                    // otherwise it would stay set for later JNI calls.
                                    if (AndroidJNI.ExceptionOccurred () != IntPtr.Zero) {
                                        Debug.LogError ("Exception occurred while attempting to start the activity");
                                        AndroidJNI.ExceptionDescribe (); // log full stacktrace on console
                                        AndroidJNI.ExceptionClear ();
                                    }
										
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
