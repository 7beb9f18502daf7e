using UnityEngine;

namespace VALROVIA.Geometry
{
    /// <summary>
    /// Oriented 2-D box: a centre, a width and height along its own axes, and a rotation in radians
    /// around z.
    /// </summary>
    public class OBB2D
    {
        private Vector2 m_Center;
        private float m_HalfWidth;
        private float m_HalfHeight;
        // Local x axis is (m_Cos, m_Sin), local y axis is (-m_Sin, m_Cos).
        private float m_Cos;
        private float m_Sin;

        public OBB2D(Vector2 _center, float _width, float _height, float _angle)
        {
            m_Center = _center;
            m_HalfWidth = _width * 0.5f;
            m_HalfHeight = _height * 0.5f;
            m_Cos = Mathf.Cos(_angle);
            m_Sin = Mathf.Sin(_angle);
        }

        /// <summary>
        /// True if the point lies inside the box or on its edge.
        /// </summary>
        public bool ContainPnt(Vector2 _pnt)
        {
            float dx = _pnt.x - m_Center.x;
            float dy = _pnt.y - m_Center.y;
            float lx = dx * m_Cos + dy * m_Sin;
            float ly = -dx * m_Sin + dy * m_Cos;
            return Mathf.Abs(lx) <= m_HalfWidth && Mathf.Abs(ly) <= m_HalfHeight;
        }

        /// <summary>
        /// Distance from the point to the box, 0 when the point is inside.
        /// </summary>
        public float GetDstFromPoint(Vector2 _pnt)
        {
            float dx = _pnt.x - m_Center.x;
            float dy = _pnt.y - m_Center.y;
            float lx = dx * m_Cos + dy * m_Sin;
            float ly = -dx * m_Sin + dy * m_Cos;
            float ox = Mathf.Max(Mathf.Abs(lx) - m_HalfWidth, 0f);
            float oy = Mathf.Max(Mathf.Abs(ly) - m_HalfHeight, 0f);
            return Mathf.Sqrt(ox * ox + oy * oy);
        }

        /// <summary>
        /// Separating-axis test: the boxes overlap unless one of the four box axes separates them.
        /// Touching boxes count as overlapping.
        /// </summary>
        public bool Overlaps(OBB2D _other)
        {
            return !Separates(m_Cos, m_Sin, _other)
                && !Separates(-m_Sin, m_Cos, _other)
                && !Separates(_other.m_Cos, _other.m_Sin, _other)
                && !Separates(-_other.m_Sin, _other.m_Cos, _other);
        }

        private bool Separates(float _ax, float _ay, OBB2D _other)
        {
            float dist = Mathf.Abs((_other.m_Center.x - m_Center.x) * _ax + (_other.m_Center.y - m_Center.y) * _ay);
            return dist > ProjectedRadius(_ax, _ay) + _other.ProjectedRadius(_ax, _ay);
        }

        /// <summary>
        /// Half the length of the box's shadow on a unit axis.
        /// </summary>
        private float ProjectedRadius(float _ax, float _ay)
        {
            return m_HalfWidth * Mathf.Abs(m_Cos * _ax + m_Sin * _ay)
                + m_HalfHeight * Mathf.Abs(-m_Sin * _ax + m_Cos * _ay);
        }

        /// <summary>
        /// Axis-aligned box around the rotated box, at z = 0 with no depth.
        /// </summary>
        public Bounds GetBounds()
        {
            float ex = m_HalfWidth * Mathf.Abs(m_Cos) + m_HalfHeight * Mathf.Abs(m_Sin);
            float ey = m_HalfWidth * Mathf.Abs(m_Sin) + m_HalfHeight * Mathf.Abs(m_Cos);
            return new Bounds(new Vector3(m_Center.x, m_Center.y, 0f), new Vector3(ex * 2f, ey * 2f, 0f));
        }
    }
}
