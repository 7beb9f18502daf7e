/*
 * After NbCLicToOpen taps, each within a second of the one before, marks the tutorial done for the
 * current slot and loads ScIntroPuzzle.
 */
using UnityEngine;

public class BT_TutoDone : Touchable
{
	int m_NbClic = 0;
	float m_LastTimeClic = 0;
	public int NbCLicToOpen = 3;

	public override void OnTouchDown()
	{
		m_NbClic++;
		m_LastTimeClic = Time.time;

		if (m_NbClic >= NbCLicToOpen)
		{
			// The base touch handling runs only on the tap that completes the count.
			base.OnTouchDown();

			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetTutoDone(true);
			ScLoading.LoadLevel("ScIntroPuzzle");
		}
	}

	public override void ManualUpdate()
	{
		if (Time.time > m_LastTimeClic + 1.0f)
		{
			m_NbClic = 0;
		}
	}
}
