/*
 * Vector3 counterpart of the per-axis interpolation: three ActionInterpolate children in an
 * ActionParallel each write one component of m_Result, and the m_UpdateValue callback reads it
 * through GetValue after every step. When the group's Update_LL returns false, this step still
 * reports running, and the next one ends the action with the exact end vector.
 */
using UnityEngine;

public class ActionInterpolateVec3 : ActionBase
{
	bool m_DoAction = false;
	Vector3 m_Result = Vector3.zero;
	
	public delegate void Fct();
	public event Fct m_UpdateValue;
	
	Vector3 m_StartValue = Vector3.zero;
	Vector3 m_EndValue = Vector3.zero;
	float m_Duration;
	InterpolateFct.Equations m_InterpolType;
	
	//PROGRESSION
	float m_StartTime;
	
	ActionParallel m_ActP;
	
	public ActionInterpolateVec3(InterpolateFct.Equations _fct, Vector3 _startV, Vector3 _endV, float _duration, Fct _func = null)
    {
		m_StartValue = _startV;
		m_EndValue = _endV;
		m_Duration = _duration;
		m_InterpolType = _fct;
		m_UpdateValue = _func;
	}

	public float GetProgression()
	{
		float t_Result = ((Time.time - m_StartTime) / m_Duration);
		return Mathf.Clamp(t_Result, 0.0f, 1);
	}

	////ACT
	public override void StartAction()
	{
		m_StartTime = Time.time;
		
		m_DoAction = true;
		
		m_ActP = new ActionParallel();
		ActionInterpolate ActInterX = new ActionInterpolate(m_InterpolType, m_StartValue.x, m_EndValue.x, m_Duration);
		ActionInterpolate ActInterY = new ActionInterpolate(m_InterpolType, m_StartValue.y, m_EndValue.y, m_Duration);
		ActionInterpolate ActInterZ = new ActionInterpolate(m_InterpolType, m_StartValue.z, m_EndValue.z, m_Duration);
		
		ActInterX.m_UpdateValue += delegate {
			m_Result.x = ActInterX.GetValue();
		};
		ActInterY.m_UpdateValue += delegate {
			m_Result.y = ActInterY.GetValue();
		};
		ActInterZ.m_UpdateValue += delegate {
			m_Result.z = ActInterZ.GetValue();
		};
		
		m_ActP.AddAction(ActInterX);
		m_ActP.AddAction(ActInterY);
		m_ActP.AddAction(ActInterZ);
		
		m_ActP.StartAction();
	}
    
	
	public override bool Update_LL()
	{
		if(!m_DoAction)
        {
            EndAction();
			return false; 
		}
		
		// The group is stepped directly rather than through a manager, so its children move only
		// while this action is updated.
		m_DoAction = m_ActP.Update_LL();
		
		if(m_UpdateValue != null) m_UpdateValue();
		return true;
	}
	
	public Vector3 GetValue()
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
		// m_ActP is null until StartAction, so an action aborted before starting only runs the
		// base abort.
		if(m_ActP != null) m_ActP.Abort();
		base.Abort();
	}
}
