/*
 * A number-pair parents' gate. Open resets the digit buttons, stores the callback, shows the
 * popup, draws two distinct digits with Randomize, logs a level entry and queues a scale-in
 * animation. Buttons report taps through Test, which passes only when the previous tap was the
 * first digit and the current tap is the second. Success logs a win, runs the callback and hides
 * the popup. Each draw allows one two-tap attempt before new digits are picked.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgeGatePopUpNum : AgeGatePopUp
{
	[SerializeField] TextMesh m_Tilte;
	[SerializeField] TextMesh m_Content;

	[SerializeField] TextMesh m_X;
	[SerializeField] TextMesh m_Y;
	[SerializeField] GameObject m_Root;
	[SerializeField] GameObject m_Quad;
	[SerializeField] List<BT_AgeGateNum> m_LBT;
	List<string> m_LName = new List<string>{"One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine"};
	int m_TestX;
	int m_TestY;
    int m_NbTestsBeforeRandomize = 2;
    int m_NbTestsSinceRandomize = -1;
	int m_PrecValue = -1;

    [SerializeField] CamOrthoSync m_CamSync;
    bool m_InitCamSyncState;

    ActionMgr m_ActMgr = new ActionMgr();

    string m_GA_CallingButton = string.Empty;

	void Start()
	{
		Instance = this;

        m_ActMgr.Start();
        m_InitCamSyncState = m_CamSync.enabled;
    }

    /// <summary>
    /// Runs in order: shrink to zero, pause camera sync and play the intro sound, then bounce the
    /// scale from 0 to 1 over 0.75 s, then restore sync to the state captured in Start.
    /// </summary>
    ActionBase ComputeStartAction()
    {
        ActionSerie Act = new ActionSerie();

        ActionDelegate ActSetInvisible = new ActionDelegate();
        ActSetInvisible.StartActionEvent += () => { m_Root.transform.localScale = Vector3.zero;
                    m_CamSync.enabled = false;
                    SoundMgr.PlaySoundOnCam("Sound/INTRO_Profil_Appear");};

        ActionInterpolateVec3 ActIntV = new ActionInterpolateVec3(InterpolateFct.Equations.BounceEaseOut, Vector3.zero, Vector3.one, .75f);
        ActIntV.m_UpdateValue += () => { m_Root.transform.localScale = ActIntV.GetValue(); };

        ActionDelegate ActForzenCam = new ActionDelegate();
        ActForzenCam.StartActionEvent += () => { m_CamSync.enabled = m_InitCamSyncState; };

        Act.AddAction(ActSetInvisible);
        Act.AddAction(ActIntV);
        Act.AddAction(ActForzenCam);

        return Act;
    }

    public override void Open(PassThroughAction _Action, string GA_CallingButton)
	{
        for (int i = 0; i < m_LBT.Count; i++)
        {
            m_LBT[i].Init();
        }

        ClearAction();
		m_Action += _Action;

		m_IsOpened = true;
		m_Root.SetActive(true);
		m_Quad.SetActive(true);
		Randomize();

        m_GA_CallingButton = GA_CallingButton;
        GameMgr.m_Instance.m_AnalyticsMgr.EnterALevel("ParentsGate",UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, m_GA_CallingButton);
        m_ActMgr.Add(ComputeStartAction());
    }

	void Randomize()
	{
		m_PrecValue = -1;
		List<int> l = new List<int>{1,2,3,4,5,6,7,8,9};
		m_TestX = l[Random.Range(0, l.Count)];
		// The list holds 1 to 9 in order, so index m_TestX-1 is m_TestX itself. Removing it keeps
		// the digits distinct: X=4 removes 4 and leaves eight choices for Y.
		l.RemoveAt(m_TestX-1);
		m_TestY = l[Random.Range(0, l.Count)];

		m_X.text = TextMgr.Get("Number."+m_LName[m_TestX-1]);
		m_Y.text = TextMgr.Get("Number."+m_LName[m_TestY-1]);
        m_NbTestsSinceRandomize = 0;
    }

    void Update()
    {
        m_ActMgr.Update();
    }

    override public void Reset()
    {
        m_IsOpened = false;
        m_StartInputTime = 0;
        ClearAction();
        m_Root.SetActive(false);
        m_Quad.SetActive(false);
    }

    public void Test(int _value)
	{
        m_NbTestsSinceRandomize++;
        // With X=3 and Y=7, tapping 3 then 7 passes on the second tap. Tapping 5 then 3 fails at
        // count 2 and redraws the digits, which also clears the previous tap.
        if (m_PrecValue == m_TestX && _value == m_TestY)
		{
            GameMgr.m_Instance.m_AnalyticsMgr.WinCurrentLevel();
            InvokeAction();
            Reset();
		}
		else
        {
            m_PrecValue = _value;
            if (m_NbTestsBeforeRandomize <= m_NbTestsSinceRandomize)
                Randomize();
        }
    }
}
