/*
 * Ceiling trigger that bounces rising rigidbodies back down and caps their height at 120.
 */
using UnityEngine;

public class BiggerZoneCeilScript : MonoBehaviour {

    void OnTriggerStay(Collider _col)
    {
        if ((_col == null))
        {
            BugFix.ReportOnce("BiggerZoneCeilScript.OnTriggerStay", "null Collider");
            return;
        }

        Rigidbody rb = _col.GetComponent<Rigidbody>(); 

        if(rb == null)
        {
            BugFix.ReportOnce("BiggerZoneCeilScript.OnTriggerStay", "null rigibody");
            return;
        }
            
        if (rb.velocity.y > 0)
        {
            // bounce back down at half speed
            Vector3 _tmp = rb.velocity;
            // For example, an upward speed of 6 becomes -3; downward motion is left alone.
            _tmp.y = -_tmp.y * 0.5f;
            rb.velocity = _tmp;
        }
		// Objects above y 120 are moved back to exactly 120 on every frame they stay in the
		// trigger.
		if(_col.transform.position.y>120)
		{
			Vector3 _tmp = _col.transform.position;
			_tmp.y=120;
			_col.transform.position = _tmp;
		}
    }
}
