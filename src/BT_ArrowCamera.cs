/*
 * Runs the left and right arrow buttons, which slide the main camera sideways by one screen width
 * and keep count of which screen is shown. The static counters are shared by every arrow:
 * m_CurrentScreenPos is the current screen, and m_NumberScreenOnLeft and m_NumberScreenOnRight are
 * how many screens have been opened on each side. OpenOneScreen widens that range and moves the
 * "Min" and "Max" marker objects outward. Each arrow hides itself and turns off its collider when
 * the current screen is already at its side's edge. The slide is an ActionInterpolate run by this
 * instance's ActionMgr from Update and FixedUpdate.
 */
using UnityEngine;

public class BT_ArrowCamera : Touchable
{

	private ActionMgr m_ActionMgr = new ActionMgr();
	public bool m_IsRightArrow = true;

	/// <summary>
	/// Static, so a tap on either arrow blocks both arrows for 0.7 s.
	/// </summary>
	static float m_TimeOfLastAction = 0;

	public static int m_NumberScreenOnLeft = 0;
	public static int m_NumberScreenOnRight = 0;

	/// <summary>
	/// The starting screen is 0; screens to the left are negative.
	/// </summary>
	public static int m_CurrentScreenPos = 0;

	private static float m_MinStartingPos;
	private static float m_MaxStartingPos;

	private static GameObject m_MinGO;
	private static GameObject m_MaxGO;

	void Awake()
	{
		m_ActionMgr.Start();

		m_MinGO = GameObject.Find("Min");
		m_MaxGO = GameObject.Find("Max");

		if (m_MinGO == null)
		{
			Debug.Log("Object not found : Min");
		}

		// The starting x values are stored so that SetMinAndMaxPosition offsets from them on each
		// call instead of adding to earlier offsets.
		m_MinStartingPos = m_MinGO.transform.localPosition.x;
		m_MaxStartingPos = m_MaxGO.transform.localPosition.x;
	}

	void Update()
	{
		m_ActionMgr.Update();

		UpdateShowArrow();

		//DEBUG
		if (m_IsRightArrow)
		{
			if (Input.GetKeyDown(KeyCode.A))
			{
				BT_ArrowCamera.OpenOneScreen(false);
			}

			if (Input.GetKeyDown(KeyCode.Z))
			{
				BT_ArrowCamera.OpenOneScreen(true);
			}
		}
	}

	void FixedUpdate()
	{
		m_ActionMgr.FixedUpdate();
	}

	void UpdateShowArrow()
	{
		bool CanShowArrow = false;

		if (m_IsRightArrow)
		{
			if (m_CurrentScreenPos < m_NumberScreenOnRight)
			{
				CanShowArrow = true;
			}
		}
		else
		{
			// For example, with one screen opened on the left, the left arrow shows only while the
			// position is above -1, that is, at 0 or more.
			if (m_CurrentScreenPos > - m_NumberScreenOnLeft)
			{
				CanShowArrow = true;
			}
		}

		GetComponent<Renderer>().enabled = CanShowArrow;
		GetComponent<Collider>().enabled = CanShowArrow;
	}

	static float ComputeScreenDecal(bool _ToTheRight)
	{
		float OrthoHeight = Camera.main.orthographicSize;
		float Ratio = (float)Screen.width / Screen.height;

		// The orthographic size is half the view height, so this is the view width in world units.
		// For example, size 5 on a 16:9 screen gives 5*2*1.778, about 17.78.
		float decal = OrthoHeight * 2.0f * Ratio;

		if (!_ToTheRight)
			decal = -decal;

		return decal;
	}

	public override void OnTouchDown()
	{
		// The lockout matches the 0.7 s slide, so a new slide never starts from a camera that is
		// still moving.
		if (Time.time < m_TimeOfLastAction + 0.7f)
			return;

		m_TimeOfLastAction = Time.time;

		Vector3 camPos = Camera.main.transform.localPosition;

		float dec = ComputeScreenDecal(m_IsRightArrow);

		// The target is taken from the camera position at the moment of the tap.
		ActionInterpolate AI = new ActionInterpolate(InterpolateFct.Equations.CubicEaseInOut, camPos.x, camPos.x + dec, 0.7f);
		AI.m_UpdateValue += () =>
		{
			Vector3 pos = Camera.main.transform.localPosition;
			pos.x = AI.GetValue();
			Camera.main.transform.localPosition = pos;
		};

		// The screen counter changes right away, before the slide finishes.
		if (m_IsRightArrow)
			m_CurrentScreenPos++;
		else
			m_CurrentScreenPos--;

		m_ActionMgr.Add(AI);
	}


	public static void OpenOneScreen(bool _ToTheRight)
	{
		if (_ToTheRight)
			m_NumberScreenOnRight++;
		else
			m_NumberScreenOnLeft++;

		SetMinAndMaxPosition();
	}

	public static void SetMinAndMaxPosition()
	{
		float OrthoHeight = Camera.main.orthographicSize;
		float Ratio = (float)Screen.width / Screen.height;


		Vector3 p = m_MinGO.transform.localPosition;
		// Example: Min starting at -5 with one screen opened on the left and a width of 17.78
		// moves to -22.78.
		p.x = m_MinStartingPos - m_NumberScreenOnLeft * OrthoHeight * 2.0f * Ratio;
		m_MinGO.transform.localPosition = p;


		p = m_MaxGO.transform.localPosition;
		p.x = m_MaxStartingPos + m_NumberScreenOnRight * OrthoHeight * 2.0f * Ratio;
		m_MaxGO.transform.localPosition = p;
	}

	public static float ComputeCamPos(int _index)
	{
		float OrthoHeight = Camera.main.orthographicSize;
		float Aspect = Camera.main.aspect;

		// This width uses Camera.aspect, while ComputeScreenDecal uses the screen's pixel ratio.
		float WSize = OrthoHeight * 2.0f * Aspect;

		return WSize * _index;
	}
}
