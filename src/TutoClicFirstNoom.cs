/*
 * Shows a hand hint that waits, moves just below m_Target and clicks. The hint is queued only by
 * Activate. DeActivate, or m_TR retaining a BT_TetriBlock_Item, clears the queue and hides the
 * hand.
 */
using UnityEngine;

public class TutoClicFirstNoom : MonoBehaviour
{
    public GameObject m_Hand;
    public GameObject m_Target;

    public TouchableRetention m_TR;
    
    private bool m_IsDone = false;

    private ActionMgr m_ActMgr = new ActionMgr();

    void Start()
    {
        m_ActMgr.Start();
        m_Hand.layer = LayerMask.NameToLayer("Front");
    }

    void Update()
    {
        m_ActMgr.Update();

        // Not latched: while a block stays retained, the queue is cleared and a hide action is
        // re-added every frame.
        m_IsDone = (m_TR.GetTouchableAs<BT_TetriBlock_Item>() != null);

        if (m_IsDone)
        {
            m_ActMgr.Clear();
            m_ActMgr.Add(ComputeEndAction());
        }
    }

    private ActionBase ComputeEndAction()
    {
        ActionSerie AS = new ActionSerie();
        AS.AddAction(new ActionTutoAD(m_Hand, false));
        return AS;
    }

    private ActionBase ComputeAction()
    {
        Vector3 start = m_Target.transform.position;
        start.z = 0;
        start.y -= 0.5f;


        ActionSerie AS = new ActionSerie();
        AS.AddAction(new ActionTutoAD(m_Hand, true));
        // The hand stays visible in place for 5.5 s before moving.
        AS.AddAction(new ActionWait(5.5f));
        AS.AddAction(new ActionTutoMove(m_Hand, start, 1.0f));
        AS.AddAction(new ActionTutoClic(m_Hand));
        AS.AddAction(new ActionWait(1.0f));
        AS.AddAction(new ActionTutoAD(m_Hand, false));

        return AS;
    }

    public void Activate()
    {
        // Adds without clearing, so two calls queue two hints back to back.
        m_ActMgr.Add(ComputeAction());
    }

    public void DeActivate()
    {
        m_ActMgr.Clear();
        m_ActMgr.Add(ComputeEndAction());
    }
}
