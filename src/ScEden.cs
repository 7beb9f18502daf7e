using UnityEngine;

/// <summary>
/// Forwards Unity callbacks to the ScBase hooks.
/// </summary>
public class ScEden : ScBase {
	// Use this for initialization
	void Start () {
		BaseStart();
	}

	// Update is called once per frame
	void Update () {
		BaseUpdate();
	}
	
	void FixedUpdate() {
		BaseFixedUpdate();
	}

	
}
