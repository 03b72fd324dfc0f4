/*
 * Declares the abstract base for keyed game data objects, which subclasses fill either from a
 * dictionary or from saved values under that key, plus a holder of two static 2D list key strings.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace GameDataEditor
{  

    public abstract class IGDEData
    {
        protected string _key;
        public abstract void LoadFromDict(string key, Dictionary<string,object> dict);  
        public abstract void LoadFromSavedData(string key);

        protected IGDEData()
        {            
        }
        /// <summary>
        /// Outside code can only read Key because the setter is private, so subclasses assign the
        /// protected _key field directly instead.
        /// </summary>
        public string Key
        {
            get {
                return _key;
            }
            private set {
                _key = value;
            }
        }
    }

    public class GDE2DListItemKeys
    {
public GDE2DListItemKeys()
        {            
        }

        /// <summary>
        /// 2DList key for: 'Dev Item'
        /// </summary>
        public static String TwoDList_DevItem="DevItem";

        /// <summary>
        /// 2DList key for: 'custom'
        /// </summary>
        public static String TwoDListCustom_custom="custom";
    }   
}
