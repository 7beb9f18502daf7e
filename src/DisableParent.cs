/*
 * Clicking the object or pressing Escape hides its parent and that parent's "Cache Sombre"
 * sibling.
 */
using UnityEngine;

public class DisableParent : MonoBehaviour {

	void OnMouseUp()
	{
		transform.parent.parent.FindChild( "Cache Sombre" ).gameObject.SetActive(false);
		transform.parent.gameObject.SetActive( false );
	}

	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnMouseUp();
        }
	}
}
