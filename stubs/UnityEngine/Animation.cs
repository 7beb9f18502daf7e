// Stand-in for the Unity engine API used by src: Animator, AnimatorStateInfo, Animation. Not the engine.
// There are no animation clips or controllers. An Animator keeps its parameters, and its current
// state is whatever the host or a test set with Animator.SetState (stand-in API, not Unity's).
// An Animation counts as playing for 1 s of Time.time after Play.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal int m_Hash;
        internal float m_NormalizedTime;

        // True for the state's short name or its "Base Layer." path.
        public bool IsName(string name)
        {
            if (name == null)
                return false;
            if (m_Name != null && (name == m_Name || name == "Base Layer." + m_Name))
                return true;
            return Animator.StringToHash(name) == m_Hash;
        }
    }

    public class Animator : Behaviour
    {
        // Parameters by name; bools and triggers are kept as 0/1. Lists, so Instantiate copies them.
        List<string> m_ParamNames = new List<string>();
        List<float> m_ParamValues = new List<float>();

        string m_StateName = "";
        int m_StateHash = StringToHash("");
        float m_StateNormalizedTime;

        public static int StringToHash(string name)
        {
            // CRC-32 of the UTF-8 bytes.
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        // Stand-in API (host/test side, not Unity's): makes stateName the current state of every layer.
        public void SetState(string stateName, float normalizedTime = 0f)
        {
            m_StateName = stateName ?? "";
            m_StateHash = StringToHash(m_StateName);
            m_StateNormalizedTime = normalizedTime;
        }

        // Hash 0 means the current state, which restarts.
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            float t = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            if (stateNameHash != 0 && stateNameHash != m_StateHash)
            {
                m_StateName = null;
                m_StateHash = stateNameHash;
            }
            m_StateNormalizedTime = t;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_Name = m_StateName;
            info.m_Hash = m_StateHash;
            info.m_NormalizedTime = m_StateNormalizedTime;
            return info;
        }

        public void SetBool(string name, bool value)
        {
            SetParam(name, value ? 1f : 0f);
        }

        public bool GetBool(string name)
        {
            return GetParam(name) != 0f;
        }

        public void SetInteger(string name, int value)
        {
            SetParam(name, value);
        }

        // Nothing consumes a trigger here: it stays set.
        public void SetTrigger(string name)
        {
            SetParam(name, 1f);
        }

        void SetParam(string name, float value)
        {
            int i = m_ParamNames.IndexOf(name);
            if (i < 0)
            {
                m_ParamNames.Add(name);
                m_ParamValues.Add(value);
            }
            else
            {
                m_ParamValues[i] = value;
            }
        }

        float GetParam(string name)
        {
            int i = m_ParamNames.IndexOf(name);
            return i < 0 ? 0f : m_ParamValues[i];
        }
    }

    public class Animation : Behaviour
    {
        bool m_Played;
        float m_PlayTime;

        public bool Play(string animation)
        {
            m_Played = true;
            m_PlayTime = Time.time;
            return true;
        }

        public bool isPlaying
        {
            get { return m_Played && Time.time - m_PlayTime < 1f; }
        }
    }
}
