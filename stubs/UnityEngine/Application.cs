// Stand-in for the Unity engine API used by src: Application (levels, log callbacks, paths,
// platform, URLs, quit) and the LogType, RuntimePlatform and SystemLanguage enums. Not the
// engine: OpenURL and Quit only record the request for the host (EngineHost).
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Finnish = 13,
        French = 14,
        German = 15,
        Hungarian = 18,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Lithuanian = 25,
        Norwegian = 26,
        Russian = 30,
        Spanish = 34,
        Swedish = 35,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }

    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback s_RegisteredCallback;
        /// <summary>
        /// Here dataPath is a Data folder under the program's base directory, unlike Unity, where
        /// it depends on the platform (the Assets folder in the editor, for example).
        /// </summary>
        internal static string s_DataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Data");
        internal static string s_PersistentDataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Persistent");
        internal static int s_TargetFrameRate = -1;

        public static event LogCallback logMessageReceived;

        // The one handler of the old API; null removes it.
        public static void RegisterLogCallback(LogCallback handler)
        {
            s_RegisteredCallback = handler;
        }

        internal static void ClearLogHandlers()
        {
            s_RegisteredCallback = null;
            logMessageReceived = null;
        }

        // A handler that throws is reported on the console; the logging caller goes on.
        internal static void CallLogHandlers(string condition, string stackTrace, LogType type)
        {
            LogCallback registered = s_RegisteredCallback;
            LogCallback handlers = logMessageReceived;
            if (registered != null) CallHandler(registered, condition, stackTrace, type);
            if (handlers == null) return;
            foreach (Delegate d in handlers.GetInvocationList())
                CallHandler((LogCallback)d, condition, stackTrace, type);
        }

        static void CallHandler(LogCallback handler, string condition, string stackTrace, LogType type)
        {
            try
            {
                handler(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Out.WriteLine("[Exception] in a log handler: " + e);
            }
        }

        internal static bool HasLogHandlers { get { return s_RegisteredCallback != null || logMessageReceived != null; } }

        // ---- levels ----

        public static void LoadLevel(string name)
        {
            SceneLoader.RequestLoad(name);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return SceneLoader.RequestLoadAsync(levelName);
        }

        // True for the scenes the host registered.
        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return SceneLoader.IsRegistered(levelName);
        }

        // ---- the player ----

        public static void OpenURL(string url)
        {
            EngineHost.LastOpenedUrl = url;
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        public static bool isEditor { get { return EngineHost.IsEditor; } }

        /// <summary>
        /// This stub always gives true, unlike Unity, where it is false in the editor outside play
        /// mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static RuntimePlatform platform { get { return EngineHost.Platform; } }

        public static SystemLanguage systemLanguage { get { return EngineHost.SystemLanguage; } }

        public static int targetFrameRate
        {
            get { return s_TargetFrameRate; }
            set { s_TargetFrameRate = value; }
        }

        public static string dataPath { get { return s_DataPath; } }
    }
}
