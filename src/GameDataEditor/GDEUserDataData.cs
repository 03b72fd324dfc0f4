/*
 * Holds one record of user progress and settings as sixteen typed fields, each stored under the
 * name `_key + "_" + fieldKey`. For example, with key "user", money is stored as "user_money".
 * LoadFromDict first takes values from a dictionary and then lets saved values override them.
 * Setters write back through GDEDataManager only when the value actually changes. Each Reset_
 * method asks GDEDataManager to restore one stored default and then copies it back into its field.
 * ResetAll does this for every field and then reloads the whole record.
 */
using System;
using System.Collections.Generic;
using ExtensityMethodLibrary;
using UnityEngine;

namespace GameDataEditor
{
  /// <summary>
  /// Marked Serializable so Unity can serialize the instance. The private [SerializeField] fields
  /// below are what Unity stores, while game code reads and writes them through the public
  /// properties.
  /// </summary>
  [Serializable]
  public class GDEUserDataData : IGDEData
    {		
        /// <summary>
        /// Each backing field is read and written directly by the load and reset methods. Those
        /// paths skip the property setters, so loading never triggers a save.
        /// </summary>
        [SerializeField]
        private bool _isDayTime;

        [SerializeField]
        private bool _requirdHeadLightInNightTime;

        [SerializeField]
        private int _money;

        [SerializeField]
        private int _nowlevel;

        [SerializeField]
        private int _FreeModeUnockStarNumber;

        [SerializeField]
        private int _unlockStarsNumber;

        [SerializeField]
        private float _nightTimeBrakeAlpha;

        [SerializeField]
        private float _dayTimeHightBeamIntensity;

        [SerializeField]
        private float _dayTimeLowBeamIntensity;

        [SerializeField]
        private float _nightTimeHightBeamIntensity;

        [SerializeField]
        private float _nightTimeLowBeamIntensity;

        [SerializeField]
        private float _gameOil;

        [SerializeField]
        private float _MaxOil;

        [SerializeField]
        private float _oilAddTime;

        [SerializeField]
        private string _nowcar;

        [SerializeField]
        private string _nowScene;

        /// Default Constructor
        public GDEUserDataData()
        {
            // The key stays empty until LoadFromDict or LoadFromSavedData assigns one. Any setter
            // called before then builds its storage name from that empty key.
            _key = string.Empty;
        }

        /// Constructor USES the Key field
        public GDEUserDataData(string key)
        {
            // Assigns only the key; all fields keep their type defaults until one of the load
            // methods runs.
            _key = key;
        }

        /// keys to be used for saving and loading
        private static string isDayTimeKey = "isDayTime";
        /// <summary>
        /// These names do two jobs: they are the lookup keys inside the dictionary passed to
        /// LoadFromDict, and the suffix of each saved-data name. Renaming one stops existing saved
        /// values and dictionary entries from being found for that field.
        /// </summary>
        private static string requirdHeadLightInNightTimeKey = "requirdHeadLightInNightTime";
        private static string moneyKey = "money";
        private static string nowlevelKey = "nowlevel";
        private static string FreeModeUnockStarNumberKey = "FreeModeUnockStarNumber";
        private static string unlockStarsNumberKey = "unlockStarsNumber";
        private static string nightTimeBrakeAlphaKey = "nightTimeBrakeAlpha";
        private static string dayTimeHightBeamIntensityKey = "dayTimeHightBeamIntensity";
        private static string dayTimeLowBeamIntensityKey = "dayTimeLowBeamIntensity";
        private static string nightTimeHightBeamIntensityKey = "nightTimeHightBeamIntensity";
        private static string nightTimeLowBeamIntensityKey = "nightTimeLowBeamIntensity";
        private static string gameOilKey = "gameOil";
        private static string MaxOilKey = "MaxOil";
        private static string oilAddTimeKey = "oilAddTime";
        private static string nowcarKey = "nowcar";
        private static string nowSceneKey = "nowScene";

        public bool isDayTime
        {
            get{ return _isDayTime; }
            set
            {
                // The equality check avoids a write through GDEDataManager when the value is
                // unchanged. Repeatedly assigning the same value therefore costs nothing beyond
                // the comparison.
                if (_isDayTime != value)
                {
                    _isDayTime = value;
                    // The field is updated before the save, so the value written is the new one.
                    // Every other setter in this class uses the same order.
                    GDEDataManager.SetBool(_key+"_"+isDayTimeKey,_isDayTime);
                }
            }
        }

        public bool requirdHeadLightInNightTime
        {
            get{ return _requirdHeadLightInNightTime; }
            set
            {
                if (_requirdHeadLightInNightTime != value)
                {
                    _requirdHeadLightInNightTime = value;
                    GDEDataManager.SetBool(_key+"_"+requirdHeadLightInNightTimeKey,_requirdHeadLightInNightTime);
                }
            }
        }

        public int money
        {
            get{ return _money; }
            set
            {
                // Integer comparison is exact, so setting money from 100 to 100 skips the save,
                // while 100 to 101 writes to "<key>_money".
                if (_money != value)
                {
                    _money = value;
                    GDEDataManager.SetInt(_key+"_"+moneyKey,_money);
                }
            }
        }

        public int nowlevel
        {
            get{ return _nowlevel; }
            set
            {
                if (_nowlevel != value)
                {
                    _nowlevel = value;
                    GDEDataManager.SetInt(_key+"_"+nowlevelKey,_nowlevel);
                }
            }
        }

        public int FreeModeUnockStarNumber
        {
            get{ return _FreeModeUnockStarNumber; }
            set
            {
                if (_FreeModeUnockStarNumber != value)
                {
                    _FreeModeUnockStarNumber = value;
                    GDEDataManager.SetInt(_key+"_"+FreeModeUnockStarNumberKey,_FreeModeUnockStarNumber);
                }
            }
        }

        public int unlockStarsNumber
        {
            get{ return _unlockStarsNumber; }
            set
            {
                if (_unlockStarsNumber != value)
                {
                    _unlockStarsNumber = value;
                    GDEDataManager.SetInt(_key+"_"+unlockStarsNumberKey,_unlockStarsNumber);
                }
            }
        }

        public float nightTimeBrakeAlpha
        {
            get{ return _nightTimeBrakeAlpha; }
            set
            {
                // Float comparison here is exact bit-level equality as C# defines it. A value that
                // differs only by rounding, such as 0.1f+0.2f against 0.3f, counts as a change and
                // is saved.
                if (_nightTimeBrakeAlpha != value)
                {
                    _nightTimeBrakeAlpha = value;
                    GDEDataManager.SetFloat(_key+"_"+nightTimeBrakeAlphaKey,_nightTimeBrakeAlpha);
                }
            }
        }

        public float dayTimeHightBeamIntensity
        {
            get{ return _dayTimeHightBeamIntensity; }
            set
            {
                if (_dayTimeHightBeamIntensity != value)
                {
                    _dayTimeHightBeamIntensity = value;
                    GDEDataManager.SetFloat(_key+"_"+dayTimeHightBeamIntensityKey,_dayTimeHightBeamIntensity);
                }
            }
        }

        public float dayTimeLowBeamIntensity
        {
            get{ return _dayTimeLowBeamIntensity; }
            set
            {
                if (_dayTimeLowBeamIntensity != value)
                {
                    _dayTimeLowBeamIntensity = value;
                    GDEDataManager.SetFloat(_key+"_"+dayTimeLowBeamIntensityKey,_dayTimeLowBeamIntensity);
                }
            }
        }

        public float nightTimeHightBeamIntensity
        {
            get{ return _nightTimeHightBeamIntensity; }
            set
            {
                if (_nightTimeHightBeamIntensity != value)
                {
                    _nightTimeHightBeamIntensity = value;
                    GDEDataManager.SetFloat(_key+"_"+nightTimeHightBeamIntensityKey,_nightTimeHightBeamIntensity);
                }
            }
        }

        public float nightTimeLowBeamIntensity
        {
            get{ return _nightTimeLowBeamIntensity; }
            set
            {
                if (_nightTimeLowBeamIntensity != value)
                {
                    _nightTimeLowBeamIntensity = value;
                    GDEDataManager.SetFloat(_key+"_"+nightTimeLowBeamIntensityKey,_nightTimeLowBeamIntensity);
                }
            }
        }

        public float gameOil
        {
            get{ return _gameOil; }
            set
            {
                if (_gameOil != value)
                {
                    _gameOil = value;
                    GDEDataManager.SetFloat(_key+"_"+gameOilKey,_gameOil);
                }
            }
        }

        public float MaxOil
        {
            get{ return _MaxOil; }
            set
            {
                if (_MaxOil != value)
                {
                    _MaxOil = value;
                    GDEDataManager.SetFloat(_key+"_"+MaxOilKey,_MaxOil);
                }
            }
        }

        public float oilAddTime
        {
            get{ return _oilAddTime; }
            set
            {
                if (_oilAddTime != value)
                {
                    _oilAddTime = value;
                    GDEDataManager.SetFloat(_key+"_"+oilAddTimeKey,_oilAddTime);
                }
            }
        }

        public string nowcar
        {
            get{ return _nowcar; }
            set
            {
                // For strings, != compares contents rather than references. Assigning an equal
                // string built elsewhere therefore does not save, but switching between null and
                // an empty string does.
                if (_nowcar != value)
                {
                    _nowcar = value;
                    GDEDataManager.SetString(_key+"_"+nowcarKey,_nowcar);
                }
            }
        }

        public string nowScene
        {
            get{ return _nowScene; }
            set
            {
                if (_nowScene != value)
                {
                    _nowScene = value;
                    GDEDataManager.SetString(_key+"_"+nowSceneKey,_nowScene);
                }
            }
        }

        /// <summary>
        /// Sets the key first so that the saved-data names built afterwards use the new record key.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string,object> dict)
        {
            _key = dataKey;
            // With no dictionary there are no base values to apply, so the fields are filled from
            // saved data alone, starting from whatever values they already hold.
            if (null == dict)
            {
                LoadFromSavedData(dataKey);
            } else {
              // The dictionary uses the bare field keys, not the prefixed saved names. Its values
              // act as the base layer that saved data may later override.
              dict.TryGetBool(isDayTimeKey,out _isDayTime);
              dict.TryGetBool(requirdHeadLightInNightTimeKey,out _requirdHeadLightInNightTime);
              dict.TryGetInt(moneyKey,out _money);
              dict.TryGetInt(nowlevelKey,out _nowlevel);
              dict.TryGetInt(FreeModeUnockStarNumberKey,out _FreeModeUnockStarNumber);
              dict.TryGetInt(unlockStarsNumberKey,out _unlockStarsNumber);
              dict.TryGetFloat(nightTimeBrakeAlphaKey,out _nightTimeBrakeAlpha);
              dict.TryGetFloat(dayTimeHightBeamIntensityKey,out _dayTimeHightBeamIntensity);
              dict.TryGetFloat(dayTimeLowBeamIntensityKey,out _dayTimeLowBeamIntensity);
              dict.TryGetFloat(nightTimeHightBeamIntensityKey,out _nightTimeHightBeamIntensity);
              dict.TryGetFloat(nightTimeLowBeamIntensityKey,out _nightTimeLowBeamIntensity);
              dict.TryGetFloat(gameOilKey,out _gameOil);
              dict.TryGetFloat(MaxOilKey,out _MaxOil);
              dict.TryGetFloat(oilAddTimeKey,out _oilAddTime);
              dict.TryGetString(nowcarKey,out _nowcar);
              dict.TryGetString(nowSceneKey,out _nowScene);

              // This call runs after the dictionary reads on purpose. LoadFromSavedData passes
              // each field's current value as the fallback, so a field with no saved value keeps
              // the dictionary's value, while saved progress wins where it exists. Reversing the
              // order would let dictionary values overwrite saved ones.
              LoadFromSavedData(dataKey);
            }
        }

        /// <summary>
        /// Reloads every field from saved data under the given key. Each field's current value is
        /// handed in as the second argument, the fallback.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // The same pattern repeats for all sixteen fields. For key "user" and money 50 already
            // in the field, GetInt("user_money", 50) is called and its result replaces _money.
            _isDayTime = GDEDataManager.GetBool(_key+"_"+isDayTimeKey,_isDayTime);
            _requirdHeadLightInNightTime = GDEDataManager.GetBool(_key+"_"+requirdHeadLightInNightTimeKey,_requirdHeadLightInNightTime);
            _money = GDEDataManager.GetInt(_key+"_"+moneyKey,_money);
            _nowlevel = GDEDataManager.GetInt(_key+"_"+nowlevelKey,_nowlevel);
            _FreeModeUnockStarNumber = GDEDataManager.GetInt(_key+"_"+FreeModeUnockStarNumberKey,_FreeModeUnockStarNumber);
            _unlockStarsNumber = GDEDataManager.GetInt(_key+"_"+unlockStarsNumberKey,_unlockStarsNumber);
            _nightTimeBrakeAlpha = GDEDataManager.GetFloat(_key+"_"+nightTimeBrakeAlphaKey,_nightTimeBrakeAlpha);
            _dayTimeHightBeamIntensity = GDEDataManager.GetFloat(_key+"_"+dayTimeHightBeamIntensityKey,_dayTimeHightBeamIntensity);
            _dayTimeLowBeamIntensity = GDEDataManager.GetFloat(_key+"_"+dayTimeLowBeamIntensityKey,_dayTimeLowBeamIntensity);
            _nightTimeHightBeamIntensity = GDEDataManager.GetFloat(_key+"_"+nightTimeHightBeamIntensityKey,_nightTimeHightBeamIntensity);
            _nightTimeLowBeamIntensity = GDEDataManager.GetFloat(_key+"_"+nightTimeLowBeamIntensityKey,_nightTimeLowBeamIntensity);
            _gameOil = GDEDataManager.GetFloat(_key+"_"+gameOilKey,_gameOil);
            _MaxOil = GDEDataManager.GetFloat(_key+"_"+MaxOilKey,_MaxOil);
            _oilAddTime = GDEDataManager.GetFloat(_key+"_"+oilAddTimeKey,_oilAddTime);
            _nowcar = GDEDataManager.GetString(_key+"_"+nowcarKey,_nowcar);
            _nowScene = GDEDataManager.GetString(_key+"_"+nowSceneKey,_nowScene);

        }

        /// <summary>
        /// Resets to default field data for isDayTime.
        /// </summary>
        public void Reset_isDayTime()
        {
            // Resetting must come before the read below, or the dictionary would still hold the
            // old value. The field is then updated directly rather than through the setter, so no
            // new save is issued.
            GDEDataManager.ResetToDefault(_key,isDayTimeKey);
            Dictionary<string,object> data;
            // Fetches the whole dictionary stored for this record's key, not just the one field.
            // The next line picks out the single entry it needs by its bare field key.
            GDEDataManager.Get(_key,out data);
            data.TryGetBool(isDayTimeKey,out _isDayTime);
        }

        /// <summary>
        /// Resets to default field data for requirdHeadLightInNightTime.
        /// </summary>
        public void Reset_requirdHeadLightInNightTime()
        {
            GDEDataManager.ResetToDefault(_key,requirdHeadLightInNightTimeKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetBool(requirdHeadLightInNightTimeKey,out _requirdHeadLightInNightTime);
        }

        /// <summary>
        /// Resets to default field data for money.
        /// </summary>
        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key,moneyKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            // Like every Reset_ method, this reads the value from the dictionary for this key,
            // using the same bare key name that LoadFromDict uses.
            data.TryGetInt(moneyKey,out _money);
        }

        /// <summary>
        /// Resets to default field data for nowlevel.
        /// </summary>
        public void Reset_nowlevel()
        {
            GDEDataManager.ResetToDefault(_key,nowlevelKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetInt(nowlevelKey,out _nowlevel);
        }

        /// <summary>
        /// Resets to default field data for FreeModeUnockStarNumber.
        /// </summary>
        public void Reset_FreeModeUnockStarNumber()
        {
            GDEDataManager.ResetToDefault(_key,FreeModeUnockStarNumberKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetInt(FreeModeUnockStarNumberKey,out _FreeModeUnockStarNumber);
        }

        /// <summary>
        /// Resets to default field data for unlockStarsNumber.
        /// </summary>
        public void Reset_unlockStarsNumber()
        {
            GDEDataManager.ResetToDefault(_key,unlockStarsNumberKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetInt(unlockStarsNumberKey,out _unlockStarsNumber);
        }

        /// <summary>
        /// Resets to default field data for nightTimeBrakeAlpha.
        /// </summary>
        public void Reset_nightTimeBrakeAlpha()
        {
            GDEDataManager.ResetToDefault(_key,nightTimeBrakeAlphaKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            // The float resets follow the same reset-then-read order. Only this one field is
            // touched, and the other fields keep their in-memory values.
            data.TryGetFloat(nightTimeBrakeAlphaKey,out _nightTimeBrakeAlpha);
        }

        /// <summary>
        /// Resets to default field data for dayTimeHightBeamIntensity.
        /// </summary>
        public void Reset_dayTimeHightBeamIntensity()
        {
            GDEDataManager.ResetToDefault(_key,dayTimeHightBeamIntensityKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetFloat(dayTimeHightBeamIntensityKey,out _dayTimeHightBeamIntensity);
        }

        /// <summary>
        /// Resets to default field data for dayTimeLowBeamIntensity.
        /// </summary>
        public void Reset_dayTimeLowBeamIntensity()
        {
            GDEDataManager.ResetToDefault(_key,dayTimeLowBeamIntensityKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetFloat(dayTimeLowBeamIntensityKey,out _dayTimeLowBeamIntensity);
        }

        /// <summary>
        /// Resets to default field data for nightTimeHightBeamIntensity.
        /// </summary>
        public void Reset_nightTimeHightBeamIntensity()
        {
            GDEDataManager.ResetToDefault(_key,nightTimeHightBeamIntensityKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetFloat(nightTimeHightBeamIntensityKey,out _nightTimeHightBeamIntensity);
        }

        /// <summary>
        /// Resets to default field data for nightTimeLowBeamIntensity.
        /// </summary>
        public void Reset_nightTimeLowBeamIntensity()
        {
            GDEDataManager.ResetToDefault(_key,nightTimeLowBeamIntensityKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetFloat(nightTimeLowBeamIntensityKey,out _nightTimeLowBeamIntensity);
        }

        /// <summary>
        /// Resets to default field data for gameOil.
        /// </summary>
        public void Reset_gameOil()
        {
            GDEDataManager.ResetToDefault(_key,gameOilKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            // Only _gameOil is refreshed here; a related field such as _MaxOil is not reset
            // alongside it.
            data.TryGetFloat(gameOilKey,out _gameOil);
        }

        /// <summary>
        /// Resets to default field data for MaxOil.
        /// </summary>
        public void Reset_MaxOil()
        {
            GDEDataManager.ResetToDefault(_key,MaxOilKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetFloat(MaxOilKey,out _MaxOil);
        }

        /// <summary>
        /// Resets to default field data for oilAddTime.
        /// </summary>
        public void Reset_oilAddTime()
        {
            GDEDataManager.ResetToDefault(_key,oilAddTimeKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            data.TryGetFloat(oilAddTimeKey,out _oilAddTime);
        }

        /// <summary>
        /// Resets to default field data for nowcar.
        /// </summary>
        public void Reset_nowcar()
        {
            GDEDataManager.ResetToDefault(_key,nowcarKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            // The string resets read with TryGetString. The field takes whatever that call hands
            // back for the nowcar entry.
            data.TryGetString(nowcarKey,out _nowcar);
        }

        /// <summary>
        /// Resets to default field data for nowScene.
        /// </summary>
        public void Reset_nowScene()
        {
            GDEDataManager.ResetToDefault(_key,nowSceneKey);
            Dictionary<string,object> data;
            GDEDataManager.Get(_key,out data);
            // This is the last single-field reset; ResetAll below covers all sixteen fields at
            // once.
            data.TryGetString(nowSceneKey,out _nowScene);
        }
        /// <summary>
        /// Resets all fields to their defaults.
        /// </summary>
        public void ResetAll()
        {
            // Resets each of the sixteen stored fields, in an order that differs from the field
            // declarations but still covers every key listed above. The in-memory fields are not
            // touched until the reload at the end.
            GDEDataManager.ResetToDefault(_key,moneyKey);
            GDEDataManager.ResetToDefault(_key,nowlevelKey);
            GDEDataManager.ResetToDefault(_key,nowcarKey);
            GDEDataManager.ResetToDefault(_key,nowSceneKey);
            GDEDataManager.ResetToDefault(_key,isDayTimeKey);
            GDEDataManager.ResetToDefault(_key,nightTimeBrakeAlphaKey);
            GDEDataManager.ResetToDefault(_key,requirdHeadLightInNightTimeKey);
            GDEDataManager.ResetToDefault(_key,dayTimeHightBeamIntensityKey);
            GDEDataManager.ResetToDefault(_key,dayTimeLowBeamIntensityKey);
            GDEDataManager.ResetToDefault(_key,nightTimeHightBeamIntensityKey);
            GDEDataManager.ResetToDefault(_key,nightTimeLowBeamIntensityKey);
            GDEDataManager.ResetToDefault(_key,FreeModeUnockStarNumberKey);
            GDEDataManager.ResetToDefault(_key,unlockStarsNumberKey);
            GDEDataManager.ResetToDefault(_key,gameOilKey);
            GDEDataManager.ResetToDefault(_key,MaxOilKey);
            GDEDataManager.ResetToDefault(_key,oilAddTimeKey);
            // One dictionary fetch serves the whole reload, instead of the per-field fetch each
            // Reset_ method does.
            Dictionary<string,object> dataDict;
            GDEDataManager.Get(_key,out dataDict);
            // Reloading through LoadFromDict applies the dictionary values and then any remaining
            // saved values, the same path as the first load. If the fetched dictionary is null,
            // LoadFromDict falls back to reading saved data alone.
            LoadFromDict(_key,dataDict);
        }
    }
}
