// Stand-in for the GameAnalytics Unity SDK, written from src's callers (GAStatisticsService.cs).
namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start,
        Complete,
        Fail
    }
}
