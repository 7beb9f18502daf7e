/*
 * Turns a drag that starts on a Touchable into one page step on an AddPannel. A touch-down records
 * the pointer's viewport position. Each frame while the touch manager reports a drag, the pointer
 * is checked; once it has moved more than 0.005 viewport units, the sign of the vertical motion
 * picks Next or Prec. Tracking then stops until the next touch-down.
 */
using UnityEngine;

public class AddPanel_Drag : MonoBehaviour 
{
    public Touchable m_Tch;
    public AddPannel m_Ctrl;
    public bool m_AllowClick = true;
    public int m_Sens; //-1 / 1

    // Clic Start
    MultiTouchMgr2 m_TchMgr;
    bool m_UpdateDrag = false;
    bool m_NextDone = false;
    Vector3 m_startDragPos;
    Vector3 m_currenDragPos;

    void Start()
    {
        m_TchMgr = GameMgr.m_Instance.m_TouchMgr;
        m_Tch.m_TouchDown += OnTouchDown_LL;
    }

    public void OnTouchDown_LL()
    {
        m_UpdateDrag = true;
        m_startDragPos = GetPos();
        m_currenDragPos = GetPos();
        m_NextDone = false;
    }

    void Next()
    {
        Next_LL(m_Sens);
    }

    /// <summary>
    /// Any positive value calls Next; zero or a negative value calls Prec.
    /// </summary>
    void Next_LL(int _sens)
    {
        if (_sens > 0)
            m_Ctrl.Next();
        else
            m_Ctrl.Prec();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateDrag();
    }

    Vector3 GetPos()
    {
        return Camera.main.ScreenToViewportPoint(Input.mousePosition);
    }

    void UpdateDrag()
    {
        if (m_UpdateDrag)
        {
            // A release or a lost touch ends tracking without a page change.
            if (m_TchMgr.CurrentState == MultiTouchMgr2.TouchState.ClickUp || m_TchMgr.CurrentState == MultiTouchMgr2.TouchState.None)
            {
                m_UpdateDrag = false;
                return;
            }

            if (m_TchMgr.CurrentState == MultiTouchMgr2.TouchState.Drag)
            {
                m_currenDragPos = GetPos();
                if (Vector3.Distance(m_startDragPos, m_currenDragPos) > 0.005f)
                {
                    m_NextDone = true;
                    // Mathf.Sign returns 1 for zero, so a purely horizontal move also calls Next.
                    Next_LL((int)Mathf.Sign(m_currenDragPos.y - m_startDragPos.y));
                    m_startDragPos = GetPos();
                    m_UpdateDrag = false;
                }
            }
        }
    }
}
