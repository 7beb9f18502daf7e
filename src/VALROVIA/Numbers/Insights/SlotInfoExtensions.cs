/*
 * Looks up a named knowledge entry in a profile slot's map and casts it to T, throwing
 * InvalidOperationException when the map or the entry is missing; a wrong T throws
 * InvalidCastException.
 */
using System;

namespace VALROVIA.Numbers.Insights
{
    internal static class SlotInfoExtensions
    {
        public static T GetKMKnowledge<T>(this SlotMgr.SlotInfo ProfileSlotInfo, string Key) where T : KnowledgeBase
        {
            if (ProfileSlotInfo.m_KMap == null)
                throw new InvalidOperationException("null KMap");

            var knowledge = ProfileSlotInfo.m_KMap.GetKnowledge(Key);
            if (knowledge == null)
                throw new InvalidOperationException("null Knowledge " + Key);

            return (T)knowledge;
        }
    }
}
