/*
 * Moves the tutorial hand's GUIAnchor viewport position from a start point to an end point by
 * wrapping an ActionInterpolateVec3, whose update callback writes each value into the anchor. One
 * constructor builds the interpolation straight away from the given points. The other builds it at
 * start, from the anchor's current position. Stepping and ending the action are passed on to the
 * interpolation.
 */
using UnityEngine;

public class ActionTutoMoveAnchor : ActionTutobase
{
    ActionInterpolateVec3 m_ActIntV;
    Vector3 m_StartPos = Vector3.zero;
    Vector3 m_EndPos = Vector3.zero;
    float m_SpeedFactor = 1;

    public ActionTutoMoveAnchor(GameObject _HandAnim, Vector3 _startPos, Vector3 _endPos, float _speedFactor = 1)
        : base(_HandAnim)
    {
        m_StartPos = _startPos;
        m_EndPos = _endPos;
        m_SpeedFactor = _speedFactor;
        ComputeAction();
        StartActionEvent += () =>
        {
            m_ActIntV.StartAction();
            m_ActIntV.Update_LL();
        };
    }

    public ActionTutoMoveAnchor(GameObject _HandAnim, Vector3 _endPos, float _speedFactor = 1)
        : base(_HandAnim)
    {
        m_SpeedFactor = _speedFactor;
        StartActionEvent += () =>
        {
            // The start comes from the viewport anchor, where the interpolated value is written.
            m_StartPos = _HandAnim.GetComponent<GUIAnchor>().m_ViewportPosition;
            m_EndPos = _endPos;
            ComputeAction();
            m_ActIntV.StartAction();
        };
    }

    void ComputeAction()
    {
        // Fixed one-second duration, whatever the distance between the two points.
        float duration = 1;
        m_ActIntV = new ActionInterpolateVec3(InterpolateFct.Equations.Linear, m_StartPos, m_EndPos, duration);
        m_ActIntV.m_UpdateValue += () =>
        {
            m_Hand.GetComponent<GUIAnchor>().m_ViewportPosition = m_ActIntV.GetValue();
        };
        // DoActionEvent returns the interpolation's own Update_LL result, so this action lasts as
        // long as the interpolation.
        DoActionEvent += () =>
        {
            return m_ActIntV.Update_LL();
        };
        EndActionEvent += () =>
        {
            m_ActIntV.EndAction();
        };
    }
}
