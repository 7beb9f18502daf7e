/*
 * Places the camera vertically so the bottom of its view lies orthographicSize/7 below the top of
 * Cube_Down, and publishes itself in Instance.
 */
using UnityEngine;

public class CameraPositionner : MonoBehaviour 
{
	public static CameraPositionner Instance = null;
	public Vector3 v3 = Vector3.zero;
	void Start () 
	{
		Instance = this;
		
		Vector3 thecam = transform.position;
		float factor = 0.14285715f * GetComponent<Camera>().orthographicSize;
		float Offs = GameObject.Find("Cube_Down").transform.position.y + 0.5f - factor;

		thecam.y = GetComponent<Camera>().orthographicSize + Offs;

		transform.position = thecam;
		v3 = thecam;
	}
}
