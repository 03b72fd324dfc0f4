using System;
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// One level's record. Every setter writes its value through to saved data under "&lt;item
    /// key&gt;_&lt;field key&gt;". For example, key "level3" and hp give "level3_hp". The static
    /// field keys are shared by all instances, and changing one would leave values saved under the
    /// old name unread.
    /// </summary>
    [Serializable] // allow to be shown in the inspector
    public class GDELevelDataData : IGDEData
    {
        /// <summary>
        /// An instance made this way saves under "_&lt;field&gt;" until LoadFromDict or
        /// LoadFromSavedData sets the real key. Setters used before that write to the wrong saved
        /// entry.
        /// </summary>
        public GDELevelDataData()
        {
            // make sure the _key is empty string by default
            _key = string.Empty;
        }

        // constructor that takes a key
        public GDELevelDataData(string key)
        {
            // The key is stored as given. A null key joins as an empty string, so saved names
            // become "_<field>".
            _key = key;
        }

        [SerializeField]
        private bool _isunlcok;
        /// <summary>
        /// This key string is part of the stored name, both in the data dictionary and in saved
        /// data. Renaming it to fix the spelling would orphan existing saves.
        /// </summary>
        private static string isunlcokKey = "isunlcok";

        [SerializeField]
        private int _unlockMoney;
        private static string unlockMoneyKey = "unlockMoney";

        [SerializeField]
        private int _thief;
        private static string thiefKey = "thief";

        [SerializeField]
        private int _hp;
        private static string hpKey = "hp";

        [SerializeField]
        private int _nowStars;
        private static string nowStarsKey = "nowStars";

        [SerializeField]
        private int _money;
        private static string moneyKey = "money";

        [SerializeField]
        private float _Time;
        private static string TimeKey = "Time";

        /// <summary>
        /// g3st, g2st and g1st are float thresholds kept next to Time and best. Only the names
        /// suggest they map to star ratings; this class does not compare them.
        /// </summary>
        [SerializeField]
        private float _g3st;
        private static string g3stKey = "g3st";

        [SerializeField]
        private float _g2st;
        private static string g2stKey = "g2st";

        [SerializeField]
        private float _g1st;
        private static string g1stKey = "g1st";

        [SerializeField]
        private float _best;
        private static string bestKey = "best";

        [SerializeField]
        private string _showName;
        private static string showNameKey = "showName";

        [SerializeField]
        private string _belongscene;
        private static string belongsceneKey = "belongscene";


        /// <summary>
        /// This setter and all the others below save only when the value really changes, so setting
        /// the same value again does not write.
        /// </summary>
        public bool isunlcok
        { 
            get { return _isunlcok; }
            set
            {
                // check if the value is different
                if (_isunlcok != value)
                {
                    // set the value and save it
                    _isunlcok = value;
                    // The saved name is built from the current _key each time, so the key must be
                    // set before any setter runs.
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }

        public int unlockMoney
        { 
            get { return _unlockMoney; }
            set
            {
                // check if the value is different
                if (_unlockMoney != value)
                {
                    // set the value and save it
                    _unlockMoney = value;
                    GDEDataManager.SetInt(_key + "_" + unlockMoneyKey, _unlockMoney);
                }
            }
        }

        public int thief
        { 
            get { return _thief; }
            set
            {
                // check if the value is different
                if (_thief != value)
                {
                    // set the value and save it
                    _thief = value;
                    GDEDataManager.SetInt(_key + "_" + thiefKey, _thief);
                }
            }
        }

        public int hp
        { 
            get { return _hp; }
            set
            {
                // check if the value is different
                if (_hp != value)
                {
                    // set the value and save it
                    _hp = value;
                    GDEDataManager.SetInt(_key + "_" + hpKey, _hp);
                }
            }
        }

        public int nowStars
        { 
            get { return _nowStars; }
            set
            {
                // check if the value is different
                if (_nowStars != value)
                {
                    // set the value and save it
                    _nowStars = value;
                    GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
                }
            }
        }

        public int money
        { 
            get { return _money; }
            set
            {
                // check if the value is different
                if (_money != value)
                {
                    // set the value and save it
                    _money = value;
                    GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }

        /// <summary>
        /// The float setters compare with exact !=, so any tiny change in value counts as different
        /// and is saved.
        /// </summary>
        public float Time
        { 
            get { return _Time; }
            set
            {
                // check if the value is different
                if (_Time != value)
                {
                    // set the value and save it
                    _Time = value;
                    GDEDataManager.SetFloat(_key + "_" + TimeKey, _Time);
                }
            }
        }

        public float g3st
        { 
            get { return _g3st; }
            set
            {
                // check if the value is different
                if (_g3st != value)
                {
                    // set the value and save it
                    _g3st = value;
                    GDEDataManager.SetFloat(_key + "_" + g3stKey, _g3st);
                }
            }
        }

        public float g2st
        { 
            get { return _g2st; }
            set
            {
                // check if the value is different
                if (_g2st != value)
                {
                    // set the value and save it
                    _g2st = value;
                    GDEDataManager.SetFloat(_key + "_" + g2stKey, _g2st);
                }
            }
        }

        public float g1st
        { 
            get { return _g1st; }
            set
            {
                // check if the value is different
                if (_g1st != value)
                {
                    // set the value and save it
                    _g1st = value;
                    GDEDataManager.SetFloat(_key + "_" + g1stKey, _g1st);
                }
            }
        }

        public float best
        { 
            get { return _best; }
            set
            {
                // check if the value is different
                if (_best != value)
                {
                    // set the value and save it
                    _best = value;
                    GDEDataManager.SetFloat(_key + "_" + bestKey, _best);
                }
            }
        }

        /// <summary>
        /// For strings, != compares content, so setting an equal string does not save. Null counts
        /// as a value, so going from a string to null does save.
        /// </summary>
        public string showName
        { 
            get { return _showName; }
            set
            {
                // check if the value is different
                if (_showName != value)
                {
                    // set the value and save it
                    _showName = value;
                    GDEDataManager.SetString(_key + "_" + showNameKey, _showName);
                }
            }
        }

        public string belongscene
        { 
            get { return _belongscene; }
            set
            {
                // check if the value is different
                if (_belongscene != value)
                {
                    // set the value and save it
                    _belongscene = value;
                    GDEDataManager.SetString(_key + "_" + belongsceneKey, _belongscene);
                }
            }
        }


        /// <summary>
        /// Load order matters. Dictionary defaults go in first, then LoadFromSavedData replaces any
        /// of them that have a saved value. If the steps were swapped, defaults would overwrite the
        /// player's progress.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // first set the _key
            _key = dataKey;

            // if the dict is null, then just load from saved data
            if (dict == null)
            {
                // If there is no dictionary, the current field values act as the fallbacks for any
                // value that was never saved.
                LoadFromSavedData(dataKey);
            }
            else
            {
                // When a key is missing from the dictionary, what happens to the field depends on
                // TryGet's out behavior. The field may lose the value it had before.
                DictionaryExtensions.TryGetBool(dict, isunlcokKey, out _isunlcok);
                DictionaryExtensions.TryGetInt(dict, unlockMoneyKey, out _unlockMoney);
                DictionaryExtensions.TryGetInt(dict, thiefKey, out _thief);
                DictionaryExtensions.TryGetInt(dict, hpKey, out _hp);
                DictionaryExtensions.TryGetInt(dict, nowStarsKey, out _nowStars);
                DictionaryExtensions.TryGetInt(dict, moneyKey, out _money);
                DictionaryExtensions.TryGetFloat(dict, TimeKey, out _Time);
                DictionaryExtensions.TryGetFloat(dict, g3stKey, out _g3st);
                DictionaryExtensions.TryGetFloat(dict, g2stKey, out _g2st);
                DictionaryExtensions.TryGetFloat(dict, g1stKey, out _g1st);
                DictionaryExtensions.TryGetFloat(dict, bestKey, out _best);
                DictionaryExtensions.TryGetString(dict, showNameKey, out _showName);
                DictionaryExtensions.TryGetString(dict, belongsceneKey, out _belongscene);
                // Saved values win over the dictionary defaults that were just read.
                LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Every Get passes the field's current value as the default, so a value with no saved
        /// entry keeps what the field already holds.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            // first set the _key
            _key = dataKey;
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
            _unlockMoney = GDEDataManager.GetInt(_key + "_" + unlockMoneyKey, _unlockMoney);
            _thief = GDEDataManager.GetInt(_key + "_" + thiefKey, _thief);
            _hp = GDEDataManager.GetInt(_key + "_" + hpKey, _hp);
            _nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey, _nowStars);
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
            _Time = GDEDataManager.GetFloat(_key + "_" + TimeKey, _Time);
            _g3st = GDEDataManager.GetFloat(_key + "_" + g3stKey, _g3st);
            _g2st = GDEDataManager.GetFloat(_key + "_" + g2stKey, _g2st);
            _g1st = GDEDataManager.GetFloat(_key + "_" + g1stKey, _g1st);
            _best = GDEDataManager.GetFloat(_key + "_" + bestKey, _best);
            _showName = GDEDataManager.GetString(_key + "_" + showNameKey, _showName);
            _belongscene = GDEDataManager.GetString(_key + "_" + belongsceneKey, _belongscene);
        }

        /// <summary>
        /// Each Reset_ clears just one saved value, then reads the default back from the item's
        /// data. The field is written directly, not through the setter, so the reset does not save
        /// again.
        /// </summary>
        public void Reset_isunlcok()
        {
            // reset the isunlcok data
            GDEDataManager.ResetToDefault(_key, isunlcokKey);

            // update the isunlcok field
            Dictionary<string, object> retrievedData;
            // The field is refreshed from the data dictionary and not from saved values, because
            // the saved entry was just reset.
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetBool(retrievedData, isunlcokKey, out _isunlcok);
        }

        public void Reset_unlockMoney()
        {
            // reset the unlockMoney data
            GDEDataManager.ResetToDefault(_key, unlockMoneyKey);

            // update the unlockMoney field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetInt(retrievedData, unlockMoneyKey, out _unlockMoney);
        }

        public void Reset_thief()
        {
            // reset the thief data
            GDEDataManager.ResetToDefault(_key, thiefKey);

            // update the thief field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetInt(retrievedData, thiefKey, out _thief);
        }

        public void Reset_hp()
        {
            // reset the hp data
            GDEDataManager.ResetToDefault(_key, hpKey);

            // update the hp field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetInt(retrievedData, hpKey, out _hp);
        }

        public void Reset_nowStars()
        {
            // reset the nowStars data
            GDEDataManager.ResetToDefault(_key, nowStarsKey);

            // update the nowStars field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetInt(retrievedData, nowStarsKey, out _nowStars);
        }

        public void Reset_money()
        {
            // reset the money data
            GDEDataManager.ResetToDefault(_key, moneyKey);

            // update the money field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetInt(retrievedData, moneyKey, out _money);
        }

        public void Reset_Time()
        {
            // reset the Time data
            GDEDataManager.ResetToDefault(_key, TimeKey);

            // update the Time field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetFloat(retrievedData, TimeKey, out _Time);
        }

        public void Reset_g3st()
        {
            // reset the g3st data
            GDEDataManager.ResetToDefault(_key, g3stKey);

            // update the g3st field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetFloat(retrievedData, g3stKey, out _g3st);
        }

        public void Reset_g2st()
        {
            // reset the g2st data
            GDEDataManager.ResetToDefault(_key, g2stKey);

            // update the g2st field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetFloat(retrievedData, g2stKey, out _g2st);
        }

        public void Reset_g1st()
        {
            // reset the g1st data
            GDEDataManager.ResetToDefault(_key, g1stKey);

            // update the g1st field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetFloat(retrievedData, g1stKey, out _g1st);
        }

        public void Reset_best()
        {
            // reset the best data
            GDEDataManager.ResetToDefault(_key, bestKey);

            // update the best field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetFloat(retrievedData, bestKey, out _best);
        }

        public void Reset_showName()
        {
            // reset the showName data
            GDEDataManager.ResetToDefault(_key, showNameKey);

            // update the showName field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetString(retrievedData, showNameKey, out _showName);
        }

        public void Reset_belongscene()
        {
            // reset the belongscene data
            GDEDataManager.ResetToDefault(_key, belongsceneKey);

            // update the belongscene field
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            DictionaryExtensions.TryGetString(retrievedData, belongsceneKey, out _belongscene);
        }

        /// <summary>
        /// The reset order here does not matter, since each call touches only its own field. A new
        /// field has to be added both here and in LoadFromDict, or it will not reset.
        /// </summary>
        public void ResetAll()
        {
            // reset every field to its default
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, showNameKey);
            GDEDataManager.ResetToDefault(_key, belongsceneKey);
            GDEDataManager.ResetToDefault(_key, unlockMoneyKey);
            GDEDataManager.ResetToDefault(_key, TimeKey);
            GDEDataManager.ResetToDefault(_key, thiefKey);
            GDEDataManager.ResetToDefault(_key, g3stKey);
            GDEDataManager.ResetToDefault(_key, g2stKey);
            GDEDataManager.ResetToDefault(_key, g1stKey);
            GDEDataManager.ResetToDefault(_key, hpKey);
            GDEDataManager.ResetToDefault(_key, nowStarsKey);
            GDEDataManager.ResetToDefault(_key, moneyKey);
            GDEDataManager.ResetToDefault(_key, bestKey);

            // reload all fields
            Dictionary<string, object> retrievedData;
            GDEDataManager.Get(_key, out retrievedData);
            // The reload goes through LoadFromDict, so any saved value still present after the
            // resets would again override the default. If retrievedData is null, the fields keep
            // their current values.
            LoadFromDict(_key, retrievedData);
        }
    }
}
