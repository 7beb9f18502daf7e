using UnityEngine;

public class BT_SwitchZoom : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	}

	void OnMouseDown ()
	{
		GetComponent<SceneZoom> ().Action ();
	}
}
