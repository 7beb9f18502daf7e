/*
 * A touch button that opens the save slot ScMenuSave currently shows.
 */
using UnityEngine;

public class BT_OpenSave : Touchable
{
    #region Event Based

    public override void OnTouchUp()
    {
        ScMenuSave.Inst.OpenSave();
    }

    #endregion
}
