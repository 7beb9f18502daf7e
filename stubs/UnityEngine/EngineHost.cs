// Stand-in for the Unity engine's player loop, driven by the host and the tests (not a Unity API):
// a run folder, prefabs and scenes the host provides, and frames of simulated time. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static bool s_InFrame;
        static string s_ResourcesRoot;

        // The folder of the run (Reset), holding Data, Persistent and prefs.json.
        public static string RunFolder { get; private set; }

        // The last address given to Application.OpenURL (nothing is opened).
        public static string LastOpenedUrl { get; internal set; }

        // Set when the game called Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // What Application.platform and Application.systemLanguage answer.
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;

        // What Application.isEditor answers: false (a player) unless a run plays as in the editor.
        public static bool IsEditor { get; set; }

        // The game's Resources folder. Default: the "Resources" folder beside Numbers.slnx, found
        // walking up from the program's folder.
        public static string ResourcesRoot
        {
            get
            {
                if (s_ResourcesRoot == null) s_ResourcesRoot = FindDefaultResourcesRoot();
                return s_ResourcesRoot;
            }
            set { s_ResourcesRoot = value; }
        }

        static string FindDefaultResourcesRoot()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, "Numbers.slnx"))) return Path.Combine(d.FullName, "Resources");
            }
            return null;
        }

        // A fresh engine on this folder: every object goes without messages; prefabs, scenes,
        // coroutines, time, input and screen start over; PlayerPrefs are read back from the
        // folder's prefs.json (what an earlier run on the same folder saved).
        public static void Reset(string runFolder)
        {
            PlayerPrefs.SaveIfDirty();

            foreach (Object o in Object.s_Live) o.m_Destroyed = true;
            foreach (GameObject prefab in Resources.s_Prefabs.Values)
                foreach (GameObject go in Lifecycle.Subtree(prefab))
                {
                    go.m_Destroyed = true;
                    foreach (Component c in go.m_Components) c.m_Destroyed = true;
                }
            Object.s_Live.Clear();
            Object.s_PendingDestroy.Clear();
            Lifecycle.Reset();
            Coroutines.Reset();
            SceneLoader.Reset();
            Resources.Reset();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Screen.Reset();

            Application.ClearLogHandlers();
            Application.s_TargetFrameRate = -1;
            LastOpenedUrl = null;
            QuitRequested = false;
            Platform = RuntimePlatform.LinuxPlayer;
            SystemLanguage = SystemLanguage.English;
            IsEditor = false;
            s_InFrame = false;

            RunFolder = Path.GetFullPath(runFolder);
            Application.s_DataPath = Path.Combine(RunFolder, "Data");
            Application.s_PersistentDataPath = Path.Combine(RunFolder, "Persistent");
            Directory.CreateDirectory(Application.s_DataPath);
            Directory.CreateDirectory(Application.s_PersistentDataPath);
            PlayerPrefs.Open(Path.Combine(RunFolder, "prefs.json"));
        }

        // ---- prefabs and scenes ----

        // A prefab asset: no Awake/Start, not found by Find or FindObjectsOfType, kept by scene
        // loads; Resources.Load(resourcePath) answers it and Instantiate makes live copies.
        // Children parented to it (and their components) become part of it.
        public static GameObject CreatePrefab(string resourcePath)
        {
            string path = Resources.Normalize(resourcePath);
            GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            RegisterPrefab(path, go);
            return go;
        }

        // Makes the object (and its subtree) a prefab asset under that resource path.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            if (!prefab.m_IsAsset) Lifecycle.MakeAsset(prefab);
            Resources.s_Prefabs[Resources.Normalize(path)] = prefab;
        }

        // What runs when that scene is loaded (its objects are built by the action).
        public static void RegisterScene(string name, Action build)
        {
            SceneLoader.Register(name, build);
        }

        // ---- frames ----

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        // As many frames as cover s seconds of unscaled time.
        public static void RunSeconds(float s)
        {
            int n = (int)Math.Ceiling(s / Time.FrameStep - 1e-4);
            RunFrames(n);
        }

        // One frame of the player loop.
        public static void Frame()
        {
            s_InFrame = true;
            try
            {
                // 1. time
                Time.s_FrameCount++;
                Time.s_UnscaledDeltaTime = Time.FrameStep;
                Time.s_UnscaledTime += Time.FrameStep;
                Time.s_DeltaTime = Time.FrameStep * Time.s_TimeScale;
                Time.s_Time += Time.s_DeltaTime;

                // 2. input
                Input.BeginFrame();

                // 3. Start
                Lifecycle.StartPass();

                // 4. fixed steps: FixedUpdate, physics, WaitForFixedUpdate
                while (Time.s_FixedTime + Time.s_FixedDeltaTime <= Time.s_Time + Time.Epsilon && Time.s_FixedDeltaTime > 0f)
                {
                    Time.s_FixedTime += Time.s_FixedDeltaTime;
                    Time.s_InFixedStep = true;
                    try
                    {
                        Coroutines.BeginFixedStep();
                        Lifecycle.UpdatePass(Messages.FixedUpdate);
                        Physics.Step(Time.s_FixedDeltaTime);
                        Coroutines.RunFixedPhase();
                    }
                    finally
                    {
                        Time.s_InFixedStep = false;
                    }
                }

                // 5. mouse messages
                Input.DispatchMouseEvents();

                // 6. Update, coroutines, LateUpdate, OnGUI, end-of-frame coroutines
                Lifecycle.StartPass();
                Lifecycle.UpdatePass(Messages.Update);
                Coroutines.RunUpdatePhase();
                Lifecycle.UpdatePass(Messages.LateUpdate);
                GUI.Pass();
                Coroutines.RunEndOfFramePhase();

                // 7. destroys, then a scene load
                Object.ProcessPendingDestroys();
                SceneLoader.ProcessEndOfFrame();
                Object.CompactLive();
                Lifecycle.Compact();
                PlayerPrefs.SaveIfDirty();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        // ---- application events ----

        // OnApplicationPause(paused) and OnApplicationFocus(!paused) to every active script.
        public static void Pause(bool paused)
        {
            if (paused)
            {
                Lifecycle.Broadcast("OnApplicationPause", true);
                Lifecycle.Broadcast("OnApplicationFocus", false);
            }
            else
            {
                Lifecycle.Broadcast("OnApplicationFocus", true);
                Lifecycle.Broadcast("OnApplicationPause", false);
            }
        }

        // The app in the background for that many seconds: paused, no frames run, and only the
        // real clock (Time.realtimeSinceStartup) goes on; then resumed.
        public static void Away(float seconds)
        {
            Pause(true);
            Time.s_AwayTime += seconds;
            Pause(false);
        }

        // OnApplicationQuit to every active script, then every object goes (OnDisable,
        // OnDestroy) and PlayerPrefs are saved.
        public static void Quit()
        {
            Lifecycle.Broadcast("OnApplicationQuit", null);
            Lifecycle.DestroyAllLive();
            Object.CompactLive();
            Lifecycle.Compact();
            PlayerPrefs.Save();
        }
    }
}
