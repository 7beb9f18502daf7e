/*
 * Halves every block in the hit block's list, and the hit block itself, skipping blocks of value
 * 1; a value of 5 slices at 2.
 */
using System.Collections.Generic;
using UnityEngine;


public class BoardPartCut: BoardPartBase {

    public override void Action(BT_TetriBlock_Item bti)
    {
        List<BT_Generic_Item> t = bti.GetItmList();
        t.Add(bti);
        for (int i = 0; i < t.Count; i++)
        {
            BT_TetriBlock_Item b = (BT_TetriBlock_Item)t[i];
            if (b.m_Value == 1)
            {
                continue;
            }
            
            b.Slice((int)(b.m_Value / 2f));
        }
    }
}
