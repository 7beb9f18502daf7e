/*
 * On touch release, runs the base handling, then calls MenuMarketMgr's SkipAccount.
 */
using UnityEngine;

public class BT_SkipAccountNow : Touchable
{
    public override void OnTouchUp()
    {
        base.OnTouchUp();
        MenuMarketMgr.Instance.SkipAccount();
    }
}
