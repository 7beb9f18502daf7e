// Stand-in for the Unity engine API used by src: Time. Simulated time: every EngineHost.Frame()
// advances it by a fixed 0.02 s step (scaled by timeScale). Not the engine.
namespace UnityEngine
{
    public sealed class Time
    {
        internal const float FrameStep = 0.02f;
        internal const double Epsilon = 1e-5;

        internal static double s_Time;
        internal static double s_FixedTime;
        internal static double s_UnscaledTime;
        internal static double s_LevelLoadTime;
        internal static double s_AwayTime;
        internal static float s_DeltaTime;
        internal static float s_UnscaledDeltaTime;
        internal static float s_FixedDeltaTime = FrameStep;
        internal static float s_TimeScale = 1f;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;

        internal static void Reset()
        {
            s_Time = s_FixedTime = s_UnscaledTime = s_LevelLoadTime = s_AwayTime = 0.0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_FixedDeltaTime = FrameStep;
            s_TimeScale = 1f;
            s_FrameCount = 0;
            s_InFixedStep = false;
        }

        // Inside FixedUpdate, time and deltaTime are those of the fixed step, as in the engine.
        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }

        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }

        public static float fixedTime { get { return (float)s_FixedTime; } }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        public static int frameCount { get { return s_FrameCount; } }

        // Simulated too: the unscaled time of the frames run so far, plus the time the app spent
        // in the background (EngineHost.Away), which only this clock counts, as in the engine.
        public static float realtimeSinceStartup { get { return (float)(s_UnscaledTime + s_AwayTime); } }
    }
}
