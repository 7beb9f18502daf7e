/*
 * Each frame, hides this object's renderer and collider while the progression panel is open and
 * shows them otherwise. Nothing changes while no BT_Progression instance exists.
 */
using UnityEngine;

public class AutoHideInInventory : MonoBehaviour {

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (BT_Progression.Instance == null)
        {
            return;
        }
        GetComponent<Renderer>().enabled = !BT_Progression.Instance.isOpen;
        GetComponent<Collider>().enabled = !BT_Progression.Instance.isOpen;
	}
}
