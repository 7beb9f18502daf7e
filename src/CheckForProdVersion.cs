using UnityEngine;

public class CheckForProdVersion : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Hides this object in production builds.
		if(PrefMgr.IsProdVersion()){
            gameObject.SetActive(false);
        }
	}
}
