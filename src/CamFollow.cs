/*
 * Places the orthographic camera relative to the runner each FixedUpdate, clamping its horizontal
 * position between the level start and the finish flag.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {

	static public CamFollow Instance = null;
	// Use this for initialization
	void Start () {
		Instance = this;
	}

    public float ZoomState = 5.0f;

	public float PosX = 5.0f;

	public float OffsetX = 1.0f;
	public float OffsetY = 3.0f;

	public void Refresh () {
		Vector3 tmppos = NewPerso.Instance.transform.position;
		// Margin is roughly the visible half-width minus 2: with ZoomState 5 on a 16:9 screen, 6 ×
		// 1.778 − 2 ≈ 8.67.
		float margin = ((ZoomState * 1.2f) * Screen.width) / Screen.height;
		margin -= 2;
        if (NewPerso.Instance)
        {
            if (tmppos.x < margin - 3.0f)
                tmppos.x = margin - 3.0f;
            
            float flagPosX = NewPerso.Instance.GetPosFlag().x;
            float totalMargin = (margin + OffsetX * ZoomState) + 2;
            // A flag x of zero or less disables the right-hand clamp.
            if (flagPosX > 0 && tmppos.x > flagPosX-totalMargin)
                tmppos.x = flagPosX - totalMargin;
        }
		tmppos.z = - 50;
		// Offset added after clamping, so with ZoomState 5 and the margin above the camera x never
		// goes below 5.67 + 5 = 10.67.
		tmppos.x += (OffsetX * ZoomState);
        tmppos.y = ZoomState-0.5f;
        // Vertical position follows the smoothed floor instead of the character, then is lowered
        // by 0.2 × ZoomState below.
        tmppos.y += NewPerso.Instance.smoothedFloor;

		GetComponent<Camera>().orthographicSize = (ZoomState * 1.2f);
		tmppos.y -= ZoomState * 0.2f;
		transform.position = tmppos;
	}

	void FixedUpdate () {
        Refresh ();
	}
}
