/*
 * Plays a sound when the scene starts and reports entry to the ScIntroMarket page to analytics.
 */
using UnityEngine;

public class InitPanel : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		SoundMgr.PlaySoundOnCam("Sound/NumsGenerique", 0.4f);
		GameMgr.m_Instance.m_AnalyticsMgr.EnterMenuPage("ScIntroMarket", true);
	}
}
