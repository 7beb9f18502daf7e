/*
 * Runs the panel flow of the market intro scene. Start records whether an account should be
 * proposed (no current user id) and whether a first slot must be created (no open slot), then
 * InitPanels picks the starting view for pro and non-pro builds. Buttons call Next through the
 * static Instance, and Next branches on the active panel to slot creation, the account panel or
 * the ScIntroPuzzle scene. Escape closes the open panel, ends the special opening or quits.
 */
using UnityEngine;
using VALROVIA;

public class MenuMarketMgr : MonoBehaviour
{
	public static MenuMarketMgr Instance;

	// Special Opening - reopens the market on the account creation panel
	public static bool m_SpecialOpening_CreateAccount = false;

	public GameObject m_PanelProposeAccount;

	public GameObject m_PanelLogin;
	public GameObject m_PanelCreate;
	public GameObject m_PanelCreateConfirm;
	public GameObject m_PanelSlotInit;

	public GameObject m_PanelLoginPro;
	public GameObject m_PlayButton;
    [SerializeField]
    AgeGatePopUp m_AgeGate;

	public GameObject m_ProAssets;

	public GameObject m_Internet;

	AnalyticsMgr m_AnalyticsMgr;

	public static bool m_NeedAgeGate = true;
	bool m_ProposeAccount = true;

	public bool m_NeedToCreateSlot = true;

	public string m_InputedEmail = string.Empty;
	public string m_InputedPassword = string.Empty;

	// Use this for initialization
	void Start ()
	{		
		m_AnalyticsMgr = GameMgr.m_Instance.m_AnalyticsMgr;

		// Instance is only assigned here, so a button calling it before this Start runs finds null
		// or an instance from an earlier scene.
		Instance = this;

		m_ProposeAccount = ( GameMgr.m_Instance.m_AppInfoMgr.CurrentUserID == string.Empty );
		
		m_NeedToCreateSlot = !GameMgr.m_Instance.m_SlotMgr.OneSlotOpen();

		InitPanels ();
	}

	void InitPanels()
	{
		if(PrefMgr.IsPro())
		{
			m_ProAssets.SetActive(true);
			if (!m_ProposeAccount)
			{
				m_PlayButton.SetActive(true);
			}
			else
			{
				m_PlayButton.SetActive(false);
				m_PanelLoginPro.SetActive(true);
			}
			// After this, pro builds never propose the account: Next and AfterSlotInit go straight
			// to AfterLoginRegister.
			m_ProposeAccount = false;
		}

		if(!PrefMgr.IsPro() && m_SpecialOpening_CreateAccount)
		{
			m_PlayButton.SetActive(false);
			m_PanelCreate.SetActive(true);
		}
	}
	
	void OnDestroy()
	{
		// Resetting the static flag here limits the special opening to a single visit of the
		// scene.
		m_SpecialOpening_CreateAccount = false;
	}

	void End()
	{
		ScLoading.LoadLevel("ScIntroPuzzle");
	}

	void Clear()
	{
		m_PanelLoginPro.SetActive(false);
		m_PanelCreate.SetActive(false);
		m_PanelCreateConfirm.SetActive(false);
		m_PanelLogin.SetActive(false);
		m_PanelSlotInit.SetActive(false);
		m_PanelProposeAccount.SetActive(false);

	}

	bool IsOnePannelActive()
	{
		if(m_PanelCreate.activeInHierarchy== true)
			return true;
		if(m_PanelCreateConfirm.activeInHierarchy== true)
			return true;
		if(m_PanelLogin.activeInHierarchy== true)
			return true;
		if(m_PanelSlotInit.activeInHierarchy== true)
			return true;
		if(m_PanelProposeAccount.activeInHierarchy== true)
			return true;
        if(AgeGatePopUp.Instance && AgeGatePopUp.Instance.IsOpened)
            return true;

		return false;
	}

	void CheckLogin(string _name, string _pswd)
	{
	}

	void OpenSlotCreateFirstPlayer()
	{
		m_PanelSlotInit.SetActive(true);
		m_AnalyticsMgr.EnterMenuPage("CreateFirstPlayer", true);
	}

	public void OpenProposeAccount()
	{
		Clear ();
		m_PanelCreate.SetActive(true);
		m_AnalyticsMgr.EnterMenuPage("CreateAnAccount", true);
	}

	public void OpenLogin()
	{
		Clear ();
		m_PanelLogin.SetActive(true);
		m_AnalyticsMgr.EnterMenuPage("Login", true);
	}

	void OpenIntro()
	{
		OpenProposeAccount();
	}

	public void SkipAccount()
	{
		m_ProposeAccount = false;

		Next(gameObject);
		m_AnalyticsMgr.SendEvent ("SkipAccount");
	}

	public void Next(GameObject _from)
	{
		if( m_PanelLogin.activeInHierarchy == true )
		{
			// This branch expects _from to sit under a Pn_AccountLogin.
			m_InputedEmail = _from.GetComponentInParent<Pn_AccountLogin>().m_TextName.text;
			m_InputedPassword = _from.GetComponentInParent<Pn_AccountLogin>().m_TextPass.text;
			
			Clear();
			CheckLogin (m_InputedEmail, m_InputedPassword);
			AfterLoginRegister();
		}
		else
		if( m_PanelCreate.activeInHierarchy == true )
		{
			Clear();
			AfterLoginRegister();
		}
		else
		if( m_PanelSlotInit.activeInHierarchy == true )
		{
			Clear();
			AfterSlotInit();
		}
		else
		{
			// For a new non-pro user with no slot, this branch opens the age gate, whose callback
			// opens slot creation. Next from that panel reaches AfterSlotInit, which opens the
			// account panel, and Next from there calls End and loads ScIntroPuzzle.
			Clear();
			if( m_NeedToCreateSlot == true )
			{
				if (PrefMgr.IsPro())
				{
					OpenSlotCreateFirstPlayer();
				}
				else
				{
					m_AgeGate.Open(() => { OpenSlotCreateFirstPlayer(); }, string.Empty);
				}
			}
			else
			if( m_ProposeAccount == true )
			{
				// Both remaining branches lead to End, so once a slot is open this path loads
				// ScIntroPuzzle.
				End();
			}
			else
			{
				AfterLoginRegister();
			}
		}
	}
	
	void AfterSlotInit()
	{
		m_NeedToCreateSlot = !GameMgr.m_Instance.m_SlotMgr.OneSlotOpen();

		if( m_ProposeAccount == true )
		{
			 OpenIntro();
		}
		else
		{
			AfterLoginRegister();
		}
	}

	void AfterLoginRegister()
	{
		End();
	}

	public void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			if( IsOnePannelActive() == false )
			{
				Quit();
			}	
			else
			{
				// During a special opening, Escape leaves the scene instead of going back to the
				// starting panels.
				if( m_SpecialOpening_CreateAccount )
				{
					End();
				}
				else
				{
					Clear();
					InitPanels ();
				}
			}
		}
	}

	static void Quit()
	{
		Application.Quit();
	}
}
