using UnityEngine;

public class BuildVersion : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Requires a TextMesh on the same object.
		GetComponent<TextMesh>().text = "V" + BuildEnv.instance.GetFullVersionNumber();
	}
}
