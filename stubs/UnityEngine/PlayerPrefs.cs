// Stand-in for the Unity engine's PlayerPrefs: kept in PlayerPrefs.json under Application.persistentDataPath,
// read on first use (a missing or unreadable file is empty, as on the engine), written on every set.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // values are stored as "i:123" or "s:text"
        internal static Dictionary<string, string> s_values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    try { s_values = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)); }
                    catch (Exception) { }
                    s_values = s_values ?? new Dictionary<string, string>();
                }
                return s_values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Each set rewrites the whole file at once in this stub. Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_values, Formatting.Indented));
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out string v) && v.StartsWith("i:") && int.TryParse(v.Substring(2), out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) =>
            Values.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static bool HasKey(string key) => Values.ContainsKey(key);
    }
}
