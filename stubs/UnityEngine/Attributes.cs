// Stand-in for the Unity engine API used by src: script attributes (SerializeField,
// RequireComponent, inspector hints) and HideFlags. Not the engine: only SerializeField (which
// fields Instantiate copies) and RequireComponent (what AddComponent adds first) have an effect.
using System;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        HideInInspector = 2,
        DontSave = 52,
        HideAndDontSave = 61
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
