// Small working replacement of the Game Data Editor runtime: typed reads from a data dictionary.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        // A missing key, a null dictionary or a value of the wrong kind gives the type default and false.
        static bool TryGet<TKey, TValue, T>(Dictionary<TKey, TValue> dict, TKey key, out T value, Func<object, T> convert)
        {
            value = default(T);
            TValue raw;
            if (dict == null || key == null || !dict.TryGetValue(key, out raw) || raw == null) return false;
            try { value = convert(raw); return true; }
            catch (Exception) { value = default(T); return false; }
        }

        static readonly IFormatProvider inv = CultureInfo.InvariantCulture;

        public static bool TryGetBool<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, out bool value)
        { return TryGet(dict, key, out value, o => Convert.ToBoolean(o, inv)); }

        public static bool TryGetInt<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, out int value)
        { return TryGet(dict, key, out value, o => Convert.ToInt32(o, inv)); }

        public static bool TryGetFloat<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, out float value)
        { return TryGet(dict, key, out value, o => Convert.ToSingle(o, inv)); }

        public static bool TryGetString<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, out string value)
        { return TryGet(dict, key, out value, o => Convert.ToString(o, inv)); }

        // A colour is an object {"r":..,"g":..,"b":..,"a":..} with parts 0..1 (alpha 1 when left out).
        public static bool TryGetColor<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, out Color value)
        {
            return TryGet(dict, key, out value, o =>
            {
                var c = (Dictionary<string, object>)o;
                float r, g, b, a;
                c.TryGetFloat("r", out r); c.TryGetFloat("g", out g); c.TryGetFloat("b", out b);
                if (!c.TryGetFloat("a", out a)) a = 1f;
                return new Color(r, g, b, a);
            });
        }

        // Always a fresh record: the item's data when the key is there, then its saved values.
        public static bool TryGetCustom<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out T value) where T : IGDEData, new()
        {
            value = new T();
            TValue raw;
            if (dict != null && key != null && dict.TryGetValue(key, out raw))
            {
                value.LoadFromDict(key.ToString(), raw as Dictionary<string, object>);
                return true;
            }
            value.LoadFromSavedData(key == null ? null : key.ToString());
            return false;
        }

        // The value is a list of item keys; each item is loaded from the whole game data.
        public static bool TryGetCustomList<TKey, TValue, T>(this Dictionary<TKey, TValue> dict, TKey key, out List<T> value) where T : IGDEData, new()
        {
            value = null;
            TValue raw;
            if (dict == null || key == null || !dict.TryGetValue(key, out raw)) return false;
            var keys = raw as System.Collections.IEnumerable;
            if (keys == null || raw is string) return false;
            value = GDEDataManager.LoadItems<T>(keys);
            return true;
        }
    }
}
