// Stand-in for the Unity engine's script lifecycle used by src: Awake, OnEnable, Start, the
// update messages, OnDisable and OnDestroy, activation and destruction of objects. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        // Live MonoBehaviours in creation order, and those awake but not started yet.
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();

        internal static void Reset()
        {
            s_Behaviours.Clear();
            s_StartQueue.Clear();
        }

        internal static void Compact()
        {
            s_Behaviours.RemoveAll(b => b.m_Destroyed || !b.m_InLive);
        }

        internal static void RegisterComponent(Component c)
        {
            Object.Register(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) s_Behaviours.Add(mb);
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            CollectSubtree(root.m_Transform, list);
            return list;
        }

        static void CollectSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            for (int i = 0; i < t.m_Children.Count; i++) CollectSubtree(t.m_Children[i], list);
        }

        // Awake (once), then OnEnable if enabled and still active; the object starts next pass.
        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb == null || mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_StartQueue.Add(mb);
                Messages.CallLifecycle(mb, Messages.Awake);
            }
            if (mb.m_Enabled && !mb.m_EnableSent && !mb.m_Destroyed && mb.m_GameObject.IsLiveActive)
            {
                mb.m_EnableSent = true;
                Messages.CallLifecycle(mb, Messages.OnEnable);
            }
        }

        // The object became active in the hierarchy: its active subtree wakes up.
        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                if (!go.IsLiveActive) continue;
                foreach (Component c in go.m_Components.ToArray())
                    AwakeAndEnable(c as MonoBehaviour);
            }
        }

        // The object became inactive: OnDisable where OnEnable was sent, coroutines stop.
        internal static void Deactivate(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null) continue;
                    if (mb.m_EnableSent)
                    {
                        mb.m_EnableSent = false;
                        Messages.CallLifecycle(mb, Messages.OnDisable);
                    }
                    Coroutines.StopAll(mb);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || !mb.m_Awoken || !mb.m_GameObject.IsLiveActive) return;
            if (mb.m_Enabled && !mb.m_EnableSent)
            {
                mb.m_EnableSent = true;
                Messages.CallLifecycle(mb, Messages.OnEnable);
            }
            else if (!mb.m_Enabled && mb.m_EnableSent)
            {
                mb.m_EnableSent = false;
                Messages.CallLifecycle(mb, Messages.OnDisable);
            }
        }

        // A live object parented into a prefab asset leaves the scene with its subtree.
        internal static void MakeAsset(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                go.m_IsAsset = true;
                go.m_InLive = false;
                foreach (Component c in go.m_Components)
                {
                    c.m_InLive = false;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null) Coroutines.StopAll(mb);
                }
            }
        }

        // ---- destruction ----

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject root)
        {
            if (root.m_IsAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            List<GameObject> all = new List<GameObject>(Subtree(root));
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null) continue;
                    if (mb.m_EnableSent)
                    {
                        mb.m_EnableSent = false;
                        Messages.CallLifecycle(mb, Messages.OnDisable);
                    }
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null) continue;
                    Coroutines.StopAll(mb);
                    if (mb.m_Awoken && !mb.m_DestroySent)
                    {
                        mb.m_DestroySent = true;
                        Messages.CallLifecycle(mb, Messages.OnDestroy);
                    }
                }
            }
            Transform t = root.m_Transform;
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
            foreach (GameObject go in all)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
        }

        /// <summary>
        /// There is no RequireComponent check here. Unity refuses to destroy a component that
        /// another component on the object requires, and logs an error instead.
        /// </summary>
        static void DestroyComponent(Component c)
        {
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_EnableSent)
                {
                    mb.m_EnableSent = false;
                    Messages.CallLifecycle(mb, Messages.OnDisable);
                }
                Coroutines.StopAll(mb);
                if (mb.m_Awoken && !mb.m_DestroySent)
                {
                    mb.m_DestroySent = true;
                    Messages.CallLifecycle(mb, Messages.OnDestroy);
                }
            }
            if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        // Quit: every live root goes, with OnDisable and OnDestroy.
        internal static void DestroyAllLive()
        {
            foreach (GameObject go in new List<GameObject>(Object.Live<GameObject>()))
                if (go.m_Transform.m_Parent == null) DestroyNow(go);
        }

        // ---- the loop ----

        static bool CanRun(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_InLive && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
        }

        // Start for every awake, enabled, active behaviour not started yet (also those that
        // appear while starting others).
        internal static void StartPass()
        {
            for (int i = 0; i < s_StartQueue.Count; i++)
            {
                MonoBehaviour mb = s_StartQueue[i];
                if (mb.m_Destroyed || !mb.m_InLive)
                {
                    s_StartQueue.RemoveAt(i--);
                    continue;
                }
                if (!CanRun(mb)) continue;
                s_StartQueue.RemoveAt(i--);
                mb.m_Started = true;
                Messages.CallLifecycle(mb, Messages.Start);
            }
        }

        // Update, FixedUpdate, LateUpdate or OnGUI on every started, enabled, active behaviour
        // that existed when the pass began.
        internal static void UpdatePass(int message)
        {
            MonoBehaviour[] snapshot = s_Behaviours.ToArray();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (!mb.m_Started || !CanRun(mb)) continue;
                if (message == Messages.OnGUI) GUI.BeginScript(mb);
                Messages.CallLifecycle(mb, message);
            }
        }

        // OnApplicationPause / OnApplicationFocus / OnApplicationQuit / OnLevelWasLoaded to
        // every active behaviour.
        internal static void Broadcast(string message, object value)
        {
            MonoBehaviour[] snapshot = s_Behaviours.ToArray();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.m_Destroyed || !mb.m_InLive || !mb.m_GameObject.activeInHierarchy) continue;
                Messages.SendToBehaviour(mb, message, value);
            }
        }
    }
}
