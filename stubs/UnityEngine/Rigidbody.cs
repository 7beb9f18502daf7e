// Stand-in for the Unity engine API used by src: Rigidbody. Not the engine: Physics.Step moves a
// non-kinematic body by gravity and the forces added; nothing collides, bounces or spins.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        Vector3 m_PendingForce;
        bool m_Sleeping;

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; m_Sleeping = false; }
        }

        public Vector3 angularVelocity { get; set; }

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public float mass { get; set; } = 1f;

        public bool detectCollisions { get; set; } = true;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        // The force acts over the next physics step: velocity += force / mass * dt.
        public void AddForce(Vector3 force)
        {
            if (isKinematic) return;
            m_PendingForce = m_PendingForce + force;
            m_Sleeping = false;
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z));
        }

        public void WakeUp()
        {
            m_Sleeping = false;
        }

        // One physics step (called by Physics.Step): gravity and added forces change the velocity,
        // the velocity moves the body. Kinematic and sleeping bodies stay where they are.
        internal void Integrate(float dt, Vector3 gravity)
        {
            Vector3 force = m_PendingForce;
            m_PendingForce = Vector3.zero;
            if (isKinematic || m_Sleeping) return;
            Vector3 v = m_Velocity;
            if (useGravity) v = v + gravity * dt;
            if (mass > 0f) v = v + force * (dt / mass);
            m_Velocity = v;
            transform.position = transform.position + v * dt;
        }
    }
}
