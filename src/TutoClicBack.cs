/*
 * Repeats a hand hint that moves just below m_Pipe and clicks, until m_TR retains a BT_Home. The
 * idle timestamp is refreshed while m_GBZ.m_CurrentStep is 0, so the first hint comes m_TimeToWait
 * seconds after the step advances. The last action of each hint switches the delay to
 * m_TimeRepeat. The component removes itself at start if the slot already played the bigger zone.
 */
using UnityEngine;

public class TutoClicBack : MonoBehaviour
{
    public GameObject m_Hand;
    public GameObject m_Pipe;

    public TouchableRetention m_TR;
    [SerializeField]
    private GoalBiggerZone m_GBZ;

    private float m_Timer;
    private float m_TimeStamp = 0;
    private bool m_IsDone = false;

    private ActionMgr m_ActMgr = new ActionMgr();

    public float m_TimeToWait = 1.0f;
    public float m_TimeRepeat = 2.0f;

    void Start()
    {
        m_ActMgr.Start();
        // Parks the hand out of view before the first hint.
        m_Hand.transform.position = new Vector3(0, 10, 0);
        m_Hand.layer = LayerMask.NameToLayer("Front");
        m_TimeStamp = Time.time;
        m_Timer = m_TimeToWait;
        if (GameMgr.m_Instance.m_SlotMgr.CurrentSlot_HasPlayBiggerZone())
            DestroyImmediate(this);
    }

    void Update()
    {
        m_ActMgr.Update();

        if (m_GBZ.m_CurrentStep == 0)
            m_TimeStamp = Time.time;

        // m_IsDone latches, so the end action is queued only once.
        if (m_GBZ.m_CurrentStep > 0 && !m_IsDone)
        {
            m_IsDone = (m_TR.GetTouchableAs<BT_Home>() != null);
            if (m_IsDone)
            {
                // Clearing the queue stops any hint still running.
                m_ActMgr.Clear();
                m_ActMgr.Add(ComputeEndAction());
            }
            else if (m_ActMgr.GetNbAction() == 0 && Time.time - m_TimeStamp > m_Timer)
            {
                // A new hint starts only when the queue is empty. With the defaults, it comes 1 s
                // after the step advances, then 2 s after each hint ends.
                m_ActMgr.Add(ComputeAction());
            }
        }
    }

    private ActionBase ComputeEndAction()
    {
        ActionSerie AS = new ActionSerie();
        return AS;
    }

    private ActionBase ComputeAction()
    {
        Vector3 start = m_Pipe.transform.position;
        // Targets a point on the z = 0 plane, half a unit below the pipe.
        start.z = 0;
        start.y -= 0.5f;

        ActionSerie AS = new ActionSerie();
        AS.AddAction(new ActionTutoAD(m_Hand, true));
        AS.AddAction(new ActionWait(0.3f));
        AS.AddAction(new ActionTutoMove(m_Hand, start, 1.0f));
        AS.AddAction(new ActionTutoClic(m_Hand));
        AS.AddAction(new ActionWait(0.3f));
        AS.AddAction(new ActionTutoAD(m_Hand, false));

        ActionDelegate AD = new ActionDelegate();
        // Runs last, so the repeat delay counts from when the hand is hidden.
        AD.StartActionEvent += () =>
        {
            m_Timer = m_TimeRepeat;
            m_TimeStamp = Time.time;
        };
        AS.AddAction(AD);

        return AS;
    }
}
