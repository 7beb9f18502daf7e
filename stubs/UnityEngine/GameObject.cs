// Stand-in for the Unity engine API used by src: GameObject (components, activation, find by
// name/path, messages) and GameObject.CreatePrimitive. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's PrimitiveType also has Plane (4), which this stub leaves out, so here only Quad
    /// reaches the MeshCollider branch of CreatePrimitive.
    /// </summary>
    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Quad = 5
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        string m_Tag = "Untagged";
        int m_Layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            SetName(name);
            Register(this);
            m_Transform = new Transform();
            Attach(m_Transform);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return m_Transform; } }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored here. Unity throws when the tag is not defined in the project's
            // tag list.
            set { m_Tag = value; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for
            // others.
            set { m_Layer = value; }
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        // Live in the scene and active: what gets messages and lifecycle calls.
        internal bool IsLiveActive { get { return m_InLive && !m_Destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was == now || !m_InLive || m_Destroyed) return;
            if (now) Lifecycle.Activate(this);
            else Lifecycle.Deactivate(this);
        }

        // ---- components ----

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_InLive) Lifecycle.RegisterComponent(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            if (componentType == typeof(RectTransform))
            {
                if (!(m_Transform is RectTransform)) ReplaceTransform(new RectTransform());
                return m_Transform;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (IsLiveActive) Lifecycle.AwakeAndEnable(c as MonoBehaviour);
            return c;
        }

        // Swaps the plain Transform for a RectTransform in place (same pose, parent, children).
        internal void ReplaceTransform(Transform replacement)
        {
            Transform old = m_Transform;
            replacement.m_LocalPosition = old.m_LocalPosition;
            replacement.m_LocalRotation = old.m_LocalRotation;
            replacement.m_LocalScale = old.m_LocalScale;
            replacement.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[siblings.IndexOf(old)] = replacement;
            }
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = replacement;
                replacement.m_Children.Add(child);
            }
            old.m_Children.Clear();
            old.m_Parent = null;
            replacement.m_GameObject = this;
            m_Components[m_Components.IndexOf(old)] = replacement;
            old.m_Destroyed = true;
            m_Transform = replacement;
            if (m_InLive) Lifecycle.RegisterComponent(replacement);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_Components)
                if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        // Depth first, this object first; inactive objects are skipped unless asked for.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(m_Transform, includeInactive, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> found)
        {
            GameObject go = t.m_GameObject;
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
                if (c is T) found.Add((T)(object)c);
            for (int i = 0; i < t.m_Children.Count; i++)
                CollectInChildren(t.m_Children[i], includeInactive, found);
        }

        // This object, then its parents; only active objects.
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                GameObject go = t.m_GameObject;
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.SendToObject(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----

        static IEnumerable<GameObject> ActiveLiveObjects()
        {
            foreach (GameObject go in Live<GameObject>())
                if (go.activeInHierarchy) yield return go;
        }

        // By name, or by path "a/b/c" (a leading "/" anchors it at a root); active objects only.
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = (rooted ? name.Substring(1) : name).Split('/');
            string last = parts[parts.Length - 1];
            foreach (GameObject go in ActiveLiveObjects())
            {
                if (go.name != last) continue;
                Transform t = go.m_Transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if (t == null || t.m_GameObject.name != parts[i]) { match = false; break; }
                }
                if (match && rooted && t.m_Parent != null) match = false;
                if (match) return go;
            }
            return null;
        }

        // ---- primitives ----

        // A GameObject with MeshFilter, MeshRenderer and the collider the engine gives that shape.
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            switch (type)
            {
                case PrimitiveType.Cube:
                    go.AddComponent<BoxCollider>();
                    break;
                case PrimitiveType.Sphere:
                    go.AddComponent<SphereCollider>();
                    break;
                default:
                    // Capsule and cylinder get a CapsuleCollider, plane and quad a MeshCollider,
                    // when those classes exist in this stand-in.
                    string colliderName = (type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder)
                        ? "UnityEngine.CapsuleCollider" : "UnityEngine.MeshCollider";
                    Type colliderType = typeof(GameObject).Assembly.GetType(colliderName);
                    if (colliderType != null) go.AddComponent(colliderType);
                    break;
            }
            return go;
        }
    }
}
