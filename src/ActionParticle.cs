/*
 * Turns a particle emitter on for a fixed time at a point converted from screen coordinates.
 * StartAction moves and enables the emitter, Update_LL ends the action after m_HowLong seconds,
 * and EndAction disables emission.
 */
using UnityEngine;

public class ActionParticle : ActionBase
{
	GameObject m_Emitter;
	float m_HowLong;
	float m_StartTime;
	Vector3 m_Center;
	
	public ActionParticle(GameObject _Emitter,float _HowLong,Vector2 _Center)
	{
		m_Emitter = _Emitter;
		m_HowLong = _HowLong;
		// The point 512,384 on a 1024x768 reference screen maps to 0,0, and the x offset is
		// widened by the real aspect ratio.
		m_Center.x = (_Center.x-512.0f)*11.4f/1024.0f*((float)Screen.width/(float)Screen.height);
		m_Center.y = -(_Center.y-384.0f)*11.4f/768.0f;
		m_Center.z = 0.0f; // On en a besoin
	}

    public override void StartAction()
    {
		m_StartTime = Time.time;
		m_Emitter.transform.localPosition = m_Center;
		m_Emitter.GetComponent<ParticleEmitter>().emit = true;
	}

	public override bool Update_LL()
    {
		if(Time.time > m_StartTime+m_HowLong)
        {
			EndAction();
			return false;
		}
		return true;
	}

	public override void EndAction()
    {
		m_Emitter.GetComponent<ParticleEmitter>().emit = false;
	}
}
