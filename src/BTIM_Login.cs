/*
 * Login button that greys itself while the email or password field is empty, and otherwise sends
 * both to the account backend with a spinner shown during the request. RefreshState, run from
 * ManualUpdate, sets m_IsGrised and the alpha, and OnTouchDown reads that flag. The request's
 * outcome goes to OnSuccessfulLogin or OnFailedLogin, and AfterRegisterComplete turns the spinner
 * off either way.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BTIM_Login : Touchable
{
	public InputField m_Email;
	public InputField m_PassWord;

	public ErrorMessageBox m_ErrorMessage;

	[SerializeField]
	private GameObject m_Render;

	bool m_IsGrised = false;

	public Spinner m_Spin;

	public override void OnTouchDown()
	{
		m_ErrorMessage.Hide();

		base.OnTouchDown ();

		if( m_IsGrised == false )
		{
			SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic_open");

			m_Spin.Active(true);
			// The catch covers exceptions thrown by Login before a promise is returned, so the
			// error is still shown and the spinner still turned off.
			try
			{
				GameMgr.m_Instance.m_AccountBkdMgr.Login(m_Email.text, m_PassWord.text)
					.Then((UserInfo) => {
						OnSuccessfulLogin(UserInfo);
					})
					.Fail(err => {
						OnFailedLogin(err);
					})
					.Finally(()=>{
						AfterRegisterComplete();
					});
			}
			catch(Exception e)
			{
				OnFailedLogin(e);
				AfterRegisterComplete();
			}


		}
		else
		{
			SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic_negative");
			// The key is passed untranslated because ErrorMessageBox.DisplayMessage looks it up
			// through TextMgr.
			m_ErrorMessage.DisplayMessage("ErrorMessage.EmailOrPasswordEmpty");
		}
	}

	void OnFailedLogin(object error) {
		m_ErrorMessage.DisplayMessage( BackendUtils.AsErrorMessage( error ) );
	}

	void OnSuccessfulLogin(VALROVIA.Server.BackendAPI.UserInfo _UserInfo) {
		m_ErrorMessage.Hide();

		GameMgr.m_Instance.m_AppInfoMgr.SetCurrentUserID( _UserInfo.uid );
		// With the login panel active, Next reads the inputs from the parent Pn_AccountLogin and
		// ends by loading ScIntroPuzzle.
		MenuMarketMgr.Instance.Next (gameObject);
	}

	void AfterRegisterComplete() {
		m_Spin.Active(false);
	}

	public void SetActiveFields( bool _value )
	{
		m_Email.enabled = _value;
		m_PassWord.enabled = _value;
	}

	void SetAlpha( GameObject _go, float _alp )
	{
		// Color is a struct, so the changed copy must be assigned back to the material for the new
		// alpha to take effect.
		Color col = _go.GetComponent<Renderer>().material.color;
		col.a = _alp;
		_go.GetComponent<Renderer>().material.color = col;
	}

	public override void ManualUpdate ()
	{
		base.ManualUpdate();
		RefreshState();
	}

	void RefreshState()
	{
		float alp = 1;

		// Either field empty gives alpha 0.5 on this object and m_Render and blocks OnTouchDown;
		// with both filled the alpha goes back to 1.
		if( m_Email.text.Length == 0 || m_PassWord.text.Length == 0 )
		{
			alp = 0.5f;
			m_IsGrised = true;
		}
		else
		{
			m_IsGrised = false;
		}

		SetAlpha (gameObject, alp);
		SetAlpha (m_Render, alp);
	}
}
