/*
 * Implements StatisticService by only writing each notification as a debug log line through
 * m_Logger, instead of sending it anywhere.
 */
using System;

public class DummyStatisticsService : StatisticService
{
    /// <summary>
    /// The logger is obtained once for this type when the instance is created.
    /// </summary>
    protected Logger m_Logger = LogManager.getLogger(typeof(DummyStatisticsService));

 

    #region StatisticService

    public DummyStatisticsService()
    {
    }

    public void Init()
    {
        Log("Using Dummy Statistics Service");
    }

    public void NotifyGamePlay()
    {
        Log("PlayGame");
    }

    public void NotifyGameQuit()
    {
        Log("QuitGame");
    }

    public void NotifyCustomMetric(string _Metric, string _Group)
    {
        Log("{0} : {1}", _Group, _Metric);
    }

    public void NotifyCustomMetricValue(string _Metric, string _Group, float _Value)
    {
        Log("{0} : {1} = {2}", _Group, _Metric, _Value);
    }

    public void NotifyBuyEvent(string currency, int amount, string itemId)
    {
        Log("Achat {0} : {1} for {2}", currency, amount, itemId);
    }

    #endregion StatisticService

    #region methods
    /// <summary>
    /// The message is formatted with string.Format and then passed to m_Logger.Debug under a
    /// "STATS:" pattern. For example, NotifyCustomMetricValue("Lvl", "Design", 3) formats to
    /// "Design : Lvl = 3".
    /// </summary>
    private void Log(string _Message, params System.Object[] _Args)
    {
        string t_Message = string.Format(_Message, _Args);

        m_Logger.Debug("STATS: {0}", t_Message);
    }
    #endregion methods
}
