// Stand-in for the Unity engine API used by src: AudioClip, AudioSource, AudioLowPassFilter. Not the engine.
// No sound is made. A source keeps its settings and knows whether it is playing from Time.time:
// it plays from Play() until its clip's length has passed (for ever if it loops).
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1
    }

    public sealed class AudioClip : Object
    {
        // A clip with no sound data (the placeholder Resources answers for a missing sound) lasts 1 s.
        float m_Length = 1f;

        internal AudioClip()
        {
        }

        public float length
        {
            get { return m_Length; }
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f;
        float m_Pitch = 1f;
        bool m_Loop;
        AudioRolloffMode m_RolloffMode = AudioRolloffMode.Logarithmic;

        bool m_Started;      // Play() was called and Stop() not since
        bool m_Paused;
        float m_StartTime;   // Time.time at which position 0 played
        float m_PausedAt;    // position when paused

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        // Kept only: playback speed does not change how long a clip plays here.
        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public AudioRolloffMode rolloffMode
        {
            get { return m_RolloffMode; }
            set { m_RolloffMode = value; }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_Started || m_Paused || m_Clip == null)
                    return false;
                return m_Loop || Elapsed() < m_Clip.length;
            }
        }

        // Playback position in seconds.
        public float time
        {
            get
            {
                if (!m_Started || m_Clip == null)
                    return 0f;
                float e = Elapsed();
                float len = m_Clip.length;
                if (m_Loop)
                    return len > 0f ? e % len : 0f;
                return e < len ? e : 0f;
            }
        }

        public void Play()
        {
            m_Started = true;
            m_Paused = false;
            m_StartTime = Time.time;
        }

        public void Pause()
        {
            if (!m_Started || m_Paused)
                return;
            m_PausedAt = Elapsed();
            m_Paused = true;
        }

        public void Stop()
        {
            m_Started = false;
            m_Paused = false;
        }

        float Elapsed()
        {
            return m_Paused ? m_PausedAt : Time.time - m_StartTime;
        }
    }

    public sealed class AudioLowPassFilter : Behaviour
    {
        float m_CutoffFrequency = 5000f;

        public float cutoffFrequency
        {
            get { return m_CutoffFrequency; }
            set { m_CutoffFrequency = value; }
        }
    }
}
