using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VALROVIA.Persistence;

namespace VALROVIA.CrashLog
{
    ///
    /// This is basically just a port of @Assets.UnityCrashlogging.CrashReporter with a little bit of
    /// the VALROVIA Logging logic.
    ///
    internal class ErrorReporterRunner : MonoBehaviour
    {

        public ISerializor<string> Json;
        public IGameInfoService GameInfo;

        private float lastErrorReportedTime = 0f;
        private float minTimeBetweenReports = 15;

        private string postURL;
        /// <summary>
        /// These initializers read ReportServer when the component is created, so changing it after
        /// creation has no effect on this instance.
        /// </summary>
        string staging_postURL = ErrorReporterInit.ReportServer + "/report_bug_staging";
        string prod_postURL = ErrorReporterInit.ReportServer + "/report_bug";
        private System.Text.Encoding encoding = new System.Text.UTF8Encoding();


        public ErrorReporterRunner()
        {
            // Starting 16 seconds before zero makes the first check -16 + 15 = -1, which is below
            // any realtimeSinceStartup, so the first exception is always reported.
            lastErrorReportedTime = 0f - this.minTimeBetweenReports - 1f;
            postURL = PrefMgr.IsProdVersion() ? prod_postURL : staging_postURL;
        }

        #region UnityReporting
        void OnEnable()
        {
            RegisterErrorReporter();
        }

        void OnDestroy()
        {
            UnregisterErrorReporter();
        }

        public void RegisterErrorReporter()
        {
            Debug.Log("Registering VALROVIA ErrorReporter");

            Application.logMessageReceived += this.SendExceptionToVALROVIA;
        }

        public void UnregisterErrorReporter()
        {
            Application.logMessageReceived -= this.SendExceptionToVALROVIA;
        }

        public void SendExceptionToVALROVIA(string condition, string stacktrace, LogType type)
        {
            // Only exceptions pass this check, so the LogError raised in
            // SomethingReallyBadHappened does not feed back into this handler.
            if (type != LogType.Exception)
            {
                return;
            }

            // Check if the last exception was thrown a while ago, we will set a limit on how often to report the exceptions, otherwise it will
            // cause too many errors in our own logs and cause other problems.
            var t = Time.realtimeSinceStartup;
            // Example: a report at t=10 sets the last time to 10; an exception at t=20 gives 10 +
            // 15 = 25 > 20 and is dropped, and one at t=26 is sent. Dropped exceptions are not
            // queued.
            if (this.lastErrorReportedTime + minTimeBetweenReports > t)
            {
                return;
            }


            string jsonString = this.BuildPostData(condition, stacktrace, type);
            // The time is stored before the post starts, so a failed send still counts toward the
            // 15-second window.
            this.lastErrorReportedTime = t;

            StartCoroutine(this.SendDebugToServer(jsonString));

            // Only want to test this if we are not in the editor
            if (!Application.isEditor)
            {
                SomethingReallyBadHappened(condition, stacktrace);
            }
        }

        private IEnumerator SendDebugToServer(string jsonString)
        {

            // A null or empty serialization result sends nothing.
            if (string.IsNullOrEmpty(jsonString))
            {
                yield break;
            }

            byte[] postData = encoding.GetBytes(jsonString);

            Dictionary<string, string> postHeader = new Dictionary<string, string>();
            postHeader.Add("Content-Type", "text/json");
            // Content-Length is the UTF-8 byte count, not the character count; for example, "é"
            // counts as 2.
            postHeader.Add("Content-Length", postData.Length.ToString());

            WWW www = new WWW(postURL, postData, postHeader);
            yield return www;

            // Failures are written with Debug.Log, whose type the handler ignores, so a failed
            // report does not trigger another report. Nothing is retried.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("Error Reporting failed: " + www.error);
            }
            else
            {
                Debug.Log("Error Reported: " + www.text);

            }

            yield return string.Empty;
        }

        public string BuildPostData(string condition, string stacktrace, LogType type)
        {

            Dictionary<string, object> data = new Dictionary<string, object>();
            // GameInfo and Json are used here without a null check, so they must be set before any
            // exception is reported.
            data.Add("Game", GameInfo.GetFullProductName());
            data.Add("Version", GameInfo.GetFullVersionNumber());
            data.Add("UserID", GameInfo.GetUserID());

            var sysInfoDictionary = GetSysinfo();
            data.Add("SystemInfo", sysInfoDictionary);

            // Local time, formatted with the current culture.
            data.Add("Now", System.DateTime.Now.ToString());
            data.Add("realtimeSinceStartup", Time.realtimeSinceStartup.ToString());
            data.Add("Condition", condition);
            data.Add("StackTrace", stacktrace);

            var json = Json.Serialize(data);
            return json;

        }



        /// <summary>
        /// Device and graphics capabilities, added to each report under the "SystemInfo" key.
        /// </summary>
        Dictionary<string, object> GetSysinfo()
        {
            return new Dictionary<string, object>()
            {
                { "operatingSystem", SystemInfo.operatingSystem },
                { "processorType", SystemInfo.processorType },
                { "processorCount", SystemInfo.processorCount },
                { "systemMemorySize", SystemInfo.systemMemorySize },
                { "graphicsMemorySize", SystemInfo.graphicsMemorySize },
                { "graphicsDeviceName", SystemInfo.graphicsDeviceName },
                { "graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor },
                { "graphicsDeviceID", SystemInfo.graphicsDeviceID },
                { "graphicsDeviceVendorID", SystemInfo.graphicsDeviceVendorID },
                { "graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion },
                { "graphicsShaderLevel", SystemInfo.graphicsShaderLevel },
                { "graphicsPixelFillrate", SystemInfo.graphicsPixelFillrate },
                { "supportsShadows", SystemInfo.supportsShadows },
                { "supportsRenderTextures", SystemInfo.supportsRenderTextures },
                { "supportsImageEffects", SystemInfo.supportsImageEffects },
                { "supportedRenderTargetCount", SystemInfo.supportedRenderTargetCount },
                { "deviceUniqueIdentifier", SystemInfoUtil.GetDeviceUniqueIdentifier() },
                { "deviceModel", SystemInfoUtil.GetDeviceModel() },
                { "deviceType", SystemInfo.deviceType.ToString() },
                { "supportsAccelerometer", SystemInfo.supportsAccelerometer },
                { "supportsGyroscope", SystemInfo.supportsGyroscope },
                { "supportsLocationService", SystemInfo.supportsLocationService },
                { "supportsVibration", SystemInfo.supportsVibration }
            };
        }
        /// <summary>
        /// Any exception thrown while re-logging is swallowed, so reporting cannot raise a new
        /// exception.
        /// </summary>
        private void SomethingReallyBadHappened(string condition, string stacktrace)
        {
            try
            {
                Debug.LogError(condition + " " + stacktrace);
            }
            catch (System.Exception)
            {
                // In the highly unlikely scenario that the error reporter fails due to its inner libs/monos throwing Exceptions
                // its only regret will be to silent fail.

            }
        }


    }
#endregion
}
