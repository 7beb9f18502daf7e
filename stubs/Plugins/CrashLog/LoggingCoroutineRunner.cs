// Stand-in for the runner of Unity's crash-reporting plugin (UnityEngine.CrashLog), written from
// src's caller (src/UnityEngine/CrashLog/CrashReporting.cs), which fills ProjectId, UserId and
// Version and hooks PostLog to Application.logMessageReceived. It keeps what it is given and
// sends nothing: the plugin's service is not rebuilt.
namespace UnityEngine.CrashLog
{
    public class LoggingCoroutineRunner : MonoBehaviour
    {
        public string ProjectId;
        public string UserId;
        public string Version;

        public void PostLog(string condition, string stackTrace, LogType type)
        {
        }
    }
}
