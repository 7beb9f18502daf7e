using UnityEngine;

using Facebook.Unity;

namespace VALROVIA {
	public class FacebookSDKIntegration : MonoBehaviour {
	
		void Awake () {
			// Pro builds skip the Facebook SDK entirely.
			if (PrefMgr.IsPro()){
				return;
			}

			// FB.Init is only called once; on later scene loads the app is just reactivated.
			if (!FB.IsInitialized) {
				FB.Init (InitCallback, OnHideUnity);
			} else {
				FB.ActivateApp ();
			}
		}

		void InitCallback ()
		{
			if (FB.IsInitialized) {
				FB.ActivateApp();
			} else {
				// Reported once per session so repeated failures do not flood the log.
				BugFix.ReportOnce("FacebookSDKIntegration.InitCallback","Failed to Initialize the Facebook SDK");
			}
		}

		void OnHideUnity (bool isGameShown)
		{
			if (!isGameShown) {
				// Pause the game - we want to stop the game running in the background because it consumes resources and it may interfere with the Facebook overlay.
				Time.timeScale = 0;
			} else {
				// Resume the game - we're getting focus again
				Time.timeScale = 1;
			}
		}
	}
}
