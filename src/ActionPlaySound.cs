/*
 * Plays a named sound on the camera after an optional delay. The action reports finished once the
 * clip's length has elapsed or the source is gone, and it then destroys the source's game object.
 * The delay is measured with fixedTime, while playback is measured with time.
 */
using UnityEngine;

public class ActionPlaySound : ActionBase
{
	float m_StartTime;
	float m_StartTimeStamp = 0;
	public readonly float m_WaitLength;
	public readonly string m_SoundName;
	public readonly float m_Volume;

	public bool m_DoAction;
	
	public AudioSource m_SoundSource = null;
	bool m_Started = false;

	public ActionPlaySound(string _SoundName,float _Volume=1,float _WaitLength=0)
    {
		m_SoundName = _SoundName;
		m_WaitLength = _WaitLength;
		m_Volume = _Volume;
	}
	
	public static ActionPlaySound CreatePlaySoundDefault(string _SoundName)
	{
		return new ActionPlaySound(_SoundName,1,0);
	}

    public override void StartAction()
    {
		m_StartTime = Time.fixedTime;
		m_DoAction = true;
		m_Started = false;
    }
	
	public bool IsFinished()
	{
		// Before the sound has started, the action is never finished; after the start, a missing
		// source counts as finished.
		if(m_SoundSource == null && !m_Started)
				return false;
		
		if(m_SoundSource == null && m_Started)
				return true;
				
		if(Time.time - m_StartTimeStamp >= m_SoundSource.clip.length)
				return true;
				
		return false;
	}

	public override bool Update_LL()
    {
		// The sound is requested only once, after the delay has passed; m_Started prevents a
		// second play while the source exists.
		if(m_Started == false && m_SoundSource == null && Time.fixedTime > m_StartTime+m_WaitLength)
        {
			m_SoundSource = SoundMgr.PlaySoundOnCam(m_SoundName,m_Volume,false);
			m_StartTimeStamp = Time.time;
			m_Started = true;
		}
        else if(m_Started && (m_SoundSource == null 
			     || Time.time - m_StartTimeStamp >= m_SoundSource.clip.length)) 
		
		{
			m_DoAction = false;
		}
		
		//Release
		if(m_DoAction == false)
			EndAction();
		
		return m_DoAction;
	}
	
	/// <summary>
	/// Destroying the whole game object removes the source with it; a null source is skipped.
	/// </summary>
	public void Stop()
	{
		if(m_SoundSource != null)
			GameObject.Destroy(m_SoundSource.gameObject);
	}

    public override void EndAction()
    {
		Stop();
	}
}
