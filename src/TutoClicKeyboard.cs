/*
 * Shows a tutorial hand that moves to the child named "1" of RN_Keyboard and clicks it, for
 * keyboard input styles only and while m_NbClic is below 2. Update ticks a private ActionMgr and
 * queues one hint sequence at a time once enough time has passed without a keyboard click. The
 * last action of each sequence switches the wait to the shorter repeat delay.
 */
using UnityEngine;

public class TutoClicKeyboard : MonoBehaviour 
{	
	public GameObject m_Hand;
	public GameObject m_TargetHead;
	public GameObject m_TargetNumbers;

	public TouchableRetention m_TR;
	public GameObject m_BtBack;
    ActionMgr m_ActMgr = new ActionMgr();

	public float m_TimeToWait = 10.0f;
	public float m_TimeRepeat = 2.0f;
	float m_Timer;
	float m_TimeStamp;

	public static int m_NbClic = 0;

	// Use this for initialization
	void Start () 
	{
        m_ActMgr.Start();
		m_TimeStamp = Time.time;
		m_Timer = m_TimeToWait;
	}

	// Update is called once per frame
	void Update () 
	{
		// With touch input there is no keyboard to point at, so the action manager is not even
		// updated.
		if(NewPerso.Instance.m_InputStyle == NewPerso.InputStyle.MultiTouch)
			return;

		GameObject t_Targeted = null;

		if(NewPerso.Instance.m_InputStyle == NewPerso.InputStyle.HeadKeyboard)
			t_Targeted = m_TargetHead;
		if(NewPerso.Instance.m_InputStyle == NewPerso.InputStyle.NumberKeyboard)
			t_Targeted = m_TargetNumbers;

        m_ActMgr.Update();
		if(m_NbClic < 2)
		{
			float t_TimeFromLastClick = Time.time - RN_Keyboard.m_LastClickTime;
			// A hint needs m_Tirette present and in its Up state, no hint running, m_Timer seconds
			// since m_TimeStamp, no win animation playing and 8 seconds since the last keyboard
			// click.
			if(BT_ListPuzzle.Inst.m_Tirette != null &&
				BT_ListPuzzle.Inst.m_Tirette.m_State == BT_Tirette.State.Up &&
				m_ActMgr.GetNbAction() == 0 &&
				Time.time-m_TimeStamp > m_Timer &&
				!RunnerWinAnim.Instance.isPlaying &&
			   t_TimeFromLastClick > 8.0f)
			{
				// Stamping the click time restarts the 8-second gate from now.
				RN_Keyboard.m_LastClickTime = Time.time;
            	m_ActMgr.Add(ComputeAction());
			}
		}
	}

    ActionBase ComputeAction()
    {

		Vector3 t_Start = new Vector3(0.3f, 0.6f, 1);

		Vector3 t_EndWS = RN_Keyboard.Instance.transform.FindChild("1").transform.position;
		Vector3 t_End = Camera.main.WorldToViewportPoint(t_EndWS);
		// z is forced to 1 to match the start point.
		t_End.z = 1;

		m_Hand.GetComponent<GUIAnchor>().m_ViewportPosition = t_Start;
		m_Hand.GetComponent<GUIAnchor>().RefreshPos();

        ActionSerie t_ActS = new ActionSerie();
        t_ActS.AddAction(new ActionTutoAD(m_Hand, true));
        t_ActS.AddAction(new ActionTutoMoveAnchor(m_Hand, t_Start, t_End, 1.0f));
        t_ActS.AddAction(new ActionTutoClicDownUp(m_Hand, true));
        t_ActS.AddAction(new ActionWait(0.9f));
        t_ActS.AddAction(new ActionTutoClicDownUp(m_Hand, false));
        t_ActS.AddAction(new ActionWait(0.7f));
        t_ActS.AddAction(new ActionTutoClicDownUp(m_Hand, true));
        t_ActS.AddAction(new ActionWait(1.2f));
        t_ActS.AddAction(new ActionTutoClicDownUp(m_Hand, false));
        t_ActS.AddAction(new ActionTutoAD(m_Hand, false));

        ActionDelegate t_ActD = new ActionDelegate();
        // Runs when this final action starts: later hints wait m_TimeRepeat (2 by default) instead
        // of m_TimeToWait (10).
        t_ActD.StartActionEvent += delegate {
            m_Timer = m_TimeRepeat;
            m_TimeStamp = Time.time;
        };
        t_ActS.AddAction(t_ActD);
        return t_ActS;
    }
}
