/*
 * Decides which Android store the app targets. A value set through OverrideAndroidStore wins;
 * otherwise the ANDROID_STORE build preference is read, with GooglePlay as the default. Two
 * resource files are checked only to log an error when present, and they never change the answer.
 */
using System;
namespace VALROVIA.Store {
    public class ResourceBasedAndroidStoreService {
        private static string m_AndroidStore;
        public static AndroidStore GetAndroidStore() {
            if (m_AndroidStore != null) {
                // An override that names no store makes ToAndroidStore throw here, uncaught.
                UnityEngine.Debug.Log("Returning overriden value: " + m_AndroidStore);
                return ToAndroidStore(m_AndroidStore);
            }
            else {
                return IdentifyAndroidStore();
            }
        }
        private static AndroidStore IdentifyAndroidStore() {
            AndroidStore result = AndroidStore.GooglePlay;
            string storePref = string.Empty;
            // A bad preference is logged and the default is kept, because result is assigned only
            // after the conversion succeeds.
            try
            {
                if (BuildEnv.instance.ContainsPref("ANDROID_STORE")) {
                    storePref = BuildEnv.instance.GetPref("ANDROID_STORE");
                    result = ToAndroidStore(storePref);
                }
                else {
                    UnityEngine.Debug.Log("No AndroidStore found. Assuming " + result);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Couldn't read or convert storepref '" + storePref 
                    + "' to AndroidStore enum: " + e);
            }
            
            string resourcedStore = ReadResource("VALROVIA_Store/AndroidStore");
            if (resourcedStore != null)
            {
                UnityEngine.Debug.LogError("We haven't migrated the VALROVIA_Store/AndroidStore generation. Clean up");
            }
            resourcedStore = ReadResource("AndroidStore");
            if (resourcedStore != null)
            {
                UnityEngine.Debug.LogError("We haven't migrated the AndroidStore generation. Clean up");
            }
            return result;
        }
        public static void OverrideAndroidStore(string _StorePref) {
            m_AndroidStore = _StorePref;
        }
        private static AndroidStore ToAndroidStore(string _StorePref) {
            // IsDefined compares names exactly, so only a name spelled like a member passes, even
            // though Parse ignores case.
            if (Enum.IsDefined(typeof(AndroidStore), _StorePref)) {
                return (AndroidStore)Enum.Parse(typeof(AndroidStore), _StorePref, true);
            }
            else {
                throw new System.Exception(_StorePref + " not a known AndroidStore");
            }
        }
        /// <summary>
        /// Returns null when the resource is absent, otherwise its trimmed text.
        /// </summary>
        private static string ReadResource(string path) {
            UnityEngine.TextAsset resource = (UnityEngine.TextAsset)UnityEngine.Resources.Load(path);
            if (resource == null) return null;
            UnityEngine.Debug.Log("Found resource under " + path);
            return resource.text.Trim();
        }
    }
}
