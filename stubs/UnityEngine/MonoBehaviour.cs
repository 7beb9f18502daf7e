// Stand-in for the Unity engine API used by src: MonoBehaviour (coroutines). Not the
// engine.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state kept by the engine loop (never copied by Instantiate).
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnableSent;
        internal bool m_DestroySent;

        public MonoBehaviour()
        {
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutineNamed(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        // The method (any access) returning IEnumerator, with no parameter or the value.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = null;
            bool withValue = false;
            foreach (MethodInfo mi in Messages.ByName(GetType(), methodName))
            {
                if (!typeof(IEnumerator).IsAssignableFrom(mi.ReturnType)) continue;
                int count = mi.GetParameters().Length;
                if (count == 1 && (value != null || method == null)) { method = mi; withValue = true; }
                else if (count == 0 && (value == null || method == null)) { method = mi; withValue = false; }
            }
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)Messages.Invoke(this, method, withValue ? new[] { value } : null, false);
            if (routine == null) return null;
            return StartCoroutineNamed(routine, methodName);
        }

        Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started because the routine is null!");
                return null;
            }
            if (m_Destroyed || m_GameObject == null || !m_GameObject.IsLiveActive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine, methodName, null);
        }
    }
}
