/*
 * A holdable touch button that scrolls the floor by -m_Speed in x on each update while held. It
 * hides itself while the progression panel is open or when little scroll remains.
 */
using UnityEngine;

public class BT_CameraScroll : Touchable {

    public float m_Speed = 0.1f;


    public static BT_CameraScroll Instance = null;
    void Start()
    {
        Instance = this;
    }
	public override void ManualUpdate () {
        if (IsHold)
        {
            FloorScrollScript.move(new Vector3(-m_Speed, 0.0f, 0.0f), false);
     
        }
        if (BT_Progression.Instance)
        {
            if (BT_Progression.Instance.isOpen)
            {
                
                GetComponent<Renderer>().enabled = false;
                GetComponent<Collider>().enabled = false;
            }
            else
            {
                // The move call with true decides visibility: if the returned x has a magnitude
                // under 0.05, the button's renderer and collider are turned off.
                if (Mathf.Abs(FloorScrollScript.move(new Vector3(-m_Speed, 0.0f, 0.0f), true).x) < 0.05f)
                {
                    GetComponent<Renderer>().enabled = false;
                    GetComponent<Collider>().enabled = false;
                }
                else
                {

                    GetComponent<Renderer>().enabled = true;
                    GetComponent<Collider>().enabled = true;
                }
            }

        }

	}
}
