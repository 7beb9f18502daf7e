// Stand-in for the Unity engine API used by src: UnityEngine.Object (name, null semantics of
// destroyed objects, Destroy, Instantiate, DontDestroyOnLoad, FindObjectOfType). Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextInstanceID;

        // Every scene GameObject and component (not prefab assets), in creation order. Entries
        // that were destroyed or turned into assets are skipped and dropped at the end of a frame.
        internal static readonly List<Object> s_Live = new List<Object>();

        // Destroy(obj[, t]) requests, carried out at the end of the frame once their time came.
        internal struct PendingDestroy
        {
            public Object Target;
            public double Time;
        }
        internal static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();

        readonly int m_InstanceID = ++s_NextInstanceID;
        string m_Name = string.Empty;
        HideFlags m_HideFlags;
        internal bool m_Destroyed;
        internal bool m_InLive;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }

        internal virtual void SetName(string value) { m_Name = value; }

        public HideFlags hideFlags
        {
            get { return m_HideFlags; }
            set { m_HideFlags = value; }
        }

        internal bool IsAlive { get { return !m_Destroyed; } }

        public override string ToString()
        {
            if (m_Destroyed) return "null";
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode() { return m_InstanceID; }

        public int GetInstanceID() { return m_InstanceID; }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        // ---- registry ----

        internal static void Register(Object o)
        {
            o.m_InLive = true;
            s_Live.Add(o);
        }

        // Every live scene object of type T (not prefab assets), in creation order. Objects
        // created while the caller walks the sequence are included.
        internal static IEnumerable<T> Live<T>() where T : Object
        {
            for (int i = 0; i < s_Live.Count; i++)
            {
                Object o = s_Live[i];
                if (o.m_Destroyed || !o.m_InLive) continue;
                T t = o as T;
                if (t != null) yield return t;
            }
        }

        internal static void CompactLive()
        {
            s_Live.RemoveAll(o => o.m_Destroyed || !o.m_InLive);
        }

        // ---- destruction ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            s_PendingDestroy.Add(new PendingDestroy { Target = obj, Time = Time.s_Time + t });
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Lifecycle.DestroyNow(obj);
        }

        // End of frame: carries out the destroys whose time came (also those asked meanwhile).
        internal static void ProcessPendingDestroys()
        {
            for (int i = 0; i < s_PendingDestroy.Count; i++)
            {
                PendingDestroy p = s_PendingDestroy[i];
                if (p.Time > Time.s_Time + Time.Epsilon) continue;
                s_PendingDestroy.RemoveAt(i);
                i--;
                if (!IsNull(p.Target)) Lifecycle.DestroyNow(p.Target);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).gameObject;
            if ((object)go == null) return;
            // As in the engine, only a root object is kept; a child is left to its root.
            if (go.m_Transform.m_Parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go.m_DontDestroyOnLoad = true;
        }

        // ---- instantiation ----

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        // ---- finding ----

        // Components and GameObjects on active scene objects (not assets, not inactive ones).
        static bool IsFindable(Object o)
        {
            if (o.m_Destroyed || !o.m_InLive) return false;
            GameObject go = o as GameObject;
            if ((object)go == null) go = ((Component)o).m_GameObject;
            return go.activeInHierarchy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            for (int i = 0; i < s_Live.Count; i++)
            {
                Object o = s_Live[i];
                if (type.IsInstanceOfType(o) && IsFindable(o)) return o;
            }
            return null;
        }

        // The array has the asked element type, so callers may cast it to T[].
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            for (int i = 0; i < s_Live.Count; i++)
            {
                Object o = s_Live[i];
                if (type.IsInstanceOfType(o) && IsFindable(o)) found.Add(o);
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }
    }
}
