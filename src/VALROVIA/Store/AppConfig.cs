/*
 * Asset holding the app's display names and per-store app ids, read through its getter methods.
 */
using UnityEngine;

namespace VALROVIA.Store {
    public class AppConfig : ScriptableObject, IApp {
        public string m_AppName;
        public string m_ProductFullName;
        public string m_StandardProductFullName;
        public string m_ProductId;
        public string m_ShortProductName;
        public string m_AppIdIOS;
        public string m_AppIdOSX;
        /// <summary>
        /// Returned by GetAppIdWinRT.
        /// </summary>
        public string m_AppIdMetro;
        public string m_AppIdAndroid;
        public string GetAppName() {
            return m_AppName;
        }
        public string GetProductFullName()
        {
            return m_ProductFullName;
        }

        public string GetStandardProductFullName()
        {
            return m_StandardProductFullName;
        }
        public string GetAppIdIOS() {
            return m_AppIdIOS;
        }
        public string GetAppIdAndroid() {
            return m_AppIdAndroid;
        }
        public string GetAppIdOSX() {
            return m_AppIdOSX;
        }
        public string GetAppIdWinRT() {
            return m_AppIdMetro;
        }
        /// <summary>
        /// Shallow copy. All fields are strings, so changing a field on the copy leaves this asset
        /// unchanged.
        /// </summary>
        public AppConfig Clone() {
            return (AppConfig)MemberwiseClone();
        }
    }
}
