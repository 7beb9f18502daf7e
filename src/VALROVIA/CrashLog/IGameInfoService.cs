namespace VALROVIA.CrashLog
{
    /// <summary>
    /// Game identity written into each crash report.
    /// </summary>
    public interface IGameInfoService
    {
        string GetFullProductName();
        string GetFullVersionNumber();
        string GetUserID();
    }
}
