/*
 * Shows a hand tracing m_KLAD's letter after the player has been idle in the Finger state. In
 * Tutor the idle clock is held. In Finger, m_Timer seconds without a touch start a trace built
 * from GetLPnt, and a touch during a trace hides the hand and restarts the clock. On Explosion the
 * hand is hidden once, then the component destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutoWrite : MonoBehaviour
{
    public GameObject m_Hand;

    public KoLetterAreaDraw m_KLAD;

    /// <summary>
    /// Time of the last touch, Tutor frame or finished hint; idle time counts from here.
    /// </summary>
    private float m_TimeStamp = 0;

    private ActionMgr m_ActMgr = new ActionMgr();

    private float m_Timer = 2.0f;

    /// <summary>
    /// Keeps the Explosion branch from running more than once.
    /// </summary>
    private bool m_Exploding = false;

	// Use this for initialization

	void Start () 
    {
        m_TimeStamp = Time.time;
        m_ActMgr.Start();
	}
	
	void Update () 
    {
        m_ActMgr.Update();
        if (m_KLAD.CurrentState == KoLetterAreaDraw.State.Tutor)
        {
            m_TimeStamp = Time.time;
        }
        else if (m_KLAD.CurrentState == KoLetterAreaDraw.State.Finger)
        {
            if (m_ActMgr.GetNbAction() > 0)
            {
                // A hint in progress is cut short once a touch is active, and the idle clock
                // restarts.
                if (GameMgr.m_Instance.m_TouchMgr.CurrentState != MultiTouchMgr2.TouchState.None)
                {
                    m_ActMgr.Clear();
                    ActionSerie AS = new ActionSerie();
                    AS.AddAction(new ActionTutoAD(m_Hand, false));
                    m_ActMgr.Add(AS);
                    m_TimeStamp = Time.time;
                }
            }
            else
            {
                // An ongoing touch keeps the idle clock fresh.
                if (GameMgr.m_Instance.m_TouchMgr.CurrentState != MultiTouchMgr2.TouchState.None)
                {
                    m_TimeStamp = Time.time;
                }

                // Example: last touch at 10 s gives a hint on the first idle frame after 12 s; the
                // empty-queue check keeps hints from overlapping.
                if (Time.time - m_TimeStamp > m_Timer)
                {
                    StartTuto();
                }
            }      
        }
        else if (m_KLAD.CurrentState == KoLetterAreaDraw.State.Explosion && !m_Exploding)
        {
            m_ActMgr.Clear();
            m_Exploding = true;
            ActionSerie AS = new ActionSerie();
            AS.AddAction(new ActionTutoAD(m_Hand, false));
            ActionDelegate AD = new ActionDelegate();
            AD.StartActionEvent += () =>
                {
                    // Destroys only this component; the hand and GameObject remain.
                    GameObject.Destroy(this);
                };
            AS.AddAction(AD);
            m_ActMgr.Add(AS);
        }
	}

    public void StartTuto()
    {
        // GetLPnt must return at least one point; the hand starts at the first.
        m_Hand.transform.position = m_KLAD.GetLPnt()[0];
        m_ActMgr.Add(ComputeAction_LL());
    }

    private ActionBase ComputeAction_LL()
    {
        ActionSerie AS = new ActionSerie();

        List<Vector3> points = m_KLAD.GetLPnt();

        AS.AddAction(new ActionTutoAD(m_Hand, true));
        AS.AddAction(new ActionTutoClicDownUp(m_Hand, true));
        AS.AddAction(new ActionWait(0.3f));
        // Points are used in pairs as move segments; a trailing unpaired point or a count under 2
        // adds no move.
        for (int i = 0; i < points.Count - 1; i += 2)
        {
            // Four points give moves 0 to 1 and 2 to 3, 3 s each.
            AS.AddAction(new ActionTutoMove(m_Hand, points[i], points[i + 1], 3.0f));
        }
        AS.AddAction(new ActionTutoClicDownUp(m_Hand, false));
        AS.AddAction(new ActionTutoAD(m_Hand, false));

        ActionDelegate AD = new ActionDelegate();
        AD.StartActionEvent += () =>
        {
            // Runs after the hand is hidden, so the next hint comes m_Timer seconds after this one
            // ends.
            m_TimeStamp = Time.time;
        };
        AS.AddAction(AD);

        return AS;
    }
}
