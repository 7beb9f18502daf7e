/*
 * Clicking steps the linked item warp's selection by m_Increment.
 */
using UnityEngine;

public class BT_ToolBox_ItemSelector : MonoBehaviour
{
    public BT_ToolBox_ItemWarp m_ItemWarp;
    public int m_Increment;

    void OnMouseDown ()
    {
        m_ItemWarp.IncrmentIndex(m_Increment);
    }
}
