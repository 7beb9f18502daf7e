/*
 * A hold-to-confirm gate. Open stores a callback and rewires the shared Touchable's down and up
 * handlers to this popup. Each frame, Update shows or hides the collider and every renderer to
 * match the open flag. Once a press started by TouchDown has lasted more than three seconds,
 * Update runs the callback and resets the gate. Releasing earlier resets at once, which drops the
 * callback.
 */
using UnityEngine;

public class AgeGatePopUp : MonoBehaviour
{
	public delegate void PassThroughAction();

	static public AgeGatePopUp Instance = null;
	public bool IsOpened { get { return m_IsOpened; } }

	protected event PassThroughAction m_Action;
	protected const float m_InputDuration = 3;
	/// <summary>
	/// Zero means no press is in progress. For example, a press at t=10 fires on the first frame
	/// after t=13.
	/// </summary>
	protected float m_StartInputTime;
	protected bool m_IsOpened;

	[SerializeField] protected Touchable m_Tch;

	void Start()
	{
		Instance = this;
	}

	protected void InvokeAction()
	{
		if (m_Action != null)
			m_Action();
	}

	protected void ClearAction()
	{
		m_Action = null;
    }

    virtual public void Open( PassThroughAction _Action, string GAInfo_CallingButton )
	{
		m_Action = _Action;
		m_IsOpened = true;
		m_Tch.m_TouchUp = null;
		m_Tch.m_TouchUp += TouchUp;
		m_Tch.m_TouchDown = null;
		m_Tch.m_TouchDown = TouchDown;
	}

	void Update()
	{
		GetComponent<Collider>().enabled = IsOpened;
		GetComponent<Renderer>().enabled = IsOpened;
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers)
			r.enabled = IsOpened;

		if (m_StartInputTime != 0 && m_StartInputTime + m_InputDuration < Time.time)
		{
			m_Action();
            Reset();
		}
    }

    virtual public void Reset()
    {
        m_IsOpened = false;
		m_StartInputTime = 0;
		m_Action = null;
	}

	void TouchUp()
	{
		Reset();
	}

	void TouchDown()
	{
		if (m_StartInputTime == 0)
			m_StartInputTime = Time.time;
	}
}
