/*
 * Shows a bubble that follows a block while it is held and displays the block's value.
 */
using UnityEngine;

public class BulleScript : MonoBehaviour {

    public BT_Generic_Item m_Block;
    
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
       
        if (m_Block)
        {
            // The bubble destroys itself as soon as the block is gone or its animation is no
            // longer held.
            if (!m_Block.GetComponentInChildren<SWF_Animation>().ishold)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                // The value is scaled by 10 to the power m_TenPow. For example, a value of 3 with
                // m_TenPow 2 shows "300".
                float mul = Mathf.Pow(10, m_Block.m_TenPow);   
                // Placed 2.5 units to the right of and 2 units above the block.
                transform.position = m_Block.transform.position + new Vector3(2.5f, 2.0f, 0);
                GetComponentInChildren<TextMesh>().text = (m_Block.GetValueRecursivlyDOWN() * mul).ToString();
            }
            
        }
        else
        {
            DestroyImmediate(gameObject);
        }
	}
}
