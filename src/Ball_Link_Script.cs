/*
 * Stretches and rotates a link object so it spans the two assigned balls on every frame, and
 * destroys the link once either ball is gone. When the first ball has a SWF_Ball child, the link
 * is also moved to the balls' midpoint.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class Ball_Link_Script : MonoBehaviour
{
    public BT_Ball_Item m_Ball1;
    public BT_Ball_Item m_Ball2;

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Returns the plain average of the two balls' world positions. For example, balls at (0,0,0)
    /// and (4,2,0) give (2,1,0).
    /// </summary>
    public Vector3 SnapFeedBack()
    {
        Vector3 p1 = m_Ball1.transform.position;
        Vector3 p2 = m_Ball2.transform.position;
        Vector3 mid;
        mid = new Vector3();
        mid = (p1 + p2) / 2;
        return (mid);
    }
    // Update is called once per frame
    void Update()
    {
        if ((m_Ball1 == null) || (m_Ball2 == null))
        {
            Destroy(gameObject);
            return;
        }

        SWF_Ball b = m_Ball1.GetComponentInChildren<SWF_Ball>();
        if (b != null)
        {
            // The z offset of the SWF_Ball child plus 4.999 is added to the midpoint's z, which
            // sets how deep the link is drawn.
            this.transform.position = this.SnapFeedBack() + new Vector3(0, 0, b.transform.position.z + 4.999f);
        }

        Vector3 v = (m_Ball1.transform.position - m_Ball2.transform.position);
        float l = v.magnitude;
        v.Normalize();
        // Atan2(x, y) measures the angle from the +y axis, so 90 minus it in degrees gives the
        // angle from +x. The x scale is set to the distance between the balls.
        float angle = Mathf.Atan2(v.x, v.y);
        this.transform.rotation = Quaternion.Euler(0, 0, 90f - angle * (180f / Mathf.PI));
        this.transform.localScale = new Vector3(l, 1, 1);
    }

}
