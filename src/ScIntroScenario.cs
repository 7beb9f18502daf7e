/*
 * Shows the last player's name. StartGame sets the first-opening flag and the parent mail, then
 * loads ScIntroMarket.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScIntroScenario : MonoBehaviour
{
	#region EXPOSED_TO_EDITOR
	[SerializeField]
	private Text m_TextInfo;
	#endregion


	// Use this for initialization
	void Start ()
	{
		m_TextInfo.text = "CurrentPlayer : " + GameMgr.m_Instance.m_AppInfoMgr.m_LastPlayerName;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void StartGame(bool _FirstOpening)
	{
		GameMgr.m_Instance.m_AppInfoMgr.m_FirstOpeningOnThisDevice 	= _FirstOpening;
		
		// When it is not the first opening, any stored parent mail is kept, and a fixed address is
		// filled in if none exists; a first opening clears it.
		if( _FirstOpening == false )
		{
			if( GameMgr.m_Instance.m_AppInfoMgr.m_MailOfParent == string.Empty )
			{
				GameMgr.m_Instance.m_AppInfoMgr.m_MailOfParent 				= "parent@studio.example";
			}
		}
		else
		{
			GameMgr.m_Instance.m_AppInfoMgr.m_MailOfParent 				= string.Empty;
		}
		
		ScLoading.LoadLevel("ScIntroMarket");
	}
}
