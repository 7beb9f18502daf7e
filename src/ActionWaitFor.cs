/*
 * Waits until Time.time passes the absolute time m_WaitFor rather than a duration, which is why
 * StartAction records nothing. ToTheEnd sets the target to zero so the next update ends the wait.
 */
using UnityEngine;

public class ActionWaitFor : ActionBase
{
	public float m_WaitFor;
	
	public ActionWaitFor()
	{
	}
	
	public ActionWaitFor(float _WaitForTime)
	{
		m_WaitFor = _WaitForTime;
	}

    public override void StartAction()
    {
	}

	public override bool Update_LL()
    {
		if(Time.time > m_WaitFor)
			return false;

		return true;
	}

	public override void ToTheEnd()
    {
		m_WaitFor = 0;
	}
}
