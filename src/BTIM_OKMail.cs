/*
 * Confirm button of the email step. Once the EULA box is ticked and both password fields match, it
 * stores the email and password on MenuMarketMgr and plays a short timed transition from the
 * enter-email view to the create-profile view. A private ActionMgr, ticked from Update, drives
 * that sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class BTIM_OKMail : Touchable
{
	[SerializeField]
	GameObject m_EnterEmail;
	[SerializeField]
	GameObject m_CreateProfil;

	public InputField m_IFieldEMail;
	public InputField m_IFieldPass;
	public InputField m_IFieldConfPass;

	public BT_Eula_CheckBox m_eula;

	ActionMgr m_ActionMgr = new ActionMgr();

	// Use this for initialization
	void Start ()
	{
		m_ActionMgr.Start();
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_ActionMgr.Update();
	}

	public override void OnTouchUp ()
	{
		base.OnTouchUp ();

		// If either check fails, the method returns without any feedback.
		if (!m_eula.m_State)
			return;

		if (m_IFieldPass.text != m_IFieldConfPass.text)
			return;

		MenuMarketMgr.Instance.m_InputedEmail = m_IFieldEMail.text;
		MenuMarketMgr.Instance.m_InputedPassword = m_IFieldPass.text;

		Animator anim = GetComponent<Animator>();
		anim.SetBool("Clic", true);
	
		ActionSerie action = new ActionSerie();

		action.AddAction(new ActionWait(0.33f));

		ActionDelegate actionD = new ActionDelegate();
		actionD.StartActionEvent += delegate() {
			Animator animEmail = m_EnterEmail.GetComponent<Animator>();
			animEmail.SetBool("Cacher", true);
		};

		action.AddAction(actionD);

		ActionDelegate actionD0 = new ActionDelegate();
		actionD0.StartActionEvent += delegate() {
			m_CreateProfil.SetActive(true);
		};
		
		action.AddAction(actionD0);

	
		action.StartAction();

		// Only this component's Update ticks the manager, so the sequence stops advancing while
		// this object or component is disabled.
		m_ActionMgr.Add(action);
	}
}
