// Stand-in for the Unity engine: PlayerPrefs kept in a JSON file so values survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string s_path;
        static Dictionary<string, object> s_values;

        static string DefaultPath()
        {
            var env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            if (!string.IsNullOrEmpty(env)) return env;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game", "playerprefs.json");
        }

        /// Switches the save file (values are read from it at once) (stand-in API).
        public static void UseFile(string path) { s_path = path; s_values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values is not null) return s_values;
                s_path ??= DefaultPath();
                s_values = new Dictionary<string, object>();
                try
                {
                    if (File.Exists(s_path))
                    {
                        using var doc = JsonDocument.Parse(File.ReadAllText(s_path));
                        foreach (var group in doc.RootElement.EnumerateObject())
                            foreach (var p in group.Value.EnumerateObject())
                                s_values[p.Name] = group.Name == "int" ? p.Value.GetInt32() : group.Name == "float" ? p.Value.GetSingle() : (object)p.Value.GetString();
                    }
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not read " + s_path + ": " + e.Message); }
                return s_values;
            }
        }

        public static void Save()
        {
            var groups = new Dictionary<string, Dictionary<string, object>> { ["int"] = new(), ["float"] = new(), ["string"] = new() };
            foreach (var kv in Values) groups[kv.Value is int ? "int" : kv.Value is float ? "float" : "string"][kv.Key] = kv.Value;
            try
            {
                var dir = Path.GetDirectoryName(Path.GetFullPath(s_path));
                Directory.CreateDirectory(dir);
                File.WriteAllText(s_path, JsonSerializer.Serialize(groups, new JsonSerializerOptions { WriteIndented = true }));
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not write " + s_path + ": " + e.Message); }
        }

        /// <summary>
        /// Every Set call writes the whole file at once, whereas Unity keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}
