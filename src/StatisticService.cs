/// <summary>
/// Contract for reporting play, quit, custom metrics with an optional float value, and purchases.
/// </summary>
public interface StatisticService
{
    void Init();
    void NotifyGamePlay();
    void NotifyGameQuit();
    void NotifyCustomMetric(string _Metric, string _Group);
    void NotifyCustomMetricValue(string _Metric, string _Group, float _Value);
    void NotifyBuyEvent(string currency, int amount, string itemId);
}
