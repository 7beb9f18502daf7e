/*
 * On release, opens the age gate with the "StartGame" key and opens the account proposal only from
 * its success callback.
 */
using UnityEngine;

public class BT_ProposeAccount : Touchable
{
    public AgeGatePopUp m_AgeGate = null;
    public override void OnTouchUp()
    {
        base.OnTouchUp();
        m_AgeGate.Open(()=>{
            MenuMarketMgr.Instance.OpenProposeAccount();  
        }, "StartGame");
       
    }

}
