using UnityEngine;
using VALROVIA.Persistence;

namespace VALROVIA.CrashLog
{
    ///
    /// This is basically just a port of @Assets.UnityCrashlogging.ErrorReporterInit with a little bit of
    /// the VALROVIA Logging logic.
    ///
    /// I've abandonded the idea of including the same Scripts in each game or including a seperate dlls.
    ///
    public class ErrorReporterInit
    {
        private static GameObject LoggingCoroutineObject;
        private static ErrorReporterRunner Runner;
        // Where crash reports are posted (report_bug or report_bug_staging below it); the host may point it elsewhere.
        public static string ReportServer = "http://reports.example";


        public static bool IsInitialized()
        {
            // State is static, so there is one runner per application. A second Init only logs an
            // error and keeps the first GameInfo and Json.
            return LoggingCoroutineObject != null;
        }


        /// <summary>
        /// Init the error reporter with the specified gameInfo and serializor.
        /// </summary>
        /// <param name="GameInfo">Game info.</param>
        /// <param name="Json">Json.</param>

        public static void Init(IGameInfoService GameInfo, ISerializor<string> Json)
        {
            if (IsInitialized())
            {
                Debug.LogError("Already initialized remote logging.");
                return;
            }




            // The runner subscribes to log messages as soon as the component is added. GameInfo
            // and Json are assigned just after, and an exception report needs both.
            LoggingCoroutineObject = new GameObject("ErrorReporterCoroutineRunner", new System.Type[]
            {
                typeof(ErrorReporterRunner)
            });



            // Kept across scene loads, so reports go on after the first scene.
            Object.DontDestroyOnLoad(LoggingCoroutineObject);

            Runner = LoggingCoroutineObject.GetComponent<ErrorReporterRunner>();
            Runner.GameInfo = GameInfo;
            Runner.Json = Json;
        }
    }


}
