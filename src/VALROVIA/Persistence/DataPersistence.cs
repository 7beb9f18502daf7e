/*
 * Key-value string storage on Unity PlayerPrefs, with every key prefixed. It also keeps a list of
 * the keys it has written, stored in PlayerPrefs under the prefixed name KEYS_DATA and joined with
 * '+'. Writes and deletes reload that list before changing it and save it back afterwards, so
 * instances on one prefix share it. The static SaveData and LoadData go through one shared
 * instance on the default prefix.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace VALROVIA.Persistence
{
    public class DataPersistence : IDataStorage
    {
        private string m_Prefix;
        private List<string> m_LKeys = new List<string>();
        /// <summary>
        /// A user key with this same name would overwrite the key list. A key that contains '+' is
        /// split into several entries when the list is reloaded.
        /// </summary>
        private string m_KeyPrefixRepo = "KEYS_DATA";

        public DataPersistence(string _prefix = "VALROVIA_DATA/")
        {
            m_Prefix = _prefix;
            LoadKeys();
        }
		
		/// <summary>
		/// Shared instance behind the static SaveData and LoadData.
		/// </summary>
		private static DataPersistence m_Instance = new DataPersistence("VALROVIA_DATA/");
		public static void SaveData(string path, string data)
		{
			m_Instance.SetString(path, data);
		}
		
		public static string LoadData(string path)
		{
			// Returns an empty string when the path was never saved.
			return m_Instance.GetString(path, string.Empty);
		}

        #region IDataStorage

        public void SetString(string _key, string _value)
        {
            // For example, "MusicVolume" is stored as "VALROVIA_DATA/MusicVolume" on the default
            // prefix.
            PlayerPrefs.SetString(Prefix(_key), _value);
            // Other instances on the same prefix write the same key list, so it is read back first.
            LoadKeys();
            if (!m_LKeys.Contains(_key))
            {
                m_LKeys.Add(_key);
                SaveKeys();
            }
        }

        public string GetString(string _key, string _defaultValue = "")
        {
            return PlayerPrefs.GetString(Prefix(_key), _defaultValue);
        }

        public bool HasKey(string _key)
        {
            return PlayerPrefs.HasKey(Prefix(_key));
        }

        public void DeleteKey(string _key)
        {
            if (HasKey(_key))
            {
                // Reloading first keeps keys that other instances added since this one last read
                // the list.
                LoadKeys();
                PlayerPrefs.DeleteKey(Prefix(_key));
                m_LKeys.Remove(_key);
                SaveKeys();
            }
        }

        public void DeleteAll()
        {
            // PlayerPrefs.DeleteAll removes every entry, including those under other prefixes.
            PlayerPrefs.DeleteAll();
            m_LKeys.Clear();
            SaveKeys();
        }

        public List<string> GetAllKeys()
        {
            List<string> retKeys = new List<string>();
            LoadKeys();
            // Returns a copy, so callers cannot change the internal list.
            retKeys.AddRange(m_LKeys);
            return retKeys;
        }

        #endregion

        #region Private Methode
        private string Prefix(string _key)
        {
            return m_Prefix + _key;
        }

        private void SaveKeys()
        {
            PlayerPrefs.SetString(Prefix(m_KeyPrefixRepo), string.Join("+", m_LKeys.ToArray()));
        }

        private void LoadKeys()
        {
            // Clearing first makes a reload replace the list instead of appending to it.
            m_LKeys.Clear();
            if(PlayerPrefs.HasKey(Prefix(m_KeyPrefixRepo)))
            {

                string cutKeys = PlayerPrefs.GetString(Prefix(m_KeyPrefixRepo));
                m_LKeys.AddRange(cutKeys.Split(new char[] { '+' }).ToList());
            }        
        }
        #endregion
    }

}
