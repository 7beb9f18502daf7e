/*
 * Each frame, places this object at the world point matching m_ViewportPosition in a camera. The
 * camera is looked up by the name in m_CamName while m_Cam is unset. Viewport x and y run 0 to 1,
 * and z is the distance from the camera.
 */
using UnityEngine;

public class GUIAnchor : MonoBehaviour {

	public Camera  m_Cam;
	public Vector3 m_ViewportPosition = Vector3.zero;			// a 0 - 1 vector3
	public string m_CamName = string.Empty;
	
	private Vector3 m_TmpVal = Vector3.zero;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( m_Cam == null)
		{
			// The lookup by name is repeated every frame for as long as m_Cam stays null.
			m_Cam = GameObject.Find(m_CamName).GetComponent<Camera>();			
		}
        RefreshPos();
	}
	
	public void RefreshPos()
	{
		if(m_Cam == null) return;
		
		m_TmpVal = m_Cam.ViewportToWorldPoint(m_ViewportPosition);		

		// The transform is written only when the position has changed.
		if (m_TmpVal != transform.position)
			transform.position = m_TmpVal;
	}
	
}
