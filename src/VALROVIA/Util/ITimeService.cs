/*
 * Contract reporting the current time as a long count of seconds.
 */
namespace VALROVIA.Util
{
    public interface ITimeService
    {
        long NowInSeconds();
    }
}
