/*
 * Visual marker for a joint between two blocks. In each LateUpdate it destroys itself if a block
 * is missing, or if neither block's CustomFixedJoint connects to the other's Rigidbody. Otherwise
 * it draws its animation on top and moves to the snap point.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class FXSnapScript : MonoBehaviour
{
    public BT_Generic_Item m_Block1;
    public BT_Generic_Item m_Block2;

    /// <summary>
    /// The snap point is the lower end of block 1: half its y scale straight down, rotated by its
    /// local rotation, then offset by its position. For example, scale y 4 at (0,10,0) with no
    /// rotation gives (0,8,0).
    /// </summary>
    public Vector3 SnapFeedBack()
    {
        Vector3 p1 = m_Block1.transform.position;
        float l1 = m_Block1.transform.localScale.y;

        Vector3 p2 = m_Block2.transform.position;
        float l2 = m_Block2.transform.localScale.y;
        Vector3 snapPos = Vector3.zero;

        snapPos = -new Vector3(0, l1 / 2, 0);
        snapPos = m_Block1.transform.localRotation * snapPos;
        snapPos += p1;

        return (snapPos);
    }
    // Update is called once per frame
    void LateUpdate()
    {
        if(m_Block1 == null || m_Block2 == null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        bool isLink = false;  
        // A link in either direction counts, so the marker survives whichever block owns the
        // joint.
        if(m_Block1.GetComponent<CustomFixedJoint>() != null && m_Block1.GetComponent<CustomFixedJoint>().connectedBody == m_Block2.GetComponent<Rigidbody>())
        {
            isLink = true;
        }
        if (m_Block2.GetComponent<CustomFixedJoint>() != null && m_Block2.GetComponent<CustomFixedJoint>().connectedBody == m_Block1.GetComponent<Rigidbody>())
        {
            isLink = true;
        }

        if(!isLink)
        {
            // Destroy is deferred to the end of the frame, so the rest of this method still runs
            // this frame.
            Destroy(this.gameObject );
        }


        FlashManager.m_Instance.ShowOnTop(GetComponentInChildren<SWF_Animation>());
        Vector3 mId= m_Block1.transform.position + m_Block2.transform.position;
        mId /= 2;
        this.transform.position = SnapFeedBack();
        Vector3 vec = (m_Block1.transform.position - m_Block2.transform.position);
        vec.Normalize();
    }
}
