/*
 * Input manager that turns touch or mouse input into a per-frame state and forwards events to
 * Touchable components. GameMgr calls ManualStart once, which publishes Instance and creates the
 * registry list, and then calls ManualUpdate every frame. ManualUpdate resets the state, uses the
 * mouse path when no fingers are down, and otherwise uses the touch path. A touch finds its
 * Touchable by raycast when it begins and afterwards by the finger id stored in Touchable.m_ID.
 * The mouse path instead keeps one focused Touchable from button press to release.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MultiTouchMgr2
{
    public enum TouchState
    {
        ClickDown, ClickUp, Stationnary,
        Drag, None
    }
    /// <summary>
    /// Reset to None at the start of each ManualUpdate, so it reflects only this frame's input.
    /// </summary>
    TouchState m_CurrentState = TouchState.None;

	/// <summary>
	/// Set once a drag begins and cleared on each new press; exposed through HasStartDraging.
	/// </summary>
	bool m_HasStartDraging;
	Touchable m_CurrentTouchable;
	/// <summary>
	/// When set, ManualUpdate ignores all input and clears the state, the current touchable and the
	/// drag flag.
	/// </summary>
	public bool m_BlockInput = false;

	/// <summary>
	/// Distance in pixels the mouse must move before movement counts as a drag.
	/// </summary>
	float m_MouseScrollThreshold = 2;
    /// <summary>
    /// Seconds the mouse may rest before the drag origin is moved to its current position.
    /// </summary>
    float m_DragTimeTreshold = 0.5f;

    public static MultiTouchMgr2 Instance = null;

	Vector3 m_MousePosStart;
    Vector3 m_MouseLastPos;
    float m_StartDragTime;
	
    /// <summary>
    /// True from mouse button down to button up, whether or not a Touchable was hit.
    /// </summary>
    bool hold;
    /// <summary>
    /// Touchable hit at mouse press; it receives drag, stationary, over and up events until
    /// release.
    /// </summary>
    public Touchable focused;

	public List<Touchable>	m_LTouchable;

	public TextMesh Debug1, Debug2;

    public TouchState CurrentState
    {
        get { return m_CurrentState; }
    }

	public bool HasStartDraging
	{
		get{return m_HasStartDraging;}
	}
	public Touchable CurrentTouchable
	{
		get{return m_CurrentTouchable;}
	}

	/// <summary>
	/// Skips duplicates and points the touchable back at this manager; requires ManualStart to have
	/// created the list.
	/// </summary>
	public void Register(Touchable _t)
	{
		if(!m_LTouchable.Contains(_t))
        {
			m_LTouchable.Add(_t );
			_t.m_TouchMgr = this;
		}	
	}
	public void UnRegister(Touchable _t)
	{
		m_LTouchable.Remove(_t);
		_t.m_TouchMgr = null;
	}

	public void ManualStart()
	{
		Instance = this;
		// The 100 is only an initial capacity; the list grows as needed.
		m_LTouchable = new List<Touchable>(100);

		Input.multiTouchEnabled = true;
	}

	public void ComputeUsingTouch()
	{
		/// DEBUG display 
		if (Debug1)
        {
			Debug1.text = "TouchCount :"+Input.touchCount + " multitoucheenabled " + Input.multiTouchEnabled;

		}
        
        // With several fingers down, each touch overwrites the shared fields, so the last touch in
        // Input.touches sets CurrentState and CurrentTouchable.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                m_HasStartDraging = false;
                m_CurrentState = TouchState.ClickDown;
                // The raycast picks the touchable, which then stores this finger id so that later
                // phases can find it by id.
                Touchable objt = GetTouchableAtPosition(touch.position);

                if (objt != null)
                {
                    // if doesn't contain
                    if (!m_LTouchable.Contains(objt))
                        Register(objt);


                    // A touchable hit before its own Update has registered it gets registered
                    // here, so the id lookup can find it.
                    m_CurrentTouchable = objt;

                    objt.m_ID = touch.fingerId;
                    objt.OnTouchDown();

                    if (Debug2)
                    {
                        Debug2.text = "";
                    }
                }
            }
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                // Later phases look the touchable up only by finger id; a finger that began on
                // empty space gives null and only changes the state.
                Touchable objt = GetTouchableFromTouchID(touch.fingerId);
                if (touch.phase == TouchPhase.Moved)
                {
                    m_HasStartDraging = true;
                    m_CurrentState = TouchState.Drag;
                }
                if (touch.phase == TouchPhase.Stationary)
                {
                    m_CurrentState = TouchState.Stationnary;
                }

                if (objt != null)
                {
                    m_CurrentTouchable = objt;

                    if (touch.phase == TouchPhase.Moved)
                    {
                        objt.OnDrag();
                    }
                    if (touch.phase == TouchPhase.Stationary)
                    {
                        objt.OnStationnary();
                    }
                    objt.OnTouchOver();
                }
            }

            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // touch released          

                if (Debug2)
                {
                    Debug2.text = "finger " + touch.fingerId.ToString() + " just released ...";
                }
                m_CurrentState = TouchState.ClickUp;
                Touchable objt = GetTouchableFromTouchID(touch.fingerId);

                if (objt != null)
                {
                    m_CurrentTouchable = objt;

                    if (Debug2)
                    {
                        Debug2.text = "finger obj " + touch.fingerId.ToString() + " was found";
                    }

                    // Clearing the id stops a later finger that reuses this id from matching this
                    // touchable.
                    objt.m_ID = -1;
                    objt.OnTouchUp();
                    if (Debug2)
                    {
                        Debug2.text = "finger " + touch.fingerId.ToString() + " was released";
                    }
                }
                else
                {
                    if (Debug2)
                    {
                        Debug2.text = "finger " + touch.fingerId.ToString() + " cantfind s " + m_LTouchable.Count.ToString();
                    }
                }
            }
        }
    }

	public void ComputeUsingMouse()
    {
        // Hold handling runs before the button checks, so on the release frame drag or stationary
        // events fire before OnTouchUp.
        if (hold)
        {
            // Distance from the drag origin decides drag versus stationary; with threshold 2, a
            // press point 3 px away counts as a drag.
            float disStart = (Input.mousePosition - m_MousePosStart).magnitude;

            if (disStart > m_MouseScrollThreshold)
            {
                m_HasStartDraging = true;

                m_CurrentState = TouchState.Drag;
                if (focused)
                    focused.OnDrag();
            }
            else
            {
                m_CurrentState = TouchState.Stationnary;
                if (focused)
                    focused.OnStationnary();
            }


            // test echantillon
            float dis = (Input.mousePosition - m_MouseLastPos).magnitude;
            // Movement beyond the threshold since the last sample refreshes the sample point and
            // its time.
            if (dis > m_MouseScrollThreshold)
            {
                m_MouseLastPos = Input.mousePosition;
                m_StartDragTime = Time.time;
            }
            else
            {
                // After resting longer than m_DragTimeTreshold, the drag origin moves to the
                // current position, so later frames read as stationary. For example, pressed at
                // x=100, moved to 150 and held for 0.6 s, the origin becomes 150.
                if ((Time.time - m_StartDragTime) > m_DragTimeTreshold)
                {
                    m_MousePosStart = Input.mousePosition;
                    m_MouseLastPos = Input.mousePosition;
                    m_StartDragTime = Time.time;
                }
            }
            if (focused)
                focused.OnTouchOver();
        }

        if (Input.GetMouseButtonDown(0))
        {
            hold = true;

            m_CurrentState = TouchState.ClickDown;

            m_HasStartDraging = false;
            // A press that hits nothing leaves focused null, because it is cleared at release, so
            // no events go out until a press hits a Touchable.
            var objt = GetTouchableAtPosition((Vector2)Input.mousePosition);
            if (objt != null)
            {
                m_CurrentTouchable = objt;

                focused = objt;
                m_MousePosStart = Input.mousePosition;
                m_MouseLastPos = Input.mousePosition;
                m_StartDragTime = Time.time;
                focused.OnTouchDown();

            }


        }
        if (Input.GetMouseButtonUp(0))
        {
            m_CurrentState = TouchState.ClickUp;

            hold = false;
            if (focused)
            {
                focused.OnTouchUp();
                focused = null;
            }

        }
    }


	public void ManualUpdate()
	{
        if (m_BlockInput)
        {
            m_CurrentState = TouchState.None;
            m_CurrentTouchable = null;
            m_HasStartDraging = false;
            return;
        }

        m_CurrentState = TouchState.None;
		if(Input.touchCount == 0)
		{
			ComputeUsingMouse();
		}
		else
		{
			ComputeUsingTouch();
		}

		// With no input this frame, the touchable and drag flag are cleared; a held mouse button
		// always sets Drag or Stationnary, so they persist while it is held.
		if(m_CurrentState == TouchState.None)
		{
			m_CurrentTouchable = null;
			m_HasStartDraging = false;	
		}
	}

	public Touchable GetTouchableFromTouchID(int ID)
	{
		for(int i = 0; i < m_LTouchable.Count; i++)
        {
			// Null entries, left when a Touchable is destroyed, are skipped.
			if(m_LTouchable[i] != null && m_LTouchable[i].m_ID == ID)
				return m_LTouchable[i];
		}
		return null;
	}

	/// <summary>
	/// Pos is in screen pixels and is cast through Camera.main.
	/// </summary>
	public Touchable GetTouchableAtPosition(Vector2 Pos)
	{
		Vector3 pos = new Vector3(Pos.x, Pos.y, 0);
		Touchable touch = null;

		RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(pos);

        //LayerMask ignores…
        int ignoreMask = 1 << LayerMask.NameToLayer("Puzzle") 
                         | 1 << LayerMask.NameToLayer("Ground")
                         | 1 << LayerMask.NameToLayer("Ignore Raycast");
        // invert the mask to tell raycast which  to detect
        ignoreMask = ~ignoreMask;


		// Only the first collider hit counts; if it has no Touchable, the result is null even when
		// another Touchable lies behind it.
		if( Physics.Raycast(ray, out hit, 10000, ignoreMask))
        {
			touch = hit.collider.GetComponent<Touchable>();		
		}
		return touch;
	}
	
}
