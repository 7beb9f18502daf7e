/*
 * A touch button that deletes the save slot currently shown when pressed.
 */
using UnityEngine;

public class BT_TrashSlot : Touchable
{
    #region Event Based

    public override void OnTouchDown()
    {
        ScMenuSave.Inst.DeleteCurrentSlot();
    }

    #endregion

}
