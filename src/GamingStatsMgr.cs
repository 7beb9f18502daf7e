/*
 * Lazily created singleton that forwards game statistics to a composite service. On its first
 * call, GetInstance creates a persistent GameObject carrying the manager. It then fills a
 * CompositeStatisticsService with a GameAnalytics service when tracking is enabled in preferences,
 * and in the editor with a dummy service when the analytics manager asks for one, and calls Init
 * on it. Every logging method passes its arguments straight to that service.
 */
using UnityEngine;


/// <summary>
/// Manager a instancier pour les statistics.
/// 
/// Pourrait être déplacé dans un fw général
/// 
/// </summary>
public class GamingStatsMgr : MonoBehaviour
{
	static GamingStatsMgr m_Instance;
	
	StatisticService m_StatisticsService;
	
    GamingStatsMgr()
    {
    }
	
	static void Instantiate()
	{
		GameObject go = new GameObject( "gamingStatsMgr");
		// Kept across scene loads so the single instance and its services survive level changes.
		DontDestroyOnLoad( go);
		
		m_Instance = go.AddComponent<GamingStatsMgr>();
		m_Instance.m_StatisticsService = InstantiateStatisticsService();
        m_Instance.m_StatisticsService.Init();
	}
	
	static StatisticService InstantiateStatisticsService ()
	{
		CompositeStatisticsService service = new CompositeStatisticsService ();
		
		if (PrefMgr.GameTrackingEnabled())
		{
			// add more stats services here

            // GA !
            GAStatisticsService GAstats = new GAStatisticsService();
			service.AddStatisticsService( GAstats);
		}
		
		// Reads GameMgr.m_Instance, so GameMgr must exist when the manager is first requested.
		if (Application.isEditor && GameMgr.m_Instance.m_AnalyticsMgr.m_ShowDummyAnalytics)
			service.AddStatisticsService(new DummyStatisticsService());
		
		return service;
	}
	
    public static GamingStatsMgr GetInstance()
    {
		if (m_Instance == null)
		{
            Instantiate();
		}
        return m_Instance;
    }

    #region Api
    public void NotifyGamePlay()
    {
        m_StatisticsService.NotifyGamePlay();
    }
    #endregion
	
	#region Global Api
	
	// Le LogCustom comme une méthode.
	public void LogCustomValue( string _Name, string _Group, float _Value)
	{
		m_StatisticsService.NotifyCustomMetricValue( _Name, _Group, _Value);
	}
	
	public void LogCustom( string _Name, string _Group)
	{
		m_StatisticsService.NotifyCustomMetric( _Name, _Group);
	}
	
	public void LogBuyEvent(string currency, int amount, string itemId) 
	{
		m_StatisticsService.NotifyBuyEvent(currency, amount, itemId);
	}
 	#endregion
}
