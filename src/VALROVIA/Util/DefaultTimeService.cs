/*
 * Local clock time as whole seconds counted from DateTime.MinValue, with the remainder truncated.
 */
using System;

namespace VALROVIA.Util
{
    public class DefaultTimeService : ITimeService
    {
        public long NowInSeconds()
        {
            return DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        }
    }
}
