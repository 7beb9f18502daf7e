// Stand-in for the Unity engine's message calls used by src: methods such as Awake, Update or
// OnTriggerEnter found by name on scripts through reflection (any access level), exceptions
// logged as the engine logs them. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        internal const int Awake = 0, OnEnable = 1, Start = 2, FixedUpdate = 3, Update = 4, LateUpdate = 5, OnDisable = 6, OnDestroy = 7, OnGUI = 8;

        static readonly string[] s_LifecycleNames = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy", "OnGUI" };

        static readonly Dictionary<Type, MethodInfo[]> s_Lifecycle = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo[]> s_ByName = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<(Type, string, Type), (MethodInfo, bool)> s_ForValue = new Dictionary<(Type, string, Type), (MethodInfo, bool)>();

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
                || t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object);
        }

        // Instance methods of that name declared on the script's classes, most derived first.
        internal static MethodInfo[] ByName(Type type, string name)
        {
            MethodInfo[] found;
            if (s_ByName.TryGetValue((type, name), out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(Declared))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition) list.Add(mi);
            }
            found = list.ToArray();
            s_ByName[(type, name)] = found;
            return found;
        }

        internal static MethodInfo WithoutParameters(Type type, string name)
        {
            foreach (MethodInfo mi in ByName(type, name))
                if (mi.GetParameters().Length == 0) return mi;
            return null;
        }

        static MethodInfo[] LifecycleOf(Type type)
        {
            MethodInfo[] methods;
            if (s_Lifecycle.TryGetValue(type, out methods)) return methods;
            methods = new MethodInfo[s_LifecycleNames.Length];
            for (int i = 0; i < methods.Length; i++) methods[i] = WithoutParameters(type, s_LifecycleNames[i]);
            s_Lifecycle[type] = methods;
            return methods;
        }

        internal static void CallLifecycle(MonoBehaviour mb, int message)
        {
            MethodInfo mi = LifecycleOf(mb.GetType())[message];
            if (mi != null) Invoke(mb, mi, null);
        }

        // Awake / OnEnable of a ScriptableObject.
        internal static void CallByName(Object target, string name)
        {
            MethodInfo mi = WithoutParameters(target.GetType(), name);
            if (mi != null) Invoke(target, mi, null);
        }

        // Calls the method; an exception is logged (and the caller goes on), a returned
        // IEnumerator runs as a coroutine of the script.
        internal static object Invoke(Object target, MethodInfo mi, object[] args)
        {
            return Invoke(target, mi, args, true);
        }

        internal static object Invoke(Object target, MethodInfo mi, object[] args, bool runReturnedRoutine)
        {
            try
            {
                object result = mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                IEnumerator routine = result as IEnumerator;
                MonoBehaviour mb = target as MonoBehaviour;
                // Any lifecycle or named message that returns IEnumerator is started here as a
                // coroutine, Update included, whereas Unity reports an Update declared as a
                // coroutine as a script error and does not run it.
                if (runReturnedRoutine && routine != null && mb != null && mi.ReturnType == typeof(IEnumerator)) mb.StartCoroutine(routine);
                return result;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        // The method that takes this value (or none): with a value, one parameter accepting it
        // first, else no parameter; without one, no parameter first, else one reference
        // parameter given null.
        static MethodInfo ForValue(Type type, string name, object value, out bool passValue)
        {
            Type valueType = value == null ? null : value.GetType();
            (MethodInfo, bool) cached;
            if (s_ForValue.TryGetValue((type, name, valueType), out cached))
            {
                passValue = cached.Item2;
                return cached.Item1;
            }
            MethodInfo none = null, one = null;
            foreach (MethodInfo mi in ByName(type, name))
            {
                ParameterInfo[] ps = mi.GetParameters();
                if (ps.Length == 0 && none == null) none = mi;
                if (ps.Length != 1 || one != null) continue;
                Type pt = ps[0].ParameterType;
                if (value != null ? pt.IsInstanceOfType(value) : (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null))
                    one = mi;
            }
            MethodInfo chosen;
            if (value != null) { chosen = one ?? none; passValue = one != null; }
            else { chosen = none ?? one; passValue = none == null && one != null; }
            s_ForValue[(type, name, valueType)] = (chosen, passValue);
            return chosen;
        }

        internal static bool SendToBehaviour(MonoBehaviour mb, string name, object value)
        {
            bool passValue;
            MethodInfo mi = ForValue(mb.GetType(), name, value, out passValue);
            if (mi == null) return false;
            Invoke(mb, mi, passValue ? new[] { value } : null);
            return true;
        }

        // To every script of an active scene object (disabled scripts too).
        internal static bool SendToObject(GameObject go, string name, object value)
        {
            if (!go.IsLiveActive) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                if (SendToBehaviour(mb, name, value)) received = true;
            }
            return received;
        }
    }
}
