/*
 * Queues an instant move of a block to a fixed position, applied when the action starts.
 */
using UnityEngine;

public class Act_MoveNumb : ActionDelegate
{
    public Act_MoveNumb(BT_TetriBlock_Item m_Selected, Vector3 Pos)
    {
        StartActionEvent += () =>
        {
            m_Selected.transform.position = Pos;
        };
    }
}
