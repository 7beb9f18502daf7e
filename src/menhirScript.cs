/*
 * Clamps the object to world y 0 each frame, leaving x and z free.
 */
using UnityEngine;

public class MenhirScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
		Vector3 Pos = transform.position;
		Pos.y = 0;

		transform.position = Pos;
	}
}
