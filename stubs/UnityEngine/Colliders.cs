// Stand-in for the Unity engine API used by src: Collider, BoxCollider, SphereCollider, PhysicMaterial.
// Not the engine: shapes only answer bounds and ray casts; there is no collision solver.
using System;

namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public PhysicMaterial()
        {
        }
    }

    public class Collider : Component
    {
        PhysicMaterial m_Material;

        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public PhysicMaterial material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        // The Rigidbody on this object or the nearest parent that has one.
        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        // The world-space axis-aligned box around the shape (position, rotation, lossyScale).
        public Bounds bounds
        {
            // This stub computes the box even for a disabled collider or one on an inactive
            // object, where Unity gives an empty box for both.
            get
            {
                Vector3 center, extents;
                WorldBox(out center, out extents);
                return new Bounds(center, extents * 2f);
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!IsLive) return false;
            return Physics.CastAgainst(this, ray.origin, ray.direction, maxDistance, out hitInfo);
        }

        // Enabled, on an active object, not destroyed.
        internal bool IsLive
        {
            get { return this != null && enabled && gameObject.activeInHierarchy; }
        }

        internal virtual void WorldBox(out Vector3 center, out Vector3 extents)
        {
            center = transform.position;
            extents = Vector3.zero;
        }

        // Distance along the unit direction to the surface; false when missed, farther than
        // maxDistance, or when the origin is inside the shape (as Unity's ray casts do).
        internal virtual bool CastShape(Vector3 origin, Vector3 direction, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public Vector3 size { get; set; } = Vector3.one;

        // World center, unit world axes of the box and its half sizes along them.
        void OrientedBox(out Vector3 c, out Vector3[] axes, out float[] half)
        {
            Transform t = transform;
            c = t.TransformPoint(center);
            Quaternion r = t.rotation;
            axes = new Vector3[] { r * new Vector3(1f, 0f, 0f), r * new Vector3(0f, 1f, 0f), r * new Vector3(0f, 0f, 1f) };
            Vector3 s = t.lossyScale;
            Vector3 sz = size;
            half = new float[] { Math.Abs(sz.x * s.x) * 0.5f, Math.Abs(sz.y * s.y) * 0.5f, Math.Abs(sz.z * s.z) * 0.5f };
        }

        internal override void WorldBox(out Vector3 c, out Vector3 extents)
        {
            Vector3[] axes;
            float[] half;
            OrientedBox(out c, out axes, out half);
            float ex = 0f, ey = 0f, ez = 0f;
            for (int i = 0; i < 3; ++i)
            {
                ex += Math.Abs(axes[i].x) * half[i];
                ey += Math.Abs(axes[i].y) * half[i];
                ez += Math.Abs(axes[i].z) * half[i];
            }
            extents = new Vector3(ex, ey, ez);
        }

        // Slab test in the box's own axes.
        internal override bool CastShape(Vector3 origin, Vector3 direction, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 c;
            Vector3[] axes;
            float[] half;
            OrientedBox(out c, out axes, out half);
            Vector3 toOrigin = origin - c;

            bool inside = true;
            for (int i = 0; i < 3; ++i)
                if (!(Math.Abs(Physics.Dot(toOrigin, axes[i])) < half[i])) inside = false;
            if (inside) return false;

            double tMin = double.NegativeInfinity, tMax = double.PositiveInfinity;
            int enterAxis = -1;
            float enterSign = 0f;
            for (int i = 0; i < 3; ++i)
            {
                double o = Physics.Dot(toOrigin, axes[i]);
                double d = Physics.Dot(direction, axes[i]);
                double h = half[i];
                if (Math.Abs(d) < 1e-12)
                {
                    if (o < -h || o > h) return false;
                    continue;
                }
                double t1 = (-h - o) / d, t2 = (h - o) / d;
                if (t1 > t2) { double tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tMin) { tMin = t1; enterAxis = i; enterSign = d > 0 ? -1f : 1f; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (enterAxis < 0 || tMin < 0 || tMin > maxDistance) return false;
            distance = (float)tMin;
            normal = axes[enterAxis] * enterSign;
            return true;
        }
    }

    // A quad's mesh collider (the one primitive src makes with one): the unit square of its XY plane.
    public class MeshCollider : BoxCollider
    {
        /// <summary>
        /// In Unity, MeshCollider derives from Collider and takes its shape from a mesh. Here it is
        /// a BoxCollider of zero depth, so it also passes checks for BoxCollider and exposes the
        /// box's center and size. A ray crossing its plane inside the square hits it through the
        /// slab test with zero half depth.
        /// </summary>
        public MeshCollider()
        {
            size = new Vector3(1f, 1f, 0f);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public float radius { get; set; } = 0.5f;

        void WorldSphere(out Vector3 c, out float r)
        {
            Transform t = transform;
            c = t.TransformPoint(center);
            Vector3 s = t.lossyScale;
            r = Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal override void WorldBox(out Vector3 c, out Vector3 extents)
        {
            float r;
            WorldSphere(out c, out r);
            extents = new Vector3(r, r, r);
        }

        internal override bool CastShape(Vector3 origin, Vector3 direction, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 c;
            float r;
            WorldSphere(out c, out r);
            Vector3 oc = origin - c;
            double b = Physics.Dot(oc, direction);
            double cc = Physics.Dot(oc, oc) - (double)r * r;
            if (cc < 0) return false;
            double disc = b * b - cc;
            if (disc < 0) return false;
            double t = -b - Math.Sqrt(disc);
            if (t < 0 || t > maxDistance) return false;
            distance = (float)t;
            Vector3 p = origin + direction * distance;
            normal = r > 0f ? (p - c) / r : -direction;
            return true;
        }
    }
}
