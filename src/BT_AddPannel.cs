using UnityEngine;

/// <summary>
/// Holds a reference to a root object; has no logic of its own.
/// </summary>
public class BT_AddPannel : MonoBehaviour {

    public GameObject m_Root;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
