// Stand-in for the Unity engine API used by src: scenes (SceneManager, Scene) and the level loads
// behind Application.LoadLevel. Not the engine: a scene is whatever the host registered for its
// name (EngineHost.RegisterScene); a load happens at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class SceneLoader
    {
        static readonly List<string> s_Names = new List<string>();
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static string s_Pending;
        static readonly List<KeyValuePair<string, AsyncOperation>> s_PendingAsync = new List<KeyValuePair<string, AsyncOperation>>();

        internal static string s_ActiveName = string.Empty;
        internal static int s_ActiveIndex = -1;

        internal static void Reset()
        {
            s_Names.Clear();
            s_Builders.Clear();
            s_Pending = null;
            s_PendingAsync.Clear();
            s_ActiveName = string.Empty;
            s_ActiveIndex = -1;
        }

        // Scenes get build indices in the order they are registered.
        internal static void Register(string name, Action build)
        {
            if (!s_Builders.ContainsKey(name)) s_Names.Add(name);
            s_Builders[name] = build;
        }

        internal static bool IsRegistered(string name)
        {
            return name != null && s_Builders.ContainsKey(name);
        }

        internal static void RequestLoad(string name)
        {
            s_Pending = name ?? string.Empty;
        }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            s_PendingAsync.Add(new KeyValuePair<string, AsyncOperation>(name ?? string.Empty, op));
            return op;
        }

        // End of frame: a plain load first, else the first async load allowed to activate;
        // those not allowed yet wait at 0.9.
        internal static void ProcessEndOfFrame()
        {
            if (s_Pending != null)
            {
                string name = s_Pending;
                s_Pending = null;
                LoadNow(name);
                return;
            }
            for (int i = 0; i < s_PendingAsync.Count; i++)
            {
                AsyncOperation op = s_PendingAsync[i].Value;
                op.m_Progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                string name = s_PendingAsync[i].Key;
                s_PendingAsync.RemoveAt(i);
                LoadNow(name);
                op.m_Progress = 1f;
                op.m_IsDone = true;
                return;
            }
        }

        // Everything not kept alive goes (OnDisable, OnDestroy), the scene becomes active, its
        // builder runs (its objects wake at once and start next frame), then OnLevelWasLoaded.
        internal static void LoadNow(string name)
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Object.Live<GameObject>())
            {
                if (go.m_Transform.m_Parent != null) continue;
                if (go.m_DontDestroyOnLoad || (go.hideFlags & HideFlags.DontSave) != 0) continue;
                roots.Add(go);
            }
            foreach (GameObject go in roots) Lifecycle.DestroyNow(go);

            s_ActiveName = name;
            s_ActiveIndex = s_Names.IndexOf(name);
            Time.s_LevelLoadTime = Time.s_Time;

            Action build;
            if (s_Builders.TryGetValue(name, out build) && build != null) build();

            Lifecycle.Broadcast("OnLevelWasLoaded", s_ActiveIndex);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;
        internal int m_BuildIndex;

        public string name { get { return m_Name; } }
    }

    public class SceneManager
    {
        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.m_Name = SceneLoader.s_ActiveName;
            s.m_BuildIndex = SceneLoader.s_ActiveIndex;
            return s;
        }
    }
}
