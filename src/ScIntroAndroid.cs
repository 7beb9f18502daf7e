/*
 * Test screen drawn with IMGUI, where the child name typed in the field also yields a registration
 * address shown live below it. Pressing OK opens the current slot with that name and registers the
 * address with the backend. Success stores the user id and loads ScIntroPuzzle; failure shows the
 * backend error and a status line that names the child.
 */
using System;
using UnityEngine;
using VALROVIA.Server.BackendAPI;

public class ScIntroAndroid : MonoBehaviour
{
	public ErrorMessageBox m_ErrorMessage;

	string m_ChildName 		= "toto";
	string m_MailAddresse 	= "1";
	string m_strError 		= string.Empty;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Drops only spaces and tabs, so "Tom Lee" becomes "TomLee"; all other characters, punctuation
	/// included, are kept.
	/// </summary>
	string SimplifyName(string _Name)
	{
		string val = String.Empty;
		
		for(int i = 0; i < _Name.Length; i++)
		{
			char c = _Name[i];
			
			if(c != ' ' && c != '\t')
			{
				val += c;
			}
		}
		
		return val;
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10, 40, 300, 40), "CHILD NAME");
		m_ChildName = GUI.TextField(new Rect(10, 100, 300, 40), m_ChildName);
		// This is recomputed on every OnGUI call, so the label always matches the current field
		// text.
		m_MailAddresse = "QA+" + SimplifyName(m_ChildName) + "@STUDIO.EXAMPLE";
		
		GUI.Label(new Rect(10, 200, 300, 40), "ADDRESSE: " + m_MailAddresse);
		
		if (GUI.Button(new Rect(10, 350, 120, 80), "OK"))
		{
			DoOK();
		}
		
		GUI.Label(new Rect(10, 500, 300, 40), m_strError);
	}
	
	void DoOK()
	{
		SlotMgr slMgr = GameMgr.m_Instance.m_SlotMgr;
		slMgr.CurrentSlot_SetOpen( true );
		slMgr.CurrentSlot_SetPlayerName( m_ChildName );
		
		m_ErrorMessage.Hide();
		
		SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic_open");
		
		// This text stays on screen until a failure replaces it; a success changes the scene
		// instead.
		m_strError = "SENDING";
		
		try
		{
			GameMgr.m_Instance.m_AccountBkdMgr.RegisterAccount(  m_MailAddresse, 
			                                                  true, 
			                                                  false)
				.Then((UserInfo) => {
					OnSuccessfulRegister(UserInfo);
				})
				.Fail(err => {
					OnFailedRegister(err);
				})
				.Finally(()=>{
					AfterRegisterComplete();
				});
		}
		catch(Exception e)
		{
			OnFailedRegister(e);
			AfterRegisterComplete();
		}
	}
	
	void OnFailedRegister(object error) {
		m_strError = "ERROR, please Check name: " + m_ChildName;
		m_ErrorMessage.DisplayMessage( BackendUtils.AsErrorMessage( error ) );
	}
	
	void OnSuccessfulRegister(UserInfo _UserInfo) {
		m_ErrorMessage.Hide();
		
		GameMgr.m_Instance.m_AppInfoMgr.SetCurrentUserID( _UserInfo.uid );
		
		ScLoading.LoadLevel("ScIntroPuzzle");
	}
	
	void AfterRegisterComplete() {
	}
}
