/*
 * Clicking this object opens the map held by TheMap's BT_MapMain.
 */
using UnityEngine;

public class BT_MapOpen : MonoBehaviour {

	public GameObject TheMap;

	void OnMouseDown ()
    {
        TheMap.GetComponent<BT_MapMain>().StartMap();
	}
}
