using UnityEngine;
using VALROVIA.Persistence;

namespace VALROVIA.CrashLog
{
    ///
    /// This is basically just a port of @Assets.UnityCrashlogging.CrashReporter with a little bit of
    /// the VALROVIA Logging logic.
    ///
    /// Note: Since Unity only provides a single log callback the Registration that occurs in any of 
    /// these classes can cancel the other.
    /// It is better to create a composit class like this that calls out to the various loggers.
    ///
    public class CompositeErrorReporter : MonoBehaviour
    {
        public static IGameInfoService GameInfoServiceInstance;
        public static ISerializor<string> SerializorInstance;
        private bool disabled = false;
        public bool enabledInEditor = false;
        #region CrashLogging
        void Start()
        {


            RegisterErrorReporter();
        }

        void OnDestroy()
        {
            // Unregisters only while not disabled.
            if (!disabled)
            {
                UnregisterErrorReporter();
            }
        }


        public void RegisterErrorReporter()
        {


            Debug.Log("Registering VALROVIA Composite ErrorReporter");
            // RegisterLogCallback holds a single handler. This replaces whatever another component
            // registered, and a later registration replaces this one.
            Application.RegisterLogCallback(new Application.LogCallback(this.CaptureLog));
        }

        public void UnregisterErrorReporter()
        {

            // Passing null clears the handler even if another component registered after this one.
            Application.RegisterLogCallback(null);
        }

        void CaptureLog(string condition, string stacktrace, LogType type)
        {
            if (disabled)
            {
                //do not send any log messages if we disabled the logs
                return;
            }

            //at this point, we log our own error stack traces so we don't want to do it again in there
            if (!enabledInEditor && Application.isEditor)
            {
                return;
            }
        }
        #endregion
    }
}
