/*
 * On touch, speaks the purse's coin count aloud with the WIN option.
 */
using UnityEngine;

public class BT_PinkButton : Touchable {

	[SerializeField]
	BT_Purse m_Purse;

	public override void OnTouchDown()
	{
		base.OnTouchDown();

		NbrSoundMgr.PlayNumber( m_Purse.m_NumberCoin, NbrSoundMgr.Option.WIN);
	}
}
