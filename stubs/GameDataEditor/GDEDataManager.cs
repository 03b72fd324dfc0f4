// Small working replacement of the Game Data Editor runtime: loads the game data and keeps saved values in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        static Dictionary<string, object> data = new Dictionary<string, object>();
        static readonly Dictionary<string, List<string>> keysBySchema = new Dictionary<string, List<string>>();
        static bool initialized;

        public static Dictionary<string, object> DataDictionary { get { return data; } }

        // Loads the JSON text asset once; item keys are indexed by their "_gdeSchema" in file order.
        public static bool Init(string resourceName)
        {
            if (initialized) return true;
            TextAsset asset = Resources.Load(resourceName) as TextAsset;
            if (asset == null) { Debug.LogError("GDE: data not found: " + resourceName); return false; }
            using (JsonDocument doc = JsonDocument.Parse(asset.text))
                data = (Dictionary<string, object>)Parse(doc.RootElement);
            keysBySchema.Clear();
            foreach (KeyValuePair<string, object> pair in data)
            {
                var item = pair.Value as Dictionary<string, object>;
                object schema;
                if (pair.Key.StartsWith("_gdeSchema_") || item == null || !item.TryGetValue("_gdeSchema", out schema)) continue;
                List<string> keys;
                if (!keysBySchema.TryGetValue((string)schema, out keys)) keysBySchema[(string)schema] = keys = new List<string>();
                keys.Add(pair.Key);
            }
            initialized = true;
            return true;
        }

        static object Parse(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Parse(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) list.Add(Parse(x));
                    return list;
                case JsonValueKind.Number:
                    int i;
                    if (e.TryGetInt32(out i)) return i;
                    return e.GetSingle();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> keys)
        {
            keys = null;
            List<string> found;
            if (schema == null || !keysBySchema.TryGetValue(schema, out found)) return false;
            keys = new List<string>(found);
            return true;
        }

        public static bool Get(string itemKey, out Dictionary<string, object> dict)
        {
            object value = null;
            if (itemKey != null) data.TryGetValue(itemKey, out value);
            dict = value as Dictionary<string, object>;
            return dict != null;
        }

        public static void ResetToDefault(string itemKey, string field) { PlayerPrefs.DeleteKey(itemKey + "_" + field); }

        public static int GetInt(string key, int dflt) { return PlayerPrefs.GetInt(key, dflt); }
        public static float GetFloat(string key, float dflt) { return PlayerPrefs.GetFloat(key, dflt); }
        public static bool GetBool(string key, bool dflt) { return PlayerPrefs.GetInt(key, dflt ? 1 : 0) != 0; }
        public static string GetString(string key, string dflt) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : dflt; }

        public static Color GetColor(string key, Color dflt)
        {
            if (!PlayerPrefs.HasKey(key)) return dflt;
            string[] parts = PlayerPrefs.GetString(key).Split(',');
            float[] c = new float[4];
            if (parts.Length != 4) return dflt;
            for (int i = 0; i < 4; i++)
                if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out c[i])) return dflt;
            return new Color(c[0], c[1], c[2], c[3]);
        }

        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value ?? string.Empty); }

        public static void SetColor(string key, Color value)
        {
            float[] c = { value.r, value.g, value.b, value.a };
            PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(c, f => f.ToString("R", CultureInfo.InvariantCulture))));
        }

        // A reference to another item is saved as that item's key.
        public static T GetCustom<T>(string key, T dflt) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key)) return dflt;
            string itemKey = PlayerPrefs.GetString(key);
            if (dflt != null && itemKey == dflt.Key) return dflt;
            T value;
            data.TryGetCustom(itemKey, out value);
            return value;
        }

        public static void SetCustom<T>(string key, T value) where T : IGDEData
        {
            if (value == null) PlayerPrefs.DeleteKey(key);
            else PlayerPrefs.SetString(key, value.Key);
        }

        // A list of items is saved as their keys joined by commas.
        public static List<T> GetCustomList<T>(string key, List<T> dflt) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key)) return dflt;
            return LoadItems<T>(PlayerPrefs.GetString(key).Split(',', StringSplitOptions.RemoveEmptyEntries));
        }

        // Each item key loaded from the game data as a fresh record, in order.
        internal static List<T> LoadItems<T>(System.Collections.IEnumerable itemKeys) where T : IGDEData, new()
        {
            var list = new List<T>();
            foreach (object itemKey in itemKeys)
            {
                T item;
                data.TryGetCustom(itemKey as string, out item);
                list.Add(item);
            }
            return list;
        }

        public static void SetCustomList<T>(string key, List<T> list) where T : IGDEData
        {
            PlayerPrefs.SetString(key, list == null ? string.Empty : string.Join(",", list.ConvertAll(x => x.Key)));
        }
    }
}
