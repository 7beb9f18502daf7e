/*
 * Intro scene setup: Awake limits orientation to the portrait modes and turns off puzzle editor
 * mode, and the first Update shows the current slot's player name.
 */
using UnityEngine;

public class ScIntro : MonoBehaviour {
	// Use this for initialization
	void Awake()
	{
		ScUtil.SetAllowedOrientations(new ScreenOrientation[] {ScreenOrientation.Portrait, ScreenOrientation.PortraitUpsideDown});
		ScPuzzle.m_EditorMode = false;
	}
	
	/// <summary>
	/// Cleared after the first frame, so the name text is written only once.
	/// </summary>
	bool first = true;

	[SerializeField]
	TextMesh m_PlayerNameText;

	void Update () {
		if (first == true)
		{
			m_PlayerNameText.text = "Player : " + GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerName();
		}
		first = false;
	}

}
