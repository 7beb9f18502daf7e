/*
 * On touch, hides the rod sprite by setting its alpha to 0 and plays the sound file that
 * RlDragNDrop.RandomFileName picks for the rod's value.
 */
using UnityEngine;

public class RodSquareLoading : Touchable
{
	public RodSprite m_RdSprt;
	
	public override void OnTouchDown()
	{
		base.OnTouchDown();
		m_RdSprt.Alpha = 0f;

        string AudioF = RlDragNDrop.RandomFileName(m_RdSprt.Value,true);
        SoundMgr.PlaySoundOnCam(AudioF, 0.4f, false);
	}
}
