// Stand-in for the GameAnalytics Unity SDK, written from src's callers (GAStatisticsService.cs).
// Nothing is sent over the network: each class keeps the arguments of every event it is given.
using System.Collections.Generic;

namespace GameAnalyticsSDK.Events
{
    public static class GA_Design
    {
        /// <summary>
        /// One entry per event: { eventName } or { eventName, value }.
        /// </summary>
        public static readonly List<object[]> Events = new List<object[]>();

        public static void NewEvent(string eventName)
        {
            Events.Add(new object[] { eventName });
        }

        public static void NewEvent(string eventName, float value)
        {
            Events.Add(new object[] { eventName, value });
        }
    }

    public static class GA_Business
    {
        /// <summary>
        /// One entry per event: { currency, amount, itemType, itemId, cartType }.
        /// </summary>
        public static readonly List<object[]> Events = new List<object[]>();

        public static void NewEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Events.Add(new object[] { currency, amount, itemType, itemId, cartType });
        }
    }

    public static class GA_Progression
    {
        /// <summary>
        /// One entry per event: { status, progression01[, progression02[, progression03]], score }.
        /// </summary>
        public static readonly List<object[]> Events = new List<object[]>();

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            Events.Add(new object[] { progressionStatus, progression01, score });
        }

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Events.Add(new object[] { progressionStatus, progression01, progression02, score });
        }

        public static void NewEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            Events.Add(new object[] { progressionStatus, progression01, progression02, progression03, score });
        }
    }
}
