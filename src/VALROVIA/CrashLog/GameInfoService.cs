namespace VALROVIA.CrashLog
{
    /// <summary>
    /// Game identity for the crash reports, from what the build env, the app config and the app
    /// info manager already hold.
    /// </summary>
    public class GameInfoService : IGameInfoService
    {
        public string GetFullProductName()
        {
            return GameMgr.m_Instance.m_AppConfService.GetAppConfig().GetProductFullName();
        }

        public string GetFullVersionNumber()
        {
            return BuildEnv.instance.GetFullVersionNumber();
        }

        public string GetUserID()
        {
            return GameMgr.m_Instance.m_AppInfoMgr.CurrentUserID;
        }
    }
}
