/*
 * Remembers the last Touchable reported by the touch manager and keeps it for m_FollowTime seconds
 * after input stops, so callers can still read it briefly. Start reads the manager from
 * GameMgr.m_Instance, so GameMgr must have started first.
 */
using UnityEngine;

public class TouchableRetention : MonoBehaviour {

	public float m_FollowTime = 1;

	MultiTouchMgr2 m_TouchMgr;
	Touchable m_Touchable;

	float m_StarTime;
	bool m_FollowLastTch =false;

	// Use this for initialization
	void Start () 
	{
		m_TouchMgr = GameMgr.m_Instance.m_TouchMgr;
	}
	
	// Update is called once per frame
	void Update () 
	{
		ComputeRetention();	
	}

	void ComputeRetention()
	{
		Touchable current = m_TouchMgr.CurrentTouchable;

		if(current != null)
		{
			if(current != m_Touchable)
			{
				m_FollowLastTch = false;
				m_Touchable = current;
			}
		}
		else
		{
			// The first frame without input starts the timer; m_FollowLastTch stops it from
			// restarting.
			if(m_Touchable != null && m_FollowLastTch == false)
			{
				m_FollowLastTch = true;
				m_StarTime = Time.time;				
			}
		}

		// updqte of touchable
		if(m_FollowLastTch)
		{
			// For example, with m_FollowTime 1 and a release at t=5, the touchable is dropped on
			// the first frame after t=6. Only touching a different touchable resets the timer.
			if(Time.time - m_StarTime > m_FollowTime)
			{
				m_FollowLastTch = false;
				m_Touchable = null;
			}
		}
	}

	public Touchable GetTouchable()
	{
		return m_Touchable;
	}

	public T GetTouchableAs<T>() where T : Touchable
	{
        if (m_Touchable != null && m_Touchable is T)
        {
			return m_Touchable as T;
		}

		return null;
	}

}
