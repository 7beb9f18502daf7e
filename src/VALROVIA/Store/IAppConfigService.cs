/*
 * Contract with one member, GetAppConfig, which returns an AppConfig.
 */
namespace VALROVIA.Store {
    public interface IAppConfigService {
        AppConfig GetAppConfig();
    }
}
