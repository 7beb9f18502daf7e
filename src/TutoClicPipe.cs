/*
 * Guides the player to a BT_Toolbox_Warp. While BT_ListPuzzle's tirette is up and the queue is
 * idle, a hand moves to 1.5 units below m_Pipe and clicks; the first hint comes after m_TimeToWait
 * seconds, later ones after m_TimeRepeat. Once m_TR retains a BT_Toolbox_Warp, the hand is hidden
 * and m_BtBack pops in with a bounce scale. The component then disables itself. m_TutoIsFinished
 * stops Update early and is also set at start when the slot already played the bigger zone.
 */
using UnityEngine;

public class TutoClicPipe : MonoBehaviour
{
    public GameObject m_Hand;
    public GameObject m_Pipe;

    public TouchableRetention m_TR;

    public GameObject m_BtBack;

    private float m_Timer;
    private float m_TimeStamp;
    private bool m_IsDone;

    /// <summary>
    /// Set at start or by the last step of the end series; keeps Update inert even if the component
    /// is re-enabled.
    /// </summary>
    private bool m_TutoIsFinished;

    private ActionMgr m_ActMgr = new ActionMgr();

    public float m_TimeToWait = 10.0f;
    public float m_TimeRepeat = 2.0f;

    void Start()
    {
        m_ActMgr.Start();
        m_Hand.transform.position = new Vector3(0, 10, 0);
        m_Hand.layer = LayerMask.NameToLayer("Front");
        m_TimeStamp = Time.time;
        m_Timer = m_TimeToWait;
        if (GameMgr.m_Instance.m_SlotMgr.CurrentSlot_HasPlayBiggerZone())
        {
            enabled = false;
            m_TutoIsFinished = true;
        }
    }

    void Update()
    {
        if (m_TutoIsFinished)
            return;

       
        m_ActMgr.Update();

        // m_IsDone latches, so the end series is built only once.
        if (!m_IsDone)
        {
            m_IsDone = (m_TR.GetTouchableAs<BT_Toolbox_Warp>() != null);
            if (m_IsDone)
            {
                m_ActMgr.Clear();
                m_ActMgr.Add(ComputeEndAction());
            }
            else if (BT_ListPuzzle.Inst && BT_ListPuzzle.Inst.m_Tirette && BT_ListPuzzle.Inst.m_Tirette.m_State == BT_Tirette.State.Up && m_ActMgr.GetNbAction() == 0 && Time.time - m_TimeStamp > m_Timer)
            {
                // The timer counts from Start, not from when the tirette rises. With the 10 s
                // default, a tirette raised after 10 s gets a hint on the next idle frame.
                m_ActMgr.Add(ComputeAction());
            }
        }
    }

    private ActionBase ComputeEndAction()
    {
        ActionSerie AS = new ActionSerie();

        //desactive le cam ortho sync
        ActionDelegate AD = new ActionDelegate();
        AD.StartActionEvent += () =>
        {
            // m_BtBack's CamOrthoSync stays off during the pop-in and is turned back on only after
            // the scale reaches one.
            m_BtBack.GetComponent<CamOrthoSync>().enabled = false;
            m_BtBack.transform.localScale = Vector3.zero;
        };
        ActionInterpolateVec ActIntV = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, Vector3.zero, Vector3.one, 0.5f);
        ActIntV.m_UpdateValue += () =>
        {
            Vector3 tempV = ActIntV.GetValue();
            // Only x and y bounce from 0 to 1 over 0.5 s; z is held at 1.
            tempV.z = 1;
            m_BtBack.transform.localScale = tempV;
        };

        ActionDelegate AD2 = new ActionDelegate();
        AD2.StartActionEvent += () =>
        {
            m_BtBack.GetComponent<CamOrthoSync>().enabled = true;
            // Ends the tutorial for good once the button has popped in.
            this.enabled = false;
            m_TutoIsFinished = true;
        };


        AS.AddAction(new ActionTutoAD(m_Hand, false));
        AS.AddAction(AD);
        AS.AddAction(ActIntV);
        AS.AddAction(AD2);
        return AS;
    }

    private ActionBase ComputeAction()
    {
        Vector3 start = m_Pipe.transform.position;
        start.z = 0;
        // Aims 1.5 units below the pipe on the z = 0 plane.
        start.y -= 1.5f;

        ActionSerie AS = new ActionSerie();
        AS.AddAction(new ActionTutoAD(m_Hand, true));
        AS.AddAction(new ActionWait(0.3f));
        AS.AddAction(new ActionTutoMove(m_Hand, start, 1.0f));
        AS.AddAction(new ActionTutoClic(m_Hand));
        AS.AddAction(new ActionWait(0.3f));
        AS.AddAction(new ActionTutoAD(m_Hand, false));

        ActionDelegate AD = new ActionDelegate();
        // Runs last, so each repeat waits m_TimeRepeat from the end of the previous hint.
        AD.StartActionEvent += () =>
        {
            m_Timer = m_TimeRepeat;
            m_TimeStamp = Time.time;
        };
        AS.AddAction(AD);

        return AS;
    }

}
