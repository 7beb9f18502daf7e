/*
 * Pans the camera vertically from mouse or touch drags and keeps its view inside the y-extent of
 * the rectangle spanned by m_Min and m_Max. Update turns the screen movement between the previous
 * and current pointer positions into a world-space delta. The camera moves only when that delta is
 * mostly vertical or two touches are down. A mostly horizontal drag of more than one world unit
 * from the press point hands the gesture to SliceManager through the shared static GestureIsChoose
 * flag. A MousePos of zero means no drag is active, so OnMouseDown must seed it before Update
 * moves anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollScript : MonoBehaviour
{
	public static ScrollScript Instance = null;

	/// <summary>
	/// last number touch 
	/// </summary>
	int lastNumberTouch;

	public Camera cam;
	public bool isHold;
	public Vector3 MousePos = Vector3.zero;
	public Vector3 MousePosOld = Vector3.zero;
	public Vector3 MousePosDown = Vector3.zero;
	public GameObject World;
	public Vector3 m_CamOriPos = Vector3.zero;
	public int Max;

	public Transform m_Min;
	public Transform m_Max;

	Vector3 delta = Vector3.zero;

	public InertiaCalculator m_InertiaCalculator = new InertiaCalculator();

	void Start()
	{
		Instance = this;
		World = GameObject.Find("World");
		m_CamOriPos = cam.transform.position;
		CamTarget = m_CamOriPos;
	}

	public void Reset()
	{
		cam.transform.position = m_CamOriPos;
		cam.orthographicSize = 8.0f;
		CamTarget = m_CamOriPos;

		delta = Vector3.zero;
		isHold = false;
		
		MousePos = Vector3.zero;
		MousePosOld = Vector3.zero;
		MousePosDown = Vector3.zero;

		m_InertiaCalculator = new InertiaCalculator();
	}

	void OnMouseDown()
	{
		SliceManager.GestureIsChoose = false;
		LiteReset();
		// The world-space press point that Update measures against when deciding whether a
		// horizontal drag has gone far enough to become a slice.
		MousePosDown = this.cam.ScreenToWorldPoint(MousePos);
		isHold = true;
	}

	/// <summary>
	/// Reset MousePos, MousePosOld, delta and m_InertiaCalculator
	/// </summary>
	void LiteReset()
	{
		MousePos = Input.mousePosition;
		MousePosOld = MousePos;
		delta = Vector3.zero;
		this.m_InertiaCalculator = new InertiaCalculator();
	}

	void OnMouseUp()
	{
		isHold = false;
		MousePos = Vector3.zero;
		MousePosOld = Vector3.zero;
		this.MousePosDown = Vector3.zero;
	}

	public Rect GetSceneRect()
	{
		float fX = this.m_Max.position.x - this.m_Min.position.x;
		float fY = this.m_Max.position.y - this.m_Min.position.y;

		Rect r = new Rect(m_Min.position.x, m_Min.position.y, fX, fY);
		return r;
	}

	public List<Vector2> GetCam4Corner(Vector3 delta)
	{
		List<Vector2> LCam4Corner = new List<Vector2>();
		Vector3 corner_Left = cam.ViewportToWorldPoint(new Vector3(0, 0, 1));
		Vector3 corner_LRight = cam.ViewportToWorldPoint(new Vector3(1, 0, 1));
		Vector3 corner_TLeft = cam.ViewportToWorldPoint(new Vector3(0, 1, 1));
		Vector3 corner_TRight = cam.ViewportToWorldPoint(new Vector3(1, 1, 1));
		
		LCam4Corner.Add((Vector2)(corner_Left + delta));
		LCam4Corner.Add((Vector2)(corner_LRight + delta));
		LCam4Corner.Add((Vector2)(corner_TLeft + delta));
		LCam4Corner.Add((Vector2)(corner_TRight + delta));
		return LCam4Corner;
	}

	public float GetMaxCamSize()
	{
		Rect r = GetSceneRect();
		// orthographicSize is half the visible height, so this is the largest size that fits;
		// markers at y=-10 and y=6 give 8.
		return (r.yMax - r.yMin) / 2;
	}

	/// <summary>
	/// Returns the part of delta that keeps the camera's view inside the scene vertically; x passes
	/// through unchanged. Example: yMin -10, size 8, camera y -1, delta -3 gives cp.y -4, clamped
	/// to -2, so -1 is returned.
	/// </summary>
	public Vector3 MoveIsCorrect(Vector3 delta)
	{

		Rect r = this.GetSceneRect();

		Vector3 cp = cam.transform.position + delta;

		if (cp.y - cam.orthographicSize < r.yMin)
		{
			cp.y = r.yMin + cam.orthographicSize;
		}
		
		if (cp.y + cam.orthographicSize > r.yMax)
		{
			cp.y = r.yMax - cam.orthographicSize;
		}

		return cp - cam.transform.position;
	}

	public bool OneIsHold()
	{
		BT_TetriBlock_Item[] scripts = (BT_TetriBlock_Item[]) GameObject.FindObjectsOfType(typeof(BT_TetriBlock_Item));
		for (int i = 0; i < scripts.Length; i++)
		{
			if (scripts[i].isHold == true)
			{
				return true;
			}
		}
		
		return false;
	}
	
	void Update()
	{
		if (Act_GooseIntroCam.IsSomeThingPlaying())
		{
			return;
		}

		// HACK for Tenacious Duck Bug
		if (lastNumberTouch != 0 && Input.touchCount != 0 && Input.touchCount != lastNumberTouch)
		{
			// When the finger count changes mid-gesture, the drag restarts from the current
			// pointer, and GestureIsChoose is set so the horizontal hand-off below cannot fire.
			OnMouseDown();
			SliceManager.GestureIsChoose = true;
		}

		if (BT_Tirette.Instance != null && BT_Tirette.Instance.m_State != BT_Tirette.State.Up)
		{
			return;
		}

		if (OneIsHold())
		{
			ScrollScript.Instance.LiteReset();
			OnMouseUp();
			return;
		}
		// Both points are read before MousePos is refreshed, so delta trails Input.mousePosition
		// by one frame.
		Vector3 mpos = cam.ScreenToWorldPoint(MousePos);
		Vector3 momp = cam.ScreenToWorldPoint(MousePosOld);
		Vector3 delRes = Vector3.zero;
		
		if (MousePos != Vector3.zero)
		{
			MousePosOld = MousePos;
			MousePos = Input.mousePosition;
			delta = mpos - momp;
			delta.z = 0;
			if (Max < 0)
			{
				Max = 0;
			}
		}
		
		// Negated so the angle points against the drag; AngleIsVertical accepts roughly straight
		// up or down.
		float angle = Mathf.Atan2(-delta.y, -delta.x) * Mathf.Rad2Deg;
		
		
		// if the x is always smaller
		// or two touch
		if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y) || Input.touchCount == 2)
		{
			
			delta.z = 0;
			delta.x = 0;
			
			if (ScrollScript.AngleIsVertical(angle))
			{
				delRes = MoveIsCorrect(-delta);
				
				this.CamTarget += delRes;
				// The camera takes the raw drag, while the easing step below pulls any overshoot
				// back inside the bounds.
				cam.transform.position += -delta;
			}
		}
		else if (Vector3.Distance(this.MousePosDown, mpos) > 1 && SliceManager.GestureIsChoose == false && this.delta.magnitude > 0.01f)
		{
			SliceManager.GestureIsChoose = true;
			this.OnMouseUp();
		}
		
		// Without fresh input, delta decays geometrically; 1.0 falls to about 0.36 after 20
		// frames.
		delta *= 0.95f;
		
		Vector3 res = this.MoveIsCorrect(Vector3.zero);
		
		if (Input.touchCount == 0)
		{
			// With no fingers down, a fifth of the remaining overshoot is removed each frame.
			cam.transform.position += res / 5f;
		}
		lastNumberTouch = Input.touchCount;
	}

	public static bool AngleIsVertical(float _angle)
	{
		float thresholdAngle = 80;

		// Accepts 80 to 100, -100 to -80, and 260 to 280 degrees, so vertical angles given in
		// either the signed or the 0 to 360 range are accepted.
		if ((_angle < 180 - thresholdAngle && _angle > thresholdAngle) ||
			(_angle < -thresholdAngle && _angle > -180 + thresholdAngle) ||
			(_angle > 180 + thresholdAngle && _angle < 360 - thresholdAngle))
		{
			return true;
		}

		return false;
	}

	public Vector3 CamTarget = Vector3.zero;
}
