// Stand-in for the Unity engine API used by src: Physics, RaycastHit, Collision, ContactPoint.
// Not the engine: ray casts against the live colliders' shapes, gravity on rigidbodies, and
// trigger/collision messages from overlapping world bounds; no solver beyond resting on solid ground.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Collider collider
        {
            get { return m_Collider; }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }

        public Vector3 normal { get; internal set; }
    }

    // What the receiver touches: the other collider, its object and body.
    public class Collision
    {
        internal Collider m_Collider;
        internal Rigidbody m_Rigidbody;
        internal Vector3 m_RelativeVelocity;
        internal ContactPoint[] m_Contacts = new ContactPoint[0];

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Rigidbody rigidbody
        {
            get { return m_Rigidbody; }
        }

        public GameObject gameObject
        {
            get { return m_Collider != null ? m_Collider.gameObject : null; }
        }

        public Vector3 relativeVelocity
        {
            get { return m_RelativeVelocity; }
        }

        public ContactPoint[] contacts
        {
            get { return m_Contacts; }
        }
    }

    public class Physics
    {
        internal const int IgnoreRaycastLayer = 2;
        const int DefaultRaycastLayers = ~(1 << IgnoreRaycastLayer);

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        // ---- Queries ----

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, maxDistance, layerMask, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, direction, maxDistance, DefaultRaycastLayers, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask, out hitInfo);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            Vector3 d = end - start;
            return Cast(start, d, d.magnitude, layerMask, out hitInfo);
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) return;
            Pair key = new Pair(collider1, collider2);
            if (ignore) s_Ignored.Add(key);
            else s_Ignored.Remove(key);
        }

        // Nearest hit among the enabled colliders of active objects on the mask's layers
        // (triggers included, as Unity's default).
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 dir;
            if (!Normalize(direction, out dir)) return false;
            bool found = false;
            float best = float.PositiveInfinity;
            foreach (Collider c in Object.Live<Collider>())
            {
                if (!c.IsLive) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit h;
                if (!CastAgainst(c, origin, dir, maxDistance, out h)) continue;
                if (h.distance < best)
                {
                    best = h.distance;
                    hitInfo = h;
                    found = true;
                }
            }
            return found;
        }

        internal static bool CastAgainst(Collider c, Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 dir;
            if (!Normalize(direction, out dir)) return false;
            float distance;
            Vector3 normal;
            if (!c.CastShape(origin, dir, maxDistance, out distance, out normal)) return false;
            hitInfo.m_Collider = c;
            hitInfo.distance = distance;
            hitInfo.point = origin + dir * distance;
            hitInfo.normal = normal;
            return true;
        }

        internal static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        static bool Normalize(Vector3 v, out Vector3 unit)
        {
            float m = v.magnitude;
            if (!(m > 1e-12f))
            {
                unit = Vector3.zero;
                return false;
            }
            unit = v / m;
            return true;
        }

        // ---- Simulation ----

        // A pair of colliders, the same whichever order they come in.
        struct Pair : IEquatable<Pair>
        {
            public readonly Collider a;
            public readonly Collider b;

            public Pair(Collider x, Collider y)
            {
                if (RuntimeHelpers.GetHashCode(x) <= RuntimeHelpers.GetHashCode(y)) { a = x; b = y; }
                else { a = y; b = x; }
            }

            public bool Equals(Pair other)
            {
                return (ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b))
                    || (ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a));
            }

            public override bool Equals(object obj)
            {
                return obj is Pair && Equals((Pair)obj);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
            }
        }

        sealed class Shape
        {
            public Collider collider;
            public Rigidbody body;
            public Vector3 min;
            public Vector3 max;
        }

        static readonly HashSet<Pair> s_Ignored = new HashSet<Pair>();
        // Pairs in contact after the last step, and whether they touch as triggers.
        static Dictionary<Pair, bool> s_Contacts = new Dictionary<Pair, bool>();

        // Called by the player loop after FixedUpdate.
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in new List<Rigidbody>(Object.Live<Rigidbody>()))
            {
                if (rb == null || !rb.gameObject.activeInHierarchy) continue;
                rb.Integrate(dt, gravity);
            }

            s_Ignored.RemoveWhere(p => p.a == null || p.b == null);

            List<Shape> shapes = new List<Shape>();
            foreach (Collider c in Object.Live<Collider>())
            {
                if (!c.IsLive) continue;
                Rigidbody rb = c.attachedRigidbody;
                if (rb != null && !rb.detectCollisions) continue;
                Vector3 center, extents;
                c.WorldBox(out center, out extents);
                shapes.Add(new Shape { collider = c, body = rb, min = center - extents, max = center + extents });
            }

            // Resting contact (there is no full solver): a dynamic body sinking from above into a
            // solid collider that is not dynamic stops on its top.
            foreach (Shape s1 in shapes)
            {
                if (s1.collider.isTrigger || !IsDynamic(s1.body)) continue;
                foreach (Shape s2 in shapes)
                {
                    // Only a solid that is static or kinematic holds a body up, so two dynamic
                    // bodies that overlap get collision messages below but are never pushed apart,
                    // whereas Unity's solver keeps them from passing through each other.
                    if (s2.collider.isTrigger || IsDynamic(s2.body) || !Overlap(s1, s2)) continue;
                    float lift = s2.max.y - s1.min.y;
                    // The lift is straight up and happens only while the body's box centre is at
                    // or above the solid's top. For a solid topped at y = 0, a body spanning -0.2
                    // to 0.8 (centre 0.3) rises by 0.2. One spanning -0.6 to 0.4 (centre -0.1)
                    // stays sunk inside, where Unity would push it out.
                    if ((s1.min.y + s1.max.y) / 2f < s2.max.y || s_Ignored.Contains(new Pair(s1.collider, s2.collider))) continue;
                    s1.body.transform.position += new Vector3(0f, lift, 0f);
                    s1.min.y += lift;
                    s1.max.y += lift;
                    // Only downward vertical speed is cleared, with no bounce or friction as Unity
                    // applies from the colliders' materials, so sideways velocity carries on
                    // unchanged.
                    if (s1.body.velocity.y < 0f) s1.body.velocity = new Vector3(s1.body.velocity.x, 0f, s1.body.velocity.z);
                }
            }

            // Unity's rule: triggers need a Rigidbody on either side; collisions need a
            // non-kinematic one; two colliders of the same body never touch.
            Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
            List<Pair> order = new List<Pair>();
            for (int i = 0; i < shapes.Count; ++i)
            {
                Shape s1 = shapes[i];
                if (s1.body == null) continue;
                for (int j = 0; j < shapes.Count; ++j)
                {
                    Shape s2 = shapes[j];
                    if (s2.body != null && j <= i) continue;
                    if (ReferenceEquals(s1.body, s2.body)) continue;
                    if (!Overlap(s1, s2)) continue;
                    bool trigger = s1.collider.isTrigger || s2.collider.isTrigger;
                    if (!trigger && !IsDynamic(s1.body) && !IsDynamic(s2.body)) continue;
                    Pair key = new Pair(s1.collider, s2.collider);
                    if (s_Ignored.Contains(key)) continue;
                    now[key] = trigger;
                    order.Add(key);
                }
            }

            Dictionary<Pair, bool> before = s_Contacts;
            s_Contacts = now;

            foreach (KeyValuePair<Pair, bool> old in before)
            {
                bool trigger;
                if (now.TryGetValue(old.Key, out trigger) && trigger == old.Value) continue;
                Send(old.Key, old.Value, old.Value ? "OnTriggerExit" : "OnCollisionExit", false);
            }
            foreach (Pair key in order)
            {
                bool trigger = now[key];
                bool was;
                bool stays = before.TryGetValue(key, out was) && was == trigger;
                string message = trigger ? (stays ? "OnTriggerStay" : "OnTriggerEnter")
                                         : (stays ? "OnCollisionStay" : "OnCollisionEnter");
                Send(key, trigger, message, true);
            }
        }

        static bool IsDynamic(Rigidbody rb)
        {
            return rb != null && !rb.isKinematic;
        }

        static bool Overlap(Shape s1, Shape s2)
        {
            return s1.min.x <= s2.max.x && s2.min.x <= s1.max.x
                && s1.min.y <= s2.max.y && s2.min.y <= s1.max.y
                && s1.min.z <= s2.max.z && s2.min.z <= s1.max.z;
        }

        // Sends the message to each side's GameObject (and to its Rigidbody's object when that
        // is a parent) about the other side. Destroyed sides get nothing.
        static void Send(Pair pair, bool trigger, string message, bool touching)
        {
            Collider a = pair.a, b = pair.b;
            if (trigger)
            {
                SendTo(a, message, b);
                SendTo(b, message, a);
                return;
            }
            Collision toA = MakeCollision(a, b, touching);
            Collision toB = MakeCollision(b, a, touching);
            SendTo(a, message, toA);
            SendTo(b, message, toB);
        }

        static void SendTo(Collider receiver, string message, object arg)
        {
            if (receiver == null) return;
            GameObject go = receiver.gameObject;
            Rigidbody rb = receiver.attachedRigidbody;
            GameObject bodyObject = rb != null ? rb.gameObject : null;
            if (go != null) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (bodyObject != null && bodyObject != go)
                bodyObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        static Collision MakeCollision(Collider self, Collider other, bool touching)
        {
            Collision c = new Collision();
            c.m_Collider = other;
            if (other == null || self == null) return c;
            Rigidbody otherBody = other.attachedRigidbody;
            Rigidbody selfBody = self.attachedRigidbody;
            c.m_Rigidbody = otherBody;
            Vector3 vOther = otherBody != null ? otherBody.velocity : Vector3.zero;
            Vector3 vSelf = selfBody != null ? selfBody.velocity : Vector3.zero;
            c.m_RelativeVelocity = vOther - vSelf;
            if (!touching) return c;

            // One contact: the middle of the two boxes' overlap, the normal along the axis of
            // least overlap, pointing from the other collider towards this one.
            Vector3 cs, es, co, eo;
            self.WorldBox(out cs, out es);
            other.WorldBox(out co, out eo);
            float[] lo = new float[3], hi = new float[3], depth = new float[3];
            float[] selfC = { cs.x, cs.y, cs.z }, selfE = { es.x, es.y, es.z };
            float[] otherC = { co.x, co.y, co.z }, otherE = { eo.x, eo.y, eo.z };
            int axis = 0;
            for (int i = 0; i < 3; ++i)
            {
                lo[i] = Math.Max(selfC[i] - selfE[i], otherC[i] - otherE[i]);
                hi[i] = Math.Min(selfC[i] + selfE[i], otherC[i] + otherE[i]);
                depth[i] = hi[i] - lo[i];
                if (depth[i] < depth[axis]) axis = i;
            }
            float[] n = new float[3];
            n[axis] = selfC[axis] >= otherC[axis] ? 1f : -1f;
            ContactPoint p = new ContactPoint();
            p.point = new Vector3((lo[0] + hi[0]) * 0.5f, (lo[1] + hi[1]) * 0.5f, (lo[2] + hi[2]) * 0.5f);
            p.normal = new Vector3(n[0], n[1], n[2]);
            // Unity reports the contact points its solver found, often several per collision. Here
            // a touching pair always gets exactly one contact, and an exit message gets an empty
            // array.
            c.m_Contacts = new ContactPoint[] { p };
            return c;
        }
    }
}
