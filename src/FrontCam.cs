/*
 * Keeps this camera's orthographic size equal to another camera's, set in Awake and checked again
 * after each frame's updates.
 */
using UnityEngine;

public class FrontCam : MonoBehaviour {
	[SerializeField]
	private Camera m_CamToCopy;

	private Camera m_MyCam;

	void Awake()
	{
		m_MyCam = GetComponent<Camera>();

		Copy();
	}
	
	void LateUpdate () 
	{
		Copy();
	}

	void Copy()
	{
		if( m_MyCam.orthographicSize != m_CamToCopy.orthographicSize  )
		{
			m_MyCam.orthographicSize= m_CamToCopy.orthographicSize;
		}
	}
}
