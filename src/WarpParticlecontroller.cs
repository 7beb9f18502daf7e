/*
 * Sets IsFull to true while any collider with a Touchable stays in its trigger. This class never
 * sets it back to false.
 */
using UnityEngine;

public class WarpParticlecontroller : MonoBehaviour {
    public bool IsFull;


    void OnTriggerStay(Collider _col ) 
    {
        Touchable tbi = _col.gameObject.GetComponent<Touchable>();
        if (tbi != null)
        {
            IsFull = true;
        }
	    
	}
}
