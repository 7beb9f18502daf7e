/*
 * Contract for a string key-value store: set, get with a fallback, check, delete and list keys.
 */
using System.Collections.Generic;

namespace VALROVIA.Persistence
{
    public interface IDataStorage
    {
        void SetString(string _key, string _value);
        string GetString(string _key, string _defaultValue);
        bool HasKey(string _key);
        void DeleteKey(string _key);
        List<string> GetAllKeys();
    }
}
