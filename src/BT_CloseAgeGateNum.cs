/*
 * Closes the number gate without running its callback and reports the level as failed. Pressing
 * Escape during ManualUpdate does the same.
 */
using UnityEngine;

public class BT_CloseAgeGateNum : Touchable
{
    [SerializeField] AgeGatePopUpNum m_AgeGate;

    override public void OnTouchUp()
	{
		base.OnTouchUp();
		m_AgeGate.Reset();
        GameMgr.m_Instance.m_AnalyticsMgr.FailCurrentLevel();
    }

    override public void ManualUpdate()
    {
        if( Input.GetKeyDown( KeyCode.Escape) )
        {
            OnTouchUp();
        }
    }
}
