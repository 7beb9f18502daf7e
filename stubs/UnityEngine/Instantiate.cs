// Stand-in for the Unity engine's Object.Instantiate used by src: copies an object tree and its
// components' fields (engine classes: all fields; scripts: the serialized ones), remapping
// references inside the copied tree to the copies. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Past this depth, this stub shares nested values or leaves them null. Unity's serializer
        /// allows 10 levels.
        /// </summary>
        const int MaxDepth = 7;

        static readonly Assembly s_Engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_CopiedFields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, bool setPose, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject srcRoot = original as GameObject;
            if ((object)srcRoot == null && original is Component) srcRoot = ((Component)original).m_GameObject;
            if ((object)srcRoot == null) return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(srcRoot, null, map, pairs);

            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);

            root.SetName(srcRoot.name + "(Clone)");
            Transform rt = root.m_Transform;
            if (setPose)
            {
                rt.m_LocalPosition = position;
                rt.m_LocalRotation = rotation;
            }
            else
            {
                rt.m_LocalPosition = srcRoot.m_Transform.position;
                rt.m_LocalRotation = srcRoot.m_Transform.rotation;
            }

            foreach (KeyValuePair<Component, Component> p in pairs) p.Value.AfterClone();
            if (root.IsLiveActive) Lifecycle.Activate(root);

            if (original is GameObject) return root;
            return map[original];
        }

        // New objects and blank components mirroring the source tree (no lifecycle yet).
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            Transform st = src.m_Transform;
            if (st is RectTransform) go.ReplaceTransform(new RectTransform());
            Transform t = go.m_Transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            map[src] = go;
            map[st] = t;
            pairs.Add(new KeyValuePair<Component, Component>(st, t));

            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.m_Children)
                CloneTree(child.m_GameObject, t, map, pairs);
            return go;
        }

        // Textures, materials, ScriptableObjects...: a new instance with the fields copied.
        static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            copy.SetName(original.name + "(Clone)");
            if (copy is ScriptableObject)
            {
                Messages.CallByName(copy, "Awake");
                Messages.CallByName(copy, "OnEnable");
            }
            return copy;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(ScriptableObject) || t == typeof(object);
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            dst.hideFlags = src.hideFlags;
            Behaviour sb = src as Behaviour;
            if (sb != null) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            foreach (FieldInfo f in CopiedFields(src.GetType()))
            {
                bool engine = f.DeclaringType.Assembly == s_Engine;
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, engine, map, 0));
            }
        }

        // Engine classes: every instance field; scripts: the fields the engine serializes.
        static FieldInfo[] CopiedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_CopiedFields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (t.Assembly == s_Engine ? !f.IsLiteral : IsSerialized(f)) list.Add(f);
                }
            }
            fields = list.ToArray();
            s_CopiedFields[type] = fields;
            return fields;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                return t.GetArrayRank() == 1 && !IsCollection(e) && IsSerializableElement(e);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                return !IsCollection(e) && IsSerializableElement(e);
            }
            return IsSerializableElement(t);
        }

        static bool IsCollection(Type t)
        {
            return t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
            if (t.Assembly == s_Engine) return true;
            return t.IsSerializable && !t.IsGenericType && !IsFramework(t);
        }

        static bool IsFramework(Type t)
        {
            string ns = t.Namespace;
            return ns != null && (ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal) || ns.StartsWith("Microsoft.", StringComparison.Ordinal));
        }

        // A copy of a field value: references into the copied tree point to the copies; arrays,
        // lists, [Serializable] classes and engine helper classes are copied; for scripts, null
        // strings, arrays, lists and [Serializable] classes become empty ones, as the engine's
        // serializer makes them. Other objects (services, streams...) are shared.
        static object CopyValue(object value, Type declared, bool engine, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                if (engine || depth > MaxDepth) return null;
                if (declared == typeof(string)) return string.Empty;
                if (declared.IsArray) return Array.CreateInstance(declared.GetElementType(), 0);
                if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(declared);
                if (declared.IsClass && !declared.IsAbstract && !typeof(Object).IsAssignableFrom(declared) && declared.IsSerializable && !IsFramework(declared))
                    return NewInstance(declared);
                return null;
            }
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate || depth > MaxDepth) return value;
            if (type.IsArray)
            {
                Array src = (Array)value;
                if (src.Rank != 1) return value;
                Type element = type.GetElementType();
                Array copy = Array.CreateInstance(element, src.Length);
                for (int i = 0; i < src.Length; i++) copy.SetValue(CopyElement(src.GetValue(i), element, engine, map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(CopyElement(item, element, engine, map, depth + 1));
                return copy;
            }
            if (value is IDictionary && type.IsGenericType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)value)
                    copy[CopyElement(e.Key, typeof(object), engine, map, depth + 1)] = CopyElement(e.Value, typeof(object), engine, map, depth + 1);
                return copy;
            }
            if (type.IsValueType)
            {
                // The boxed value is already a copy; its reference fields get copied too.
                CopyMembers(value, value, type, map, depth);
                return value;
            }
            if (type.Assembly == s_Engine || (type.IsSerializable && !IsFramework(type)))
            {
                object copy = NewInstance(type);
                CopyMembers(value, copy, type, map, depth);
                return copy;
            }
            return value;
        }

        // Engine classes: all fields; others: the serialized ones (the rest keep their
        // initial values).
        static void CopyMembers(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            bool engine = type.Assembly == s_Engine;
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsLiteral) continue;
                    if (!engine && !IsSerialized(f)) continue;
                    Type ft = f.FieldType;
                    if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string))
                    {
                        object v = f.GetValue(src);
                        if (v == null && !engine) f.SetValue(dst, string.Empty);
                        else if (!ReferenceEquals(src, dst)) f.SetValue(dst, v);
                        continue;
                    }
                    f.SetValue(dst, CopyValue(f.GetValue(src), ft, engine, map, depth + 1));
                }
            }
        }

        static object CopyElement(object item, Type element, bool engine, Dictionary<Object, Object> map, int depth)
        {
            if (item == null) return null;
            return CopyValue(item, element, engine, map, depth);
        }

        static object NewInstance(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
