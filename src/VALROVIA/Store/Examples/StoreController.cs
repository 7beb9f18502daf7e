/*
 * Example screen that shows the configured app name and store ids in input fields and passes an
 * edited copy to the store service for buying or rating.
 */
using UnityEngine.UI;

namespace VALROVIA.Store.Examples {
    public class StoreController : UnityEngine.MonoBehaviour {
        public InputField _AppNameInput;
        public InputField _IOSBundleIDInput;
        public InputField _GoogleIDInput;
        public InputField _MacOSXIDInput;
        public InputField _WinRTIDInput;
        private AppConfig m_AppConfig;
        private IStoreService _StoreService;
        private IAppConfigService _AppConfigService;
        /// <summary>
        /// AppConfigService throws here if the config asset is missing.
        /// </summary>
        void Awake() {
            _StoreService = new StoreService();
            _AppConfigService = new AppConfigService();
        }
        void Start() {
            OnResetAppConfig();
        }
        /// <summary>
        /// Reloads a fresh copy, discarding edits. Each getter call below also makes its own copy,
        /// so only m_AppConfig receives the edits.
        /// </summary>
        public void OnResetAppConfig() {
            m_AppConfig = _AppConfigService.GetAppConfig();
            _AppNameInput.text = _AppConfigService.GetAppConfig().GetAppName();
            _IOSBundleIDInput.text = _AppConfigService.GetAppConfig().GetAppIdIOS();
            _GoogleIDInput.text = _AppConfigService.GetAppConfig().GetAppIdAndroid();
            _MacOSXIDInput.text = _AppConfigService.GetAppConfig().GetAppIdOSX();
            _WinRTIDInput.text = _AppConfigService.GetAppConfig().GetAppIdWinRT();
        }
        /// <summary>
        /// Must run before each store call, since the input texts reach the config only here.
        /// </summary>
        private void UpdateAppConfig() {
            m_AppConfig.m_AppName = _AppNameInput.text;
            m_AppConfig.m_AppIdIOS = _IOSBundleIDInput.text;
            m_AppConfig.m_AppIdAndroid = _GoogleIDInput.text;
            m_AppConfig.m_AppIdOSX = _MacOSXIDInput.text;
            m_AppConfig.m_AppIdMetro = _WinRTIDInput.text;
        }
        public void OnBuy() {
            UpdateAppConfig();
            _StoreService.OpenBuyAppDialog(m_AppConfig);
        }
        public void OnRateApp() {
            UpdateAppConfig();
            _StoreService.OpenRateDialog(m_AppConfig);
        }
    }
}
