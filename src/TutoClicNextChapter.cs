/*
 * Plays the tutorial hand sequence on demand: Go queues a hint that moves the hand up to
 * m_TargetHead and clicks once, and Update only ticks the private ActionMgr. Start publishes the
 * component through the static Instance.
 */
using UnityEngine;

public class TutoClicNextChapter : MonoBehaviour
{
    public GameObject m_Hand;
    public GameObject m_TargetHead;

    public TouchableRetention m_TR;
    public GameObject m_BtBack;
    ActionMgr m_ActMgr = new ActionMgr();

    public float m_TimeToWait = 10.0f;
    public float m_TimeRepeat = 2.0f;
    float m_Timer;
    float m_TimeStamp;

    public static TutoClicNextChapter Instance = null;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        m_ActMgr.Start();
        m_TimeStamp = Time.time;
        m_Timer = m_TimeToWait;
    }

    // Update is called once per frame
    void Update()
    {
        GameObject t_Targeted = null;

        t_Targeted = m_TargetHead;

        m_ActMgr.Update();
    }

    public void Go()
    {
        // Each call adds a separate sequence, so repeated calls run several hints at once.
        m_ActMgr.Add(ComputeAction());
    }

    ActionBase ComputeAction()
    {

        Vector3 t_End = Camera.main.WorldToViewportPoint(m_TargetHead.transform.position);
        t_End.z = 1;

        // Viewport y grows upward, so the hand starts a quarter of the screen below the target; a
        // target at (0.5, 0.7) gives a start at (0.5, 0.45).
        Vector3 t_Start = t_End - new Vector3(0,0.25f,0);

        m_Hand.GetComponent<GUIAnchor>().m_ViewportPosition = t_Start;
        m_Hand.GetComponent<GUIAnchor>().RefreshPos();

        ActionSerie t_ActS = new ActionSerie();
        t_ActS.AddAction(new ActionTutoAD(m_Hand, true));
        t_ActS.AddAction(new ActionTutoMoveAnchor(m_Hand, t_Start, t_End, 1.0f));
        t_ActS.AddAction(new ActionTutoClicDownUp(m_Hand, true));
        t_ActS.AddAction(new ActionWait(0.9f));
        t_ActS.AddAction(new ActionTutoClicDownUp(m_Hand, false));
        t_ActS.AddAction(new ActionWait(0.7f));
        t_ActS.AddAction(new ActionTutoAD(m_Hand, false));

        ActionDelegate t_ActD = new ActionDelegate();
        t_ActD.StartActionEvent += delegate {
            m_Timer = m_TimeRepeat;
            m_TimeStamp = Time.time;
        };
        t_ActS.AddAction(t_ActD);
        return t_ActS;
    }
}
