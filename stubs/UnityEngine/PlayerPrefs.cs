// Stand-in for the Unity engine API used by src: PlayerPrefs. Not the engine: the values live in a
// JSON file of the run's folder (EngineHost.Reset), written by Save and at the end of each frame
// when something changed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// This stub has no SetInt, GetInt, SetFloat or GetFloat, which Unity provides. Int and float
    /// entries only come from the file read by Open, count for HasKey, and are written back
    /// unchanged by Save.
    /// </summary>
    public sealed class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static string s_File;
        static bool s_Dirty;

        // Reads the file of the new run (missing file: nothing stored).
        internal static void Open(string file)
        {
            s_Values.Clear();
            s_Dirty = false;
            s_File = file;
            if (file == null || !File.Exists(file)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                foreach (JsonProperty prop in doc.RootElement.EnumerateObject())
                {
                    string type = prop.Value.GetProperty("type").GetString();
                    JsonElement v = prop.Value.GetProperty("value");
                    if (type == "int") s_Values[prop.Name] = v.GetInt32();
                    else if (type == "float") s_Values[prop.Name] = v.GetSingle();
                    else s_Values[prop.Name] = v.GetString();
                }
            }
        }

        internal static void SaveIfDirty()
        {
            if (s_Dirty) Save();
        }

        public static void Save()
        {
            s_Dirty = false;
            if (s_File == null) return;
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    foreach (KeyValuePair<string, object> kv in s_Values)
                    {
                        w.WriteStartObject(kv.Key);
                        if (kv.Value is int)
                        {
                            w.WriteString("type", "int");
                            w.WriteNumber("value", (int)kv.Value);
                        }
                        else if (kv.Value is float)
                        {
                            w.WriteString("type", "float");
                            w.WriteNumber("value", (float)kv.Value);
                        }
                        else
                        {
                            w.WriteString("type", "string");
                            w.WriteString("value", (string)kv.Value);
                        }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(s_File)));
                File.WriteAllText(s_File, Encoding.UTF8.GetString(ms.ToArray()));
            }
        }

        static void Set(string key, object value)
        {
            s_Values[key] = value;
            s_Dirty = true;
        }

        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        // A key holding another type answers the default, as in the engine.
        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (s_Values.Remove(key)) s_Dirty = true;
        }

        public static void DeleteAll()
        {
            s_Values.Clear();
            s_Dirty = true;
        }
    }
}
