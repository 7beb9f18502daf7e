using UnityEngine;
using VALROVIA.Store;


/// <summary>
/// Thin wrapper over an IStoreService. It checks whether this app, taken from IAppConfigService, or
/// another app is on the store. It opens rating or purchase dialogs and logs each open as a button
/// use, tagged "RateApp" or "MoreGame:" plus the app name.
/// </summary>
public class  RateApp 
{
	private IStoreService m_StoreService;
	private IAppConfigService m_AppConfService;
	
	public RateApp(IStoreService _stS,  IAppConfigService _iAppS)
	{
		m_StoreService = _stS;
		m_AppConfService = _iAppS;
	}
	
	public bool CanShowRateApp()
	{
		return m_StoreService.IsOnStore(m_AppConfService.GetAppConfig());
	}

	public bool CanBuyApp(IApp _App)
	{
		return m_StoreService.IsOnStore(_App);
	}
		
	public void OpenRateDialog()
	{
		m_StoreService.OpenRateDialog(m_AppConfService.GetAppConfig());
		GameMgr.m_Instance.m_AnalyticsMgr.UseAButton("RateApp");
	}
	
	public void OpenBuyAppDialog(IApp _App)
	{
		m_StoreService.OpenBuyAppDialog(_App);
        GameMgr.m_Instance.m_AnalyticsMgr.UseAButton("MoreGame:" + _App.GetAppName());

	}
	
}
