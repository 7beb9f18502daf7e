/*
 * Keeps a head object over a ball, using a per-instance texture chosen by the ball's power of ten.
 * It turns the head toward the ball's last direction while the ball is held, and destroys the head
 * once the ball is gone.
 */
using UnityEngine;
//Align les heads et modifie les textures en fonction des valeurs des heads
public class PositionSync : MonoBehaviour {

    public BT_Ball_Item ball;
    public void SetupHead() {
        // The material is copied first so that changing its texture leaves other renderers sharing
        // it untouched.
        GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
        GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture2D>("Osmose/Head/osm_tete" + ball.m_TenPow);
        
    }
	void Update () {
        if(ball == null) {
            Destroy(gameObject);
            return;
        }
        var swf = ball.GetComponentInChildren<SWF_Ball>();
        transform.position = ball.transform.position + new Vector3(0, 0, swf.transform.position.z + 5f-0.001f);
        Vector3 dir = ball.LastDirection;
        dir.Normalize();
        // Atan2(x, y) measures the angle from +y, and the held rotation works out to minus that
        // angle in degrees; for example, direction (1,0) gives -90. When the ball is not held, the
        // rotation stays at 90.
        float angle = Mathf.Atan2(dir.x, dir.y);
        float value = 90;
        float actuAngle = -angle * Mathf.Rad2Deg + 90;
        if(!ball.OneIsHold()) {
            value = 90;
        }
        else {
            value = actuAngle - 90;
        }
        transform.rotation = Quaternion.Euler(0, 0, value);
    }
}
