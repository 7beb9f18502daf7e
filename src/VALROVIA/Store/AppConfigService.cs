/*
 * Loads the app config asset once from Resources and hands out copies of it.
 */
namespace VALROVIA.Store {
    public class AppConfigService : IAppConfigService {
        private AppConfig m_AppConfig;
        public AppConfigService() {
            // Throws when the asset is absent, so construction fails rather than yielding a
            // service with no config.
            m_AppConfig = (AppConfig)UnityEngine.Resources.Load(RESOURCE_PATH, typeof(AppConfig));
            if (m_AppConfig == null) {
                string oneLine = "Resources/" + RESOURCE_PATH + ".asset missing";
                throw new System.Exception(oneLine);
            }
        }
        private static string RESOURCE_PATH = "VALROVIA_Store/AppConfig";
        public AppConfig GetAppConfig() {
            // A fresh copy on each call, so callers can edit it without changing the shared asset.
            return m_AppConfig.Clone();
        }
    }
}
