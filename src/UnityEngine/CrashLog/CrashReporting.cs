using UnityEngine;
using System;

namespace UnityEngine.CrashLog
{
	/// <summary>
	/// Unity crash reporting.
	/// Follow instructions to add this to your scene:
	/// Android Setup:
	/// [ ] Attach this script to root GameObject in your scene.
	/// [ ] Set an ID For your project and place this in the editable App ID attribute
	/// [ ] Set Version in Unity Project Settings and BundleID in Build Settings
	/// PC Setup:
	/// [ ] Attach this script to root GameObject in your scene (not manditory, but is the best way to use this)
	/// [ ] Call CrashReporting.Init(<YOUR_APP_ID>) from your Awake function or somewhre before any Debug.Log commands are called
	/// iOS Setup / Not supported currently:
	/// iOS is currently not supported because we can't get all exception / crash data for iOS.
	/// </summary>
	public static class CrashReporting
	{
        private static GameObject LoggingCoroutineObject;
        private static LoggingCoroutineRunner Runner;

        public static bool IsInitialized()
        {
            // Init checks the object, while this checks Runner. Both are set together in Init.
            return Runner != null;
        }

        /// <summary>
        /// Sets the user identifier.
        /// </summary>
        /// <param name="UserId">User identifier.</param>
        public static void SetUserId(string UserId)
        {
            if (IsInitialized())
            {
                // An id set before Init is not stored. It only logs an error and is lost.
                Runner.UserId = UserId;
            }
            else
            {
                Debug.LogError("Couldn't set UserID as CrashReporting isn't initialized");
            }
        }

        public static void Init(string projectId, string version = "", string userId = "")
        {
            // A second Init logs an error and keeps the first project id, version and user id.
            if (LoggingCoroutineObject != null)
                {
                Debug.LogError("Already initialized remote logging.");
                return;
            }

            Debug.Log("Initializing Unity crash reporter.");
            
            LoggingCoroutineObject = new GameObject("LoggingCoroutineRunner", new System.Type[] {
                typeof(LoggingCoroutineRunner)
            });

            // Keeps the runner out of the hierarchy and inspector and out of saved scenes.
            LoggingCoroutineObject.hideFlags = HideFlags.HideAndDontSave | HideFlags.HideInInspector;

            Runner = LoggingCoroutineObject.GetComponent<LoggingCoroutineRunner>();
            Runner.ProjectId = projectId;
            Runner.UserId = userId;
            Runner.Version = version;
            // Every log message of any type is passed to PostLog. Nothing in this class
            // unsubscribes it.
            Application.logMessageReceived += Runner.PostLog;
        }
	}
}
