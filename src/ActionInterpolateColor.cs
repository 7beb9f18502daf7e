/*
 * Animates a Color by running four ActionInterpolate instances, one per channel, inside an
 * ActionParallel. Each channel's callback writes its value into m_Result, and this action's own
 * callback then reads the combined color through GetValue. When the parallel group reports done,
 * the next step snaps to the end color and ends the action.
 */
using UnityEngine;

public class ActionInterpolateColor : ActionBase
{
	bool m_DoAction = false;
	Color m_Result = Color.black;
	Color m_StartValue = Color.black;
	Color m_EndValue = Color.black;
	float m_Duration;
	InterpolateFct.Equations m_InterpolType;
	ActionParallel m_ActP;

	public delegate void Fct();
	public event Fct m_UpdateValue;

	public ActionInterpolateColor(InterpolateFct.Equations _fct, Color _startV, Color _endV, float _duration, Fct _func = null)
	{
		m_StartValue = _startV;
		m_EndValue = _endV;
		m_Duration = _duration;
		m_InterpolType = _fct;
		m_UpdateValue = _func;
	}
	
	//ACT
	public override void StartAction()
	{
		m_DoAction = true;

		// Built anew on each start, so a restart begins from the start color again; before any
		// start m_ActP stays null, which Update_LL's m_DoAction check and Abort's null check
		// cover.
		m_ActP = new ActionParallel();
		ActionInterpolate ActInterR = new ActionInterpolate(m_InterpolType, m_StartValue.r, m_EndValue.r, m_Duration);
		ActionInterpolate ActInterG = new ActionInterpolate(m_InterpolType, m_StartValue.g, m_EndValue.g, m_Duration);
		ActionInterpolate ActInterB = new ActionInterpolate(m_InterpolType, m_StartValue.b, m_EndValue.b, m_Duration);
		ActionInterpolate ActInterA = new ActionInterpolate(m_InterpolType, m_StartValue.a, m_EndValue.a, m_Duration);
		
		ActInterR.m_UpdateValue += delegate {
			m_Result.r = ActInterR.GetValue();
		};
		ActInterG.m_UpdateValue += delegate {
			m_Result.g = ActInterG.GetValue();
		};
		ActInterB.m_UpdateValue += delegate {
			m_Result.b = ActInterB.GetValue();
		};
		ActInterA.m_UpdateValue += delegate {
			m_Result.a = ActInterA.GetValue();
		};
		
		m_ActP.AddAction(ActInterR);
		m_ActP.AddAction(ActInterG);
		m_ActP.AddAction(ActInterB);
		m_ActP.AddAction(ActInterA);
		
		m_ActP.StartAction();
	}
	
	
	public override bool Update_LL()
	{
		if(!m_DoAction)
        {
            EndAction();
			return false; 
		}
		// The group is driven through Update_LL directly, so its children are stepped from here
		// rather than by a manager.
		m_DoAction = m_ActP.Update_LL();
		if (m_UpdateValue != null) m_UpdateValue();
		return true;
	}
	
	public Color GetValue()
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
		if(m_ActP != null) m_ActP.Abort();
		base.Abort();
	}
}
