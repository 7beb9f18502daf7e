/*
 * Moves the tutorial hand's world position in a straight line by wrapping an ActionInterpolateVec,
 * whose update callback writes each value onto the hand. The first constructor builds the
 * interpolation at once from the given points. The second builds it at start, from wherever the
 * hand is at that moment. Stepping and ending the action are passed on to the interpolation.
 */
using UnityEngine;

public class ActionTutoMove : ActionTutobase
{
    ActionInterpolateVec m_ActIntV;
    Vector3 m_StartPos = Vector3.zero;
    Vector3 m_EndPos = Vector3.zero;
    float m_SpeedFactor = 1;

    public ActionTutoMove(GameObject _HandAnim, Vector3 _startPos, Vector3 _endPos, float _speedFactor = 1)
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

    public ActionTutoMove(GameObject _HandAnim, Vector3 _endPos, float _speedFactor = 1)
        : base(_HandAnim)
    {
        m_SpeedFactor = _speedFactor;
        StartActionEvent += () =>
        {
            m_StartPos = _HandAnim.transform.position;
            m_EndPos = _endPos;
            ComputeAction();
            m_ActIntV.StartAction();
        };
    }

    void ComputeAction()
    {
        // Duration grows with distance at 10 units per second times the speed factor; for example,
        // 5 units with factor 1 lasts 0.5 s.
        float duration = Vector3.Distance(m_StartPos, m_EndPos) / (10 * m_SpeedFactor);
        m_ActIntV = new ActionInterpolateVec(InterpolateFct.Equations.Linear, m_StartPos, m_EndPos, duration);
        m_ActIntV.m_UpdateValue += () =>
        {
            m_Hand.transform.position = (Vector3)m_ActIntV.GetValue();
        };
        // DoActionEvent returns the interpolation's own Update_LL result, so this action runs
        // exactly as long as the interpolation.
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
