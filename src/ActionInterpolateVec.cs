/*
 * Animates a Vector2 by running two ActionInterpolate instances, one per axis, in an
 * ActionParallel whose callbacks fill m_Result; this action's callback reads the combined vector
 * through GetValue after each step. It keeps its own start time for GetProgression and snaps to
 * the end vector one step after the group reports done.
 */
using UnityEngine;

public class ActionInterpolateVec : ActionBase
{
    bool m_DoAction = false;
    Vector2 m_Result = Vector2.zero;

    public delegate void Fct();
    public event Fct m_UpdateValue;

    Vector2 m_StartValue = Vector2.zero;
    Vector2 m_EndValue = Vector2.zero;
    float m_Duration;
    InterpolateFct.Equations m_InterpolType;

    //PROGRESSION
    float m_StartTime;

    ActionParallel m_ActP;

    public ActionInterpolateVec(InterpolateFct.Equations _fct, Vector2 _startV, Vector2 _endV, float _duration, Fct _func = null)
    {
        m_StartValue = _startV;
        m_EndValue = _endV;
        m_Duration = _duration;
        m_InterpolType = _fct;
        m_UpdateValue = _func;
    }

    public float GetProgression()
    {
        // Elapsed fraction of the duration, clamped to 0..1; with a 2-second duration, 0.5 seconds
        // after start gives 0.25.
        float t_Result = ((Time.time - m_StartTime) / m_Duration);
        return Mathf.Clamp(t_Result, 0.0f, 1);
    }

    ////ACT
    public override void StartAction()
    {
        m_StartTime = Time.time;

        m_DoAction = true;

        m_ActP = new ActionParallel();
        // For (0,0) to (4,2) the X child runs from 0 to 4 and the Y child from 0 to 2, with the
        // same equation and duration.
        ActionInterpolate ActInterX = new ActionInterpolate(m_InterpolType, m_StartValue.x, m_EndValue.x, m_Duration);
        ActionInterpolate ActInterY = new ActionInterpolate(m_InterpolType, m_StartValue.y, m_EndValue.y, m_Duration);

        ActInterX.m_UpdateValue += delegate {
            m_Result.x = ActInterX.GetValue();
        };
        ActInterY.m_UpdateValue += delegate {
            m_Result.y = ActInterY.GetValue();
        };

        m_ActP.AddAction(ActInterX);
        m_ActP.AddAction(ActInterY);

        m_ActP.StartAction();
    }


    public override bool Update_LL()
    {
        if (!m_DoAction)
        {
            EndAction();
            return false;
        }

        m_DoAction = m_ActP.Update_LL();

        if (m_UpdateValue != null) m_UpdateValue();
        return true;
    }

    public Vector2 GetValue()
    {
        return m_Result;
    }

    public override void EndAction()
    {
        m_Result = m_EndValue;
        if (m_UpdateValue != null) m_UpdateValue();
    }

    public override void Abort()
    {
        if (m_ActP != null) m_ActP.Abort();
        base.Abort();
    }

}
