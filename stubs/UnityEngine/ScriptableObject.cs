// Stand-in for the Unity engine API used by src: ScriptableObject. Not the engine.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        // Created, then sent Awake and OnEnable.
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Messages.CallByName(so, "Awake");
            Messages.CallByName(so, "OnEnable");
            return so;
        }
    }
}
