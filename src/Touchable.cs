/*
 * Receives input events from MultiTouchMgr2 and passes each one to an optional Action delegate,
 * tracking drag and hold state. It registers with MultiTouchMgr2.Instance on the first Update that
 * finds one, and unregisters on destroy. m_ID holds the owning finger id, or -1 when no finger
 * owns it. LateUpdate turns the hold flag into a one-frame IsTouchedUp signal.
 */
using UnityEngine;

public class Touchable : MonoBehaviour
{
	public bool Started = false;

	public System.Action        m_TouchDown;
    public System.Action        m_TouchUp;
    public System.Action        m_TouchOver;
    public System.Action        m_ClickedUp;
    public System.Action        m_Dragged;
    public System.Action        m_DraggedStart;
    public System.Action        m_Staionnary;

  	
	bool m_Draged = false;
	
	bool m_IsHoldLast = false;
	public bool m_IsHold = false;
	public bool IsHold
	{
		get{return m_IsHold;}
	}
	
	bool m_IsTouchedUp = false;
	public bool IsTouchedUp
	{
		get{return m_IsTouchedUp;}
	}
	
	public MultiTouchMgr2 m_TouchMgr;
	public int m_ID = -1;

	public virtual void OnTouchDown()
	{
		// Reset on every press, so a tap that never drags fires m_ClickedUp when released.
		m_Draged = false;
		if( m_TouchDown != null)
			m_TouchDown();		
	}

	public virtual void OnTouchUp()
	{	
		if( m_TouchUp != null)
			m_TouchUp();
		
		if(m_ClickedUp != null)
		{
			// m_ClickedUp fires only when there was no OnDrag since the press; m_TouchUp fires on
			// every release.
			if(!m_Draged)
				m_ClickedUp();
		}
		
		m_IsHold = false;
	}

	public virtual void OnDrag()
	{
		// m_DraggedStart fires once per press, on the first drag event.
		if(!m_Draged)
		{
			if( m_DraggedStart != null)
				m_DraggedStart();			
		}
		m_Draged = true;
		if( m_Dragged != null)
			m_Dragged();
	}

	public virtual void OnStationnary()
	{
		if( m_Staionnary != null)
			m_Staionnary();
	}

	public virtual void OnTouchOver()
	{
		// Set on every frame the manager reports the touch over this object; only OnTouchUp clears
		// it.
		m_IsHold = true;
		if( m_TouchOver != null)
			m_TouchOver();		
	}

	
	public virtual void ManualUpdate()
	{

	}

	void Update()
	{
		if (!Started)
        {
            // Retried each frame until GameMgr has run MultiTouchMgr2.ManualStart.
            if (MultiTouchMgr2.Instance != null)
            {
                MultiTouchMgr2.Instance.Register(this);
                Started = true;
            }
		}


		ManualUpdate();
	}

	void LateUpdate()
	{
		// IsTouchedUp is true for one frame: the first LateUpdate after m_IsHold went from true to
		// false.
		if(!IsHold && m_IsHoldLast)
			m_IsTouchedUp = true;
		else
			m_IsTouchedUp = false;
		
		m_IsHoldLast = IsHold;
	}

	Touch getTouchFromFingerID(int id) 
	{
	    foreach (Touch touch in Input.touches )
	        if (touch.fingerId == id)
	             return touch;
	 
	    // A default Touch has position zero, which GetMyTouchPosition treats as not found.
	    return new Touch();
	}

	public Vector3 GetMyTouchPosition()
	{
			Vector3 pos = Vector3.zero;
	
			pos = getTouchFromFingerID(m_ID).position;
	
			// Falls back to the mouse position when no touch has this id, such as m_ID -1 in mouse
			// mode, or when the touch is exactly at the screen origin.
			if(pos == Vector3.zero)
				pos = Input.mousePosition;
	
			GameObject dbg1 = GameObject.Find("Debug1");
			if(dbg1)
				dbg1.GetComponent<TextMesh>().text = pos.ToString();
	
			return pos;
	}

	void OnDestroy()
	{
		if (MultiTouchMgr2.Instance != null)
			MultiTouchMgr2.Instance.UnRegister(this);
	}
}
