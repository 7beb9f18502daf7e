/*
 * Moves a float from a start to an end value over a duration using an InterpolateFct equation, and
 * calls the m_UpdateValue callback each step so it can read GetValue. Once the duration has
 * passed, the value snaps to the end value and the action ends.
 */
using UnityEngine;

public class ActionInterpolate : ActionBase
{
	private float m_Result;
	float m_Duration;
	float m_StartTime;
	float m_StartValue;
	float m_EndValue;
	InterpolateFct.Equations m_InterpolType;

	public delegate void Fct();
	public event Fct m_UpdateValue;

	public ActionInterpolate(InterpolateFct.Equations _fct, float _startV, float _endV, float _duration, Fct _func = null)
    {
		m_StartValue = _startV;
		m_EndValue = _endV;
		m_Duration = _duration;
		m_InterpolType = _fct;

		m_UpdateValue = _func;
	}

	public override void StartAction()
	{
		m_StartTime = Time.time;
	}

	public float GetProgression()
	{
		float t_Result = ((Time.time - m_StartTime) / m_Duration);
		return Mathf.Clamp(t_Result, 0.0f, 1);
	}
	
	public override bool Update_LL()
	{

		float t_Delta = Time.time - m_StartTime;
		if (t_Delta >= m_Duration)
		{
			EndAction();
			return false;
		}
		// The equation gets the elapsed time, 0 and the total change; for a start of 2 and an end
		// of 10 the change is 8, and its result is offset by 2.
		m_Result = m_StartValue + InterpolateFct.Interpol(m_InterpolType, t_Delta, 0, (m_EndValue - m_StartValue), m_Duration);

		if (m_UpdateValue != null)
        {
			m_UpdateValue();
		}
		return true;	
	}

	public float GetValue()
	{
		return m_Result;
	}

	public override void Abort()
	{
		m_Result = m_StartValue + InterpolateFct.Interpol(m_InterpolType, 1, 0, (m_EndValue - m_StartValue), m_Duration);
		base.Abort();
	}

	public override void EndAction()
	{
		m_Result = m_EndValue;
		if (m_UpdateValue != null)
        {
			m_UpdateValue();
		}
	}
}
