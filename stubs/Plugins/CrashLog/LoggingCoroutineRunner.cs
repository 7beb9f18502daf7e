// Stand-in for the runner of Unity's crash-reporting plugin (UnityEngine.CrashLog), written from
// src's caller (src/UnityEngine/CrashLog/CrashReporting.cs), which fills ProjectId, UserId and
// Version and hooks PostLog to Application.logMessageReceived.
using System.Collections;

namespace UnityEngine.CrashLog
{
    public class LoggingCoroutineRunner : MonoBehaviour
    {
        public string ProjectId;
        public string UserId;
        public string Version;

        /// <summary>
        /// Where log messages are posted. The plugin's own address is not known; while this is
        /// empty nothing is sent.
        /// </summary>
        public string Url;

        public void PostLog(string condition, string stackTrace, LogType type)
        {
            if (string.IsNullOrEmpty(Url))
                return;

            StartCoroutine(Send(condition, stackTrace, type));
        }

        private IEnumerator Send(string condition, string stackTrace, LogType type)
        {
            var form = new WWWForm();
            form.AddField("projectId", ProjectId);
            form.AddField("userId", UserId);
            form.AddField("version", Version);
            form.AddField("type", type.ToString());
            form.AddField("condition", condition);
            form.AddField("stackTrace", stackTrace);

            yield return new WWW(Url, form);
        }
    }
}
