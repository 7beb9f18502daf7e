/*
 * Profile confirm button that stays greyed while the name field is missing or empty. A valid press
 * saves the parent Pn_ModifProfil if there is one, plays the Clic animation, advances
 * MenuMarketMgr and reports the current slot's birth year and month to analytics. A greyed press
 * plays the negative sound and shows the enter-player error.
 */
using UnityEngine;
using UnityEngine.UI;

public class BTIM_OKProfile : Touchable
{
	#region EXPOSED_TO_EDITOR
	[SerializeField] InputField m_InputName = null;
	[SerializeField] GameObject m_Render = null;
	[SerializeField] ErrorMessageBox m_Error = null;
	
	[SerializeField] string m_SceneToLaunch = "ScIntroPuzzle";
	#endregion

	/// <summary>
	/// This starts false, so until the first ManualUpdate runs RefreshState the button acts as
	/// enabled.
	/// </summary>
	bool m_IsGrised = false;

	public override void OnTouchUp ()
	{
		base.OnTouchUp ();

		if( m_IsGrised == false )
		{
			SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic_open");
		   	if(GetComponentInParent<Pn_ModifProfil>())
		       GetComponentInParent<Pn_ModifProfil>().SaveData();

			Animator anim = GetComponent<Animator>();
			anim.SetBool("Clic",true);
			
			MenuMarketMgr.Instance.Next(gameObject);

			// Year and month are joined with an underscore, so values 2015 and 3 give the event
			// PlayerBirth:2015_3.
			string birth = string.Empty;
			birth += GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerBirthYear ().ToString();
			birth += "_";
			birth += GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerBirthMonth ().ToString();
			GameMgr.m_Instance.m_AnalyticsMgr.SendEvent ("PlayerBirth:" + birth);
		}
		else
		{
			SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic_negative");
		    m_Error.DisplayMessage(TextMgr.Get("ErrorMessage.EnterPlayer"));
		}
	}

	public override void ManualUpdate ()
	{
		base.ManualUpdate();
		RefreshState();
	}

	void SetAlpha( GameObject _go, float _alp )
	{
		Color col = _go.GetComponent<Renderer>().material.color;
		col.a = _alp;
		_go.GetComponent<Renderer>().material.color = col;
	}

	void RefreshState()
	{
		float alp = 1;
		
		if( m_InputName == null || m_InputName.text.Length == 0 )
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
