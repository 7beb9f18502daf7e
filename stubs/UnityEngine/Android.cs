// Stand-in for the Unity engine API used by src: the Android Java bridge (AndroidJNI, AndroidJavaClass,
// AndroidJavaObject). Not the engine. There is no Java here: objects only record their class name,
// calls do nothing and return default values, and no Java exception is ever pending.
using System;

namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static IntPtr ExceptionOccurred()
        {
            return IntPtr.Zero;
        }

        public static void ExceptionDescribe()
        {
        }

        public static void ExceptionClear()
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
