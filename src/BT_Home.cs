/*
 * Makes a home button that loads m_SceneToLaunch once it has NbCLicToOpen taps, each within a
 * second of the one before. It loads either directly or through ScLoading. Escape follows the same
 * path unless a sub-window or the age-gate popup is open.
 */
using UnityEngine;

public class BT_Home : Touchable
{
	[SerializeField]
	private GameObject m_SubWindow1;
	[SerializeField]
	private GameObject m_SubWindow2;
	[SerializeField]
	private GameObject m_SubWindow3;

	int m_NbClic = 0;
	float m_LastTimeClic = 0;

	public string m_SceneToLaunch = "ScIntro";
	public bool UseSceneLoadingAnim = true;
	public int NbCLicToOpen = 1;

	public override void OnTouchDown()
	{
		m_NbClic++;
		m_LastTimeClic = Time.time;

		base.OnTouchDown();
		
		if (m_NbClic >= NbCLicToOpen)
		{
			if (!UseSceneLoadingAnim)
			{
				Application.LoadLevel(m_SceneToLaunch);
			}
			else
			{
				ScLoading.LoadLevel(m_SceneToLaunch);
			}
		}
	}
	
	bool IsOnePannelActive()
	{
		if (m_SubWindow1 && m_SubWindow1.activeInHierarchy)
			return true;

		if (m_SubWindow2 && m_SubWindow2.activeInHierarchy)
			return true;

		if (m_SubWindow3 && m_SubWindow3.activeInHierarchy)
			return true;

		if (AgeGatePopUp.Instance && AgeGatePopUp.Instance.IsOpened)
			return true;

		return false;
	}

	public override void ManualUpdate()
	{
		// The count resets once more than 1 s has passed since the last tap. With NbCLicToOpen at
		// 3, the three taps must come less than a second apart.
		if (Time.time > m_LastTimeClic + 1.0f)
		{
			m_NbClic = 0;
		}

		if (Input.GetKeyDown(KeyCode.Escape) && !IsOnePannelActive())
		{
			// When the target is ScIntro, Escape loads ScIntroMarket instead of acting as a tap.
			if (m_SceneToLaunch != "ScIntro")
				OnTouchDown();
			
			if (m_SceneToLaunch == "ScIntro")
			{
				ScLoading.LoadLevel("ScIntroMarket");
			}
			
		}
	}
}
