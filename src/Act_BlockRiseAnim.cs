/*
 * Moves one block in a straight line from m_From to m_To over a set time. StartAction turns off
 * the block's physics and records the start time. Update_LL then places the block on each call and
 * reports whether the move is still running.
 */
using UnityEngine;

public class Act_BlockRiseAnim : ActionBase
{
	BT_Generic_Item     m_Block = null;
	public Vector3      m_From;
	public Vector3      m_To;
	float               m_Duration;
	float               StartTime = 0.0f;
	
	
	//------------------------------------------------------------------
	public Act_BlockRiseAnim(BT_Generic_Item _block, Vector3 _From, Vector3 _To, float duration)
	{
		// The duration is floored at 0.001 s so that the division in Update_LL never divides by
		// zero or by a negative value.
		if (duration < 0.001f)
		{
			duration = 0.001f;
		}
		m_Duration = duration;
		m_Block    = _block;
		m_From     = _From;
		m_To       = _To;
	}
	//------------------------------------------------------------------
	
	//------------------------------------------------------------------
	public override void StartAction()
	{
		base.StartAction();
		m_Block.SetPhysic(false);
		StartTime = Time.time;
	}
	//------------------------------------------------------------------
	
	//------------------------------------------------------------------
	public override bool Update_LL()
	{
		// Normalized progress: with a duration of 2 and 1 s elapsed, t is 0.5 and the block sits
		// halfway. Vector3.Lerp clamps any t above 1 to m_To.
		float t = (Time.time - StartTime);
		t /= m_Duration;
		Vector3 newPos      = Vector3.Lerp(m_From, m_To, t);
		if (m_Block != null)
		{
			m_Block.transform.position     = newPos;
		}
		if (t < 1.0f)
		{
			return(true);
		}
		return(false);
	}
	//------------------------------------------------------------------
}
