/*
 * A board part type whose Action override does nothing when a block arrives.
 */
using UnityEngine;


public class BoardPartSub : BoardPartBase
{
    public override void Action(BT_TetriBlock_Item bti)
    {
    }
}
