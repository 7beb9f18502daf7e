using UnityEngine;

public class RunnerTextAutoSize : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scales text with camera zoom: 0.18 at orthographic size 6, 0.36 at size 12.
		gameObject.GetComponent<TextMesh>().characterSize = 0.18f * (Camera.main.orthographicSize / 6.0f);
	}
}
