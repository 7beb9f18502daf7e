/*
 * Drives the main camera's orthographic size from mouse-wheel or pinch input, kept between 8 and
 * ScrollScript's maximum camera size. Update calls ManualUpdate every frame. It does nothing while
 * an intro camera action plays, while a scroll item is held, or while BT_Tirette exists and is not
 * up. A pinch sets a clamped target plus a looser live size, and once all touches are released the
 * live size eases back toward the target.
 */
using UnityEngine;

public class SpaceBG_StateZoom2 : MonoBehaviour {
	#region singleton	
	public static SpaceBG_StateZoom2 Instance = null;

	void Start () {
		Instance = this;
	}
	
	public void Reset()
	{
		m_DistRef=0;
		m_ScaleRef=0;
		Camera.main.orthographicSize=8;
		m_LastDelta=0;
		m_ZoomTarget = 8;
		m_ZoomReal = 8;
	}
	#endregion
	
	//data
	public float m_DistRef; //distance entre 2 positions de touch
	public float m_ScaleRef; //scale de ref

	float m_LastDelta;
	float m_ZoomTarget = 8; // [8, sroll.maxcam]
	float m_ZoomReal = 8;
	
	public void ManualStart() {
		if (Input.touchCount != 2)
			return;

		m_DistRef = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
		m_ScaleRef = Camera.main.orthographicSize;
		m_LastDelta = 0;
	}
	public int lastNumberTouchCount;

	void Update() {
		ManualUpdate();
	}
	public void ManualUpdate() {
		if (Act_GooseIntroCam.IsSomeThingPlaying())
			return; // can't zoom when intro is playing
	
		if (ScrollScript.Instance==null)
			return;
		
		if (ScrollScript.Instance.OneIsHold())
			return;
		
		if (BT_Tirette.Instance && BT_Tirette.Instance.m_State != BT_Tirette.State.Up) {
			return;
		}
		
		if (Input.GetAxis("Mouse ScrollWheel") != 0) /* Zoom with mouse */
		{
			float targetSize = Camera.main.orthographicSize - Input.GetAxis("Mouse ScrollWheel");
			// A wheel step that would leave the range [8, max] is ignored rather than clamped.
			if (targetSize >= 8 && targetSize <= ScrollScript.Instance.GetMaxCamSize()) {
				m_ZoomReal = targetSize;
				m_ZoomTarget = targetSize;
				Camera.main.orthographicSize = m_ZoomReal;
			}
			return ;
		}
		
		if (Input.touchCount == 2) /* zoom with pinch */
		{
			// A new pinch starts when the previous frame had at most one touch, so the reference
			// distance and size are captured once per gesture.
			if (lastNumberTouchCount <= 1) {
				ManualStart();
			}
					float NewDist = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
					if (NewDist == 0)
						return ;
					float coeffCurrent = NewDist / m_DistRef;
					// Size scales inversely with finger spread: doubling the distance from a size
					// of 10 gives 5.
					float NewScale = m_ScaleRef / coeffCurrent;
	
					// During the gesture the live size may overshoot to 6.8 or to 1.15 times the
					// max. The target is clamped to the strict [8, max] range that the release
					// easing returns to.
					m_ZoomReal = NewScale;
					m_ZoomReal = Mathf.Max(6.8f, m_ZoomReal);
					m_ZoomReal = Mathf.Min(ScrollScript.Instance.GetMaxCamSize()*1.15f, m_ZoomReal);
					NewScale = Mathf.Max(8, NewScale);
					NewScale = Mathf.Min(ScrollScript.Instance.GetMaxCamSize(), NewScale);
					m_ZoomTarget = NewScale;
		}
		
		// Moves the camera vertically by the pointer's offset from the view centre times the
		// relative size change, so zoom follows the pointer; the x offset is dropped and y is
		// inverted.
		Vector3 nmPos = ScrollScript.Instance.cam.ScreenToWorldPoint(Input.mousePosition);
		Vector3 nmCenter = ScrollScript.Instance.cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 1));
		nmPos -= nmCenter;
		Vector3 nmTemp = nmPos * ((m_ZoomReal - Camera.main.orthographicSize) / Camera.main.orthographicSize);
		Vector3 target = nmTemp;
		target.x = 0;
		target.y *= -1f;
		target.z = 0 ;
		
		ScrollScript.Instance.cam.transform.position += target;
		
		if (Input.touchCount == 0) { // move a sixth of the way to the target each frame when released
			// Example: with target 8 and live size 6.8, one frame gives (8 + 34) / 6 = 7.0.
			m_ZoomReal = (m_ZoomTarget + m_ZoomReal * 5) / 6;
		}
		Camera.main.orthographicSize = m_ZoomReal;
		
		lastNumberTouchCount = Input.touchCount;
	}
	

}
