/*
 * Steps a panel forward or back, either by tapping or by a short vertical drag. OnTouchDown starts
 * tracking. ManualUpdate polls the shared touch manager. The first drag that moves far enough
 * steps once and sets m_NextDone, so the following release does not step again.
 */
using UnityEngine;

public class BT_AddNextPrec : Touchable {

    public AddPannel m_Ctrl = null;

    public int m_Sens = 1;
    private bool m_UpdateDrag = false;
    private MultiTouchMgr2 m_TchMgr =null;

    private bool m_NextDone = false;
    private Vector3 m_startDragPos;
    private Vector3 m_currenDragPos;
    public bool m_AllowClick = true;
	// Use this for initialization
	void Start () {
        // Caches the touch manager, which UpdateDrag reads on every ManualUpdate; Start must run
        // before any drag is tracked.
        m_TchMgr = GameMgr.m_Instance.m_TouchMgr;
	}

    public override void OnTouchDown()
    {
        base.OnTouchDown();
        m_UpdateDrag = true;
        m_startDragPos = GetPos();
        m_currenDragPos = GetPos();
        m_NextDone = false;    
    }

    public override void OnTouchUp()
    {
        base.OnTouchUp();
        // A tap steps by m_Sens only when clicks are allowed and no drag has already stepped
        // during this touch.
        if (m_AllowClick && m_NextDone == false)
        {
            Next_LL(m_Sens);
        }
    }

    void Next()
    {
        Next_LL(m_Sens);
    }

    void Next_LL(int _sens )
    {
        // Any positive value calls Next; zero and negative values call Prec.
        if (_sens > 0)
            m_Ctrl.Next();
        else
            m_Ctrl.Prec();
    }

    public override void ManualUpdate()
    {
        base.ManualUpdate();
        UpdateDrag();
    }

    Vector3 GetPos()
    {
        return Camera.main.ScreenToViewportPoint(Input.mousePosition);
    }

    void UpdateDrag()
    {
        if (m_UpdateDrag == true)
        {
            // Tracking ends once the manager reports a release or no touch, so a later drag with
            // no new touch-down does nothing.
            if (m_TchMgr.CurrentState == MultiTouchMgr2.TouchState.ClickUp || 
                m_TchMgr.CurrentState == MultiTouchMgr2.TouchState.None)
            {
                m_UpdateDrag = false;
                return;
            }
            else if (m_TchMgr.CurrentState == MultiTouchMgr2.TouchState.Drag)
            {
                m_currenDragPos = GetPos();
                // The threshold is in viewport units, 0.005 of the screen. Mathf.Sign returns 1
                // for zero, so a purely horizontal drag counts as Next. Example: a start y of 0.40
                // and a current y of 0.43 give +1, which calls Next.
                if (Vector3.Distance(m_startDragPos, m_currenDragPos) > 0.005f)
                {
                    m_NextDone = true;
                    Next_LL((int)Mathf.Sign(m_currenDragPos.y - m_startDragPos.y));
					m_startDragPos = GetPos();
                    // Tracking stops after one step, so one drag never advances more than one
                    // item.
                    m_UpdateDrag = false;
                }
            }
        }
    }
}
