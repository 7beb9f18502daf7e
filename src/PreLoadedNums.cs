/*
 * Deactivates its own GameObject as soon as it starts.
 */
using UnityEngine;

public class PreLoadedNums : MonoBehaviour {
	
	void Start () {
        gameObject.SetActive(false);
	}
}
