using UnityEngine;

namespace VALROVIA.SimpleLog
{
    public static class WKDebug
    {
        /// <summary>
        /// Formats the message with string.Format and writes it to the Unity log.
        /// </summary>
        public static void LogInfo(string _Format, params object[] _Args)
        {
            Debug.Log(string.Format(_Format, _Args));
        }
    }
}
