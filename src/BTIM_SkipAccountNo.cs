/*
 * Skip-account button that hides the error box, records a SkipAccount analytics event and advances
 * MenuMarketMgr from this object.
 */
using UnityEngine;

public class BTIM_SkipAccountNo : Touchable
{
	public ErrorMessageBox m_ErrorMessage;
		
	public override void OnTouchUp ()
	{
		m_ErrorMessage.Hide();
		GameMgr.m_Instance.m_AnalyticsMgr.SendEvent ("SkipAccount");
	
		MenuMarketMgr.Instance.Next(gameObject);
	}
}
