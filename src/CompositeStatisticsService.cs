/*
 * Forwards every StatisticService call to each registered service, in the order the services were
 * added, so several backends can be driven through one object. A service added after Init has run
 * does not receive Init from this composite.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompositeStatisticsService : StatisticService
{
    /// <summary>
    /// Entries are kept in insertion order and are never removed.
    /// </summary>
    private List<StatisticService> m_Statistics = new List<StatisticService>();

    #region StatisticService

    public CompositeStatisticsService()
    {
    }

    /// <summary>
    /// Duplicates are not filtered, so a service added twice receives every call twice.
    /// </summary>
    public void AddStatisticsService(StatisticService ss)
    {
        m_Statistics.Add(ss);
    }

    public void Init()
    {
        foreach (StatisticService ss in m_Statistics)
        {
            ss.Init();
        }
    }

    public void NotifyGamePlay()
    {
        foreach (StatisticService ss in m_Statistics)
        {
            ss.NotifyGamePlay();
        }
    }

    public void NotifyGameQuit()
    {
        foreach (StatisticService ss in m_Statistics)
        {
            ss.NotifyGameQuit();
        }
    }

    public void NotifyCustomMetric(string _Metric, string _Group)
    {
        foreach (StatisticService ss in m_Statistics)
        {
            ss.NotifyCustomMetric(_Metric, _Group);
        }
    }

    public void NotifyCustomMetricValue(string _Metric, string _Group, float _Value)
    {
        foreach (StatisticService ss in m_Statistics)
        {
            ss.NotifyCustomMetricValue(_Metric, _Group, _Value);
        }
    }

	/// <summary>
	/// Each purchase is passed unchanged to every service, so each backend records it once.
	/// </summary>
	public void NotifyBuyEvent(string currency, int amount, string itemId) 
    {
		foreach (StatisticService ss in m_Statistics)
        {
			ss.NotifyBuyEvent(currency, amount, itemId);
		}
	}

    #endregion StatisticService
}
