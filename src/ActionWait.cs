/*
 * Waits m_WaitLength seconds of fixedTime, counted from StartAction; ToTheEnd sets the length to
 * zero so the next update ends the wait.
 */
using UnityEngine;

public class ActionWait : ActionBase
{
	public float m_StartTime;
	public float m_WaitLength;

	public ActionWait()
	{
	}
	
	public ActionWait(float _Length)
	{
		m_WaitLength = _Length;
	}

    public override void StartAction()
    {
		m_StartTime = Time.fixedTime;
	}

	public override bool Update_LL()
    {
		// The comparison is strict, so a zero-length wait lasts until fixedTime moves past the
		// start.
		if(Time.fixedTime > m_StartTime+m_WaitLength)
			return false;

		return true;
	}
	
	public override void ToTheEnd()
    {
		m_WaitLength = 0;
	}
}
