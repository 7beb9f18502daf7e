/*
 * Trigger slot that captures at most one TetriBlock at a time. A block resting in the trigger and
 * not being held is accepted if it fits, which sets m_AllowOnlyMove on it; otherwise it is pushed
 * away. The slot is freed when that block leaves the trigger or when Reset is called.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class OsmoseTrSlot : MonoBehaviour
{
    public int m_TenPow;
    private BT_TetriBlock_Item m_Nums;
    public BT_TetriBlock_Item Nums { get { return m_Nums; } }

    void OnTriggerStay(Collider _col)
    {
        // While a block is captured, other blocks entering the trigger are ignored rather than
        // rejected.
        if (m_Nums == null && _col.gameObject.IsTypeOf<BT_TetriBlock_Item>())
        {
            BT_TetriBlock_Item blk = _col.gameObject.GetComponent<BT_TetriBlock_Item>();
            if (!blk.IsHoldRecurs())
            {
                if (Fit(blk))
                {
                    m_Nums = blk;
                    m_Nums.m_AllowOnlyMove = true;
                }
                else
                {
                    Reject(blk);
                }
            }
        }
    }
    void OnTriggerExit(Collider _col)
    {
        if (m_Nums != null && _col.gameObject.IsTypeOf<BT_TetriBlock_Item>())
        {
            BT_TetriBlock_Item blk = _col.gameObject.GetComponent<BT_TetriBlock_Item>();
            if (blk == m_Nums)
            {
                m_Nums.m_AllowOnlyMove = false;
                m_Nums = null;
            }
        }
    }
    private bool Fit(BT_TetriBlock_Item _nums)
    {
        bool retur = true;
        // A block fits only if its root chain holds exactly one item and its m_TenPow matches this
        // slot's power.
        retur &= (_nums.GetGenericRoot().GetItmRecursivlyDOWN().Count == 1);       
        retur &= (_nums.m_TenPow == m_TenPow);
        return retur;
    }
    // Update is called once per frame
    void Update()
    {

    }
    void Reject( BT_TetriBlock_Item _nums )
    {
        // Integer Random.Range excludes its maximum, so the sideways push is from -100 to 99, with
        // a fixed upward push of 50.
        _nums.transform.GetComponent<Rigidbody>().AddForce(new Vector3(UnityEngine.Random.Range(-100,100),50,0));
    }
    public void Reset()
    {
        if(m_Nums != null)
        {
            // The captured block gets its m_AllowOnlyMove flag back before the reference is
            // dropped.
            m_Nums.m_AllowOnlyMove = false;
        }
        m_Nums = null;
    }

}
