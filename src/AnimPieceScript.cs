/*
 * Flies this piece to the CoinCounter object's current position, then adds one Star to the
 * Inventory and destroys itself.
 */
using UnityEngine;

public class AnimPieceScript : MonoBehaviour
{
    Transform t;
    float m_StartTime = -1;
    Vector3 m_StartPos = Vector3.zero;

    // Use this for initialization
    void Start ()
    {
        t = GameObject.Find("CoinCounter").transform;
        m_StartTime = Time.time;
        m_StartPos = this.transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {
        float t2 = Time.time - m_StartTime;
        // Doubling gives a half-second flight: t2 reaches 1 at 0.5 s, and Lerp clamps any
        // overshoot.
        t2 *= 2;
        this.transform.position = Vector3.Lerp(m_StartPos, t.position, t2);

        if (t2 >= 1)
        {
            Inventory.Instance.Add("Star", 1);

            Object.Destroy(this.gameObject);
        }

    }
}
