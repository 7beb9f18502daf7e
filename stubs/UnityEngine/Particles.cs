// Stand-in for the Unity engine API used by src: ParticleSystem and the legacy ParticleEmitter. Not the engine.
// No particles are simulated: the systems keep their settings and whether they play, and count no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_Playing;
        float m_EmissionRate = 10f;
        bool m_EnableEmission = true;
        float m_StartSize = 1f;
        Color m_StartColor = Color.white;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public int particleCount
        {
            get { return 0; }
        }

        public float emissionRate
        {
            get { return m_EmissionRate; }
            set { m_EmissionRate = value; }
        }

        public bool enableEmission
        {
            get { return m_EnableEmission; }
            set { m_EnableEmission = value; }
        }

        public float startSize
        {
            get { return m_StartSize; }
            set { m_StartSize = value; }
        }

        public Color startColor
        {
            get { return m_StartColor; }
            set { m_StartColor = value; }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void Clear()
        {
        }
    }

    public class ParticleEmitter : Component
    {
        bool m_Emit = true;

        public bool emit
        {
            get { return m_Emit; }
            set { m_Emit = value; }
        }
    }
}
