/*
 * Account registration button that RefreshState, run from ManualUpdate, greys until an email is
 * entered and the terms box is ticked. A valid press locks the email and checkbox controls, shows
 * the spinner and sends the registration. On success a thank-you message appears, and once a
 * delayed promise resolves the returned user id is stored and MenuMarketMgr advances.
 * AfterRegisterComplete then hides the message and unlocks the controls, whatever the outcome.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VALROVIA;
using VALROVIA.Server.BackendAPI;
using uPromise;

public class BTIM_RegisterAccount : Touchable
{
	public InputField m_Email;
	public BT_Eula_CheckBox m_NewsLetter;
	public BT_Eula_CheckBox m_Terms;
	
	public ErrorMessageBox m_ErrorMessage;

	public bool m_IsGrised = false;

	public GameObject m_MessageThankYou;

	[SerializeField]
	private GameObject m_Render;
	[SerializeField]
	private Spinner m_spin;

	/// <summary>
	/// These seconds are passed with the promise built in OnSuccessfulRegister, so SetUserId
	/// follows only after that delay.
	/// </summary>
	private float m_DelayThankYouMessage = 3;

	void Start() {
		m_MessageThankYou.SetActive(false);
	}
	
	public override void OnTouchUp()
	{
		base.OnTouchUp();
		m_ErrorMessage.Hide();

		if( m_IsGrised == false )
		{
			SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic_open");
			m_NewsLetter.enabled = false;
			m_Email.enabled = false;
			m_Terms.enabled = false;

			m_spin.Active(true);
			
			base.OnTouchUp ();
			// The catch handles exceptions thrown before a promise exists and runs the same
			// failure and cleanup steps.
			try
			{
				GameMgr.m_Instance.m_AccountBkdMgr.RegisterAccount( m_Email.text, 
				                                                    					true, // We send it is Adult to ensure that the email will be send 
				                                                    					m_NewsLetter.m_State
				                                                   )
				    .Then( UserInfo => OnSuccessfulRegister(UserInfo) )
				    .Fail(err => {
						OnFailedRegister(err);
					})
					.Then( UserInfo => {
						SetUserId(UserInfo);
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
		else
		{
			SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic_negative");
			// When both problems are present, only the email message is shown.
			if(m_Email.text.Length == 0)
				m_ErrorMessage.DisplayMessage("ErrorMessage.EnterEmail");
			else
			if(m_Terms.m_State == false)
				m_ErrorMessage.DisplayMessage("ErrorMessage.AcceptTerms");
		}
	}
	
	public void OnTermsChecked(BT_Eula_CheckBox _bt)
	{
		// Here the alpha follows the checkbox alone; the next RefreshState recomputes it from both
		// the box and the email field.
		float alp = _bt.m_State ? 1 : 0.5f;
		SetAlpha (this.gameObject, alp);
		SetAlpha (m_Render, alp);
	}

	void SetAlpha( GameObject _go, float _alp )
	{
		Color col = _go.GetComponent<Renderer>().material.color;
		col.a = _alp;
		_go.GetComponent<Renderer>().material.color = col;
	}

	void OnFailedRegister(object error) {
		m_ErrorMessage.DisplayMessage(BackendUtils.AsErrorMessage(error));
	}

	Promise<UserInfo> OnSuccessfulRegister(UserInfo _UserInfo) {
		m_ErrorMessage.Hide();
		
		m_MessageThankYou.SetActive(true);

		// The returned promise yields the same UserInfo, so the later Then in OnTouchUp receives
		// it for SetUserId.
		return PromiseFactory.StartNew<UserInfo>( () => { return _UserInfo; }, m_DelayThankYouMessage );
	}

	void SetUserId( UserInfo _UserInfo ) {
		String UserId = _UserInfo.uid;

		GameMgr.m_Instance.m_AppInfoMgr.SetCurrentUserID( UserId );
		MenuMarketMgr.Instance.Next(gameObject);

	}
	
	void AfterRegisterComplete() {
		m_MessageThankYou.SetActive(false);
		m_spin.Active(false);
		m_NewsLetter.enabled = true;
		m_Email.enabled = true;
		m_Terms.enabled = true;
	}

	void RefreshState()
	{
		float alp = 1;
		
		if( m_Terms.m_State == false || m_Email.text.Length == 0 )
		{
			alp = 0.5f;
			m_IsGrised = true;
		}
		else
		{
			m_IsGrised = false;
		}
		
		SetAlpha (this.gameObject, alp);
		SetAlpha (m_Render, alp);
	}

	public override void ManualUpdate ()
	{
		base.ManualUpdate();
		RefreshState();
	}
}
