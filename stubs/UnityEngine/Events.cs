// Stand-in for the Unity engine API used by src: UnityEvent, UnityEvent<T0>, UnityAction. Not the engine.
// Only listeners added from code exist here (there are no inspector-made persistent calls).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        // Listeners added at run time are not copied by Instantiate, as in Unity.
        [NonSerialized]
        List<UnityAction> m_Calls;

        public void AddListener(UnityAction call)
        {
            if (m_Calls == null)
                m_Calls = new List<UnityAction>();
            m_Calls.Add(call);
        }

        public void Invoke()
        {
            if (m_Calls == null)
                return;
            foreach (UnityAction call in m_Calls.ToArray())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized]
        List<UnityAction<T0>> m_Calls;

        public void AddListener(UnityAction<T0> call)
        {
            if (m_Calls == null)
                m_Calls = new List<UnityAction<T0>>();
            m_Calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            if (m_Calls == null)
                return;
            foreach (UnityAction<T0> call in m_Calls.ToArray())
                call(arg0);
        }
    }
}
