/*
 * Touch button that, only while the dragon's tutorial is active, plays a sound, clears the
 * dragon's numbers and re-issues the current tutorial step as its request.
 */
using UnityEngine;

public class BT_DragonResetStep : Touchable
{
	[SerializeField]
	private Dragon m_Dragon;
	
	public override void OnTouchDown()
	{
		if (m_Dragon.TutorIsActive())
		{
			SoundMgr.PlaySoundOnCam("Sound/guitar16");
			m_Dragon.RemoveAllNums();
			m_Dragon.SetCurrentRequest(m_Dragon.GetCurrentTutorStep());
		}
	}
}
