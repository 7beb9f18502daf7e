/*
 * Keyframe data for a moving element: a 2D position, an alpha and a time, plus zoom, a rotation
 * angle and a rotate-on-centre flag. The short constructor sets zoom to one and leaves rotation at
 * zero.
 */
using UnityEngine;

public class PosTarget
{
    public Vector2 m_P;
    public float m_Alpha;
    /// <summary>
    /// ActionShowText compares this with the seconds elapsed since its own start.
    /// </summary>
    public float m_Time;

    public Vector2 m_Zoom;
    public float m_RotAngle;
    public bool m_RotOnCenter;

    public PosTarget(Vector2 _P, float _Time, float _Alpha = 1)
    {
        m_P = _P;
        m_Time = _Time;
        m_Alpha = _Alpha;
        m_Zoom = Vector2.one;
    }

    public PosTarget(Vector2 _P, Vector2 _Zoom, float _Time, float _Alpha = 1, float _RotAngle = 0.0f, bool _RotOnCenter = false)
    {
        m_P = _P;
        m_Time = _Time;
        m_RotAngle = _RotAngle;
        m_RotOnCenter = _RotOnCenter;
        m_Alpha = _Alpha;
        m_Zoom = _Zoom;
    }
}
