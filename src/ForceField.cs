/*
 * Applies a constant force to each rigidbody staying in the trigger. Start flips the force when
 * the camera lies left of the collider's centre, so the push points toward the camera's side.
 */
using UnityEngine;

public class ForceField : MonoBehaviour {
    public BoxCollider m_BoxColliderMinMax;
    public BoxCollider m_BoxColliderMe;
    public Vector3 m_Force = new Vector3(2, 0, 0);
    void Start () {
        float meMin = transform.position.x + m_BoxColliderMe.center.x * m_BoxColliderMinMax.transform.localScale.x;

        if(Camera.main.transform.position.x < meMin) {
            m_Force = -m_Force;
        }
    }

    void OnTriggerStay(Collider _col) {
        if(_col.GetComponent<Rigidbody>()) {
            _col.GetComponent<Rigidbody>().AddForce(m_Force);
        }
    }
}
