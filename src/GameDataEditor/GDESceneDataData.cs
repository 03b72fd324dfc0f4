/*
 * Holds one map's saved unlock flag, which SceneSelect reads to show or hide that map's lock.
 * Loading takes the value from the data dictionary first, then from saved data under the key plus
 * "_isunlcok", with the dictionary value as the fallback. Setting the flag saves it at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
namespace GameDataEditor
{
    [System.Serializable]
    public class GDESceneDataData : IGDEData
    {
        [SerializeField]
        private bool _isunlcok;

        public GDESceneDataData()
        {
            _key = string.Empty;
        }

        public GDESceneDataData(string key)
        {
            _key = key;
        }

        private static string isunlcokKey = "isunlcok";

        public bool isunlcok
        {
            get { return _isunlcok; }
            set
            {
                // An unchanged value skips the save, so assigning it again stores nothing.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dictionary leaves the current value as the fallback for the saved read.
            if (dict != null)
                dict.TryGetBool(isunlcokKey, out _isunlcok);
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
        }

        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // After the saved flag is dropped, the default is read back from the dictionary.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }

        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // This goes through the saved read again, which now finds nothing and keeps the
            // default.
            LoadFromDict(_key, dict);
        }
    }
}
