/*
 * On touch down, resets the current user ID, deletes all stored data and loads the ScIntroMarket
 * scene.
 */
using UnityEngine;

public class BT_Unlog : Touchable
{
    public override void OnTouchDown()
    {
        base.OnTouchDown();
        GameMgr.m_Instance.m_AppInfoMgr.SetCurrentUserID("");
        GameMgr.m_Instance.m_DataStorer.DeleteAll();
        ScLoading.LoadLevel("ScIntroMarket");

    }
}
