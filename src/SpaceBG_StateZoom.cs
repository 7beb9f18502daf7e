/*
 * Turns mouse-wheel or two-finger pinch input into a zoom request on
 * SpaceManager.m_AskedZoomCoeff, which SpaceManager applies in its own Update. ManualStart records
 * the pinch reference distance, ManualUpdate sends incremental requests each frame, and ManualEnd
 * clears the request.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpaceBG_StateZoom : MonoBehaviour {
	#region singleton	
	public static SpaceBG_StateZoom Instance = null;

	void Start () {
		Instance = this;
	}
	#endregion
	
	//data
	public float m_DistRef; //distance entre 2 positions de touch
	public float m_ScaleRef; //scale de ref

	public List<Vector3> m_LVecInit = new List<Vector3>();
	
	public void ManualStart() {
		if (Input.touchCount != 2)
			return;
		m_DistRef = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
		m_ScaleRef = SpaceManager.Instance.m_ZoomCoeff+1;
		m_LastDelta = 0;
	}
	public float m_LastDelta = 0;
	public void ManualUpdate() {
		if (Input.GetAxis("Mouse ScrollWheel") != 0)
		{
			SpaceManager.Instance.m_AskedZoomCoeff = -Input.GetAxis("Mouse ScrollWheel");
			SpaceManager.Instance.m_AskedZoomCoeff *= (SpaceManager.Instance.m_ZoomCoeff+1);
			return;
		}
		
		if (Input.touchCount != 2)
			return ;
		
		float NewDist = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
		if (NewDist == 0)
			return ;
		// Maps the distance ratio to a signed value that is zero at the starting spread. A ratio
		// of 2 gives 1, and a ratio of 0.5 gives -2+1 = -1, so spreading and pinching are
		// symmetric.
		float coeffCurrent = NewDist / m_DistRef;
 
		if (coeffCurrent < 1)
		{
			coeffCurrent = -(1/coeffCurrent);
			coeffCurrent ++;
		}
		else
		{
			coeffCurrent --;
		}
		// Only the change since the last frame is requested, scaled to half the current zoom so
		// steps grow when zoomed out. Spreading the fingers gives a negative request, which zooms
		// in.
		SpaceManager.Instance.m_AskedZoomCoeff = -(coeffCurrent - m_LastDelta);
		SpaceManager.Instance.m_AskedZoomCoeff *= (SpaceManager.Instance.m_ZoomCoeff/100) * 50;
		m_LastDelta = coeffCurrent;
	}
	
	public void ManualEnd() {
		SpaceManager.Instance.m_AskedZoomCoeff = 0;
	}
}
