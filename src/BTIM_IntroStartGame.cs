/*
 * On touch release, asks the menu market manager to advance, passing this button's object.
 */
using UnityEngine;

public class BTIM_IntroStartGame : Touchable {
	public override void OnTouchUp() {
		MenuMarketMgr.Instance.Next(gameObject);
	}
}
