using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using ExtensityMethodLibrary;
namespace GameDataEditor
{
    [System.Serializable]
    public class GDECarData : IGDEData

    {
        #region Variables	

        #region Private Variables

       		[SerializeField]
		private  bool _isunlcok;

  	
       		[SerializeField]
		private  int _number;

  	
       		[SerializeField]
		private  int _money;

  	
       		[SerializeField]
		private  int _nowLanLevel;

  	
       		[SerializeField]
		private  int _nowLevel;

  	
       		[SerializeField]
		private  int _upDateMoney;

  	
       		[SerializeField]
		private  int _maxLevel;

  	
       		[SerializeField]
		private  float _speed;

  	
       		[SerializeField]
		private  float _handl;

  	
       		[SerializeField]
		private  float _speedAdd;

  	
       		[SerializeField]
		private  float _handlAdd;

  	
       		[SerializeField]
		private  float _fullyUpgradePrice;

  	
       		[SerializeField]
		private  string _toshow;

  	
       		[SerializeField]
		private  string _fullUpdatekey;

  	
       		[SerializeField]
		private  string _buycarneedrealmoney;

  	
       		[SerializeField]
		private  string _buycarkeykey;
  
                [SerializeField]
        private GDEItemData _temppaint;    
                [SerializeField]
        private GDEItemData _nowpaint;    
                [SerializeField]
        private GDEItemData _tempwheel;    
                [SerializeField]
        private GDEItemData _nowwheel;
  	public List<GDEItemData> paint_list;

  	public List<GDEItemData> wheel_list;

  	public List<GDEItemData> borad_list;
  
        #endregion

        #region Public Variables
        #endregion

        #endregion

        #region Methods

        #region Constructor

        public GDECarData()
        {
            _key = string.Empty;
        }

        public GDECarData(string key)
        {
            _key = key;
        }

        #endregion

        #region Setters and Getters    

        private static string isunlcokKey = "isunlcok";
        private static string numberKey = "number";
        private static string moneyKey = "money";
        private static string nowLanLevelKey = "nowLanLevel";
        private static string nowLevelKey = "nowLevel";
        private static string upDateMoneyKey = "upDateMoney";
        private static string maxLevelKey = "maxLevel";
        private static string speedKey = "speed";
        private static string handlKey = "handl";
        private static string speedAddKey = "speedAdd";
        private static string handlAddKey = "handlAdd";
        private static string fullyUpgradePriceKey = "fullyUpgradePrice";
        private static string toshowKey = "toshow";
        private static string fullUpdatekeyKey = "fullUpdatekey";
        private static string buycarneedrealmoneyKey = "buycarneedrealmoney";
        private static string buycarkeykeyKey = "buycarkeykey";
        private static string temppaintKey = "temppaint";
        private static string nowpaintKey = "nowpaint";
        private static string tempwheelKey = "tempwheel";
        private static string nowwheelKey = "nowwheel";
        private static string paint_listKey = "paint_list";
        private static string wheel_listKey = "wheel_list";
        private static string borad_listKey = "borad_list";
        
       		public bool isunlcok
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetBool(isunlcokKey, out _isunlcok);						
						}					
					}				
				#endif
				return _isunlcok;			}			set 			{				if (_isunlcok != value)				{					_isunlcok = value;					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);				}
			}
		}


       		public int number
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetInt(numberKey, out _number);						
						}					
					}				
				#endif
				return _number;			}			set 			{				if (_number != value)				{					_number = value;					GDEDataManager.SetInt(_key + "_" + numberKey, _number);				}
			}
		}


       		public int money
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetInt(moneyKey, out _money);						
						}					
					}				
				#endif
				return _money;			}			set 			{				if (_money != value)				{					_money = value;					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);				}
			}
		}


       		public int nowLanLevel
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetInt(nowLanLevelKey, out _nowLanLevel);						
						}					
					}				
				#endif
				return _nowLanLevel;			}			set 			{				if (_nowLanLevel != value)				{					_nowLanLevel = value;					GDEDataManager.SetInt(_key + "_" + nowLanLevelKey, _nowLanLevel);				}
			}
		}


       		public int nowLevel
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetInt(nowLevelKey, out _nowLevel);						
						}					
					}				
				#endif
				return _nowLevel;			}			set 			{				if (_nowLevel != value)				{					_nowLevel = value;					GDEDataManager.SetInt(_key + "_" + nowLevelKey, _nowLevel);				}
			}
		}


       		public int upDateMoney
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetInt(upDateMoneyKey, out _upDateMoney);						
						}					
					}				
				#endif
				return _upDateMoney;			}			set 			{				if (_upDateMoney != value)				{					_upDateMoney = value;					GDEDataManager.SetInt(_key + "_" + upDateMoneyKey, _upDateMoney);				}
			}
		}


       		public int maxLevel
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetInt(maxLevelKey, out _maxLevel);						
						}					
					}				
				#endif
				return _maxLevel;			}			set 			{				if (_maxLevel != value)				{					_maxLevel = value;					GDEDataManager.SetInt(_key + "_" + maxLevelKey, _maxLevel);				}
			}
		}


       		public float speed
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetFloat(speedKey, out _speed);						
						}					
					}				
				#endif
				return _speed;			}			set 			{				if (_speed != value)				{					_speed = value;					GDEDataManager.SetFloat(_key + "_" + speedKey, _speed);				}
			}
		}


       		public float handl
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetFloat(handlKey, out _handl);						
						}					
					}				
				#endif
				return _handl;			}			set 			{				if (_handl != value)				{					_handl = value;					GDEDataManager.SetFloat(_key + "_" + handlKey, _handl);				}
			}
		}


       		public float speedAdd
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetFloat(speedAddKey, out _speedAdd);						
						}					
					}				
				#endif
				return _speedAdd;			}			set 			{				if (_speedAdd != value)				{					_speedAdd = value;					GDEDataManager.SetFloat(_key + "_" + speedAddKey, _speedAdd);				}
			}
		}


       		public float handlAdd
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetFloat(handlAddKey, out _handlAdd);						
						}					
					}				
				#endif
				return _handlAdd;			}			set 			{				if (_handlAdd != value)				{					_handlAdd = value;					GDEDataManager.SetFloat(_key + "_" + handlAddKey, _handlAdd);				}
			}
		}


       		public float fullyUpgradePrice
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetFloat(fullyUpgradePriceKey, out _fullyUpgradePrice);						
						}					
					}				
				#endif
				return _fullyUpgradePrice;			}			set 			{				if (_fullyUpgradePrice != value)				{					_fullyUpgradePrice = value;					GDEDataManager.SetFloat(_key + "_" + fullyUpgradePriceKey, _fullyUpgradePrice);				}
			}
		}


       		public string toshow
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetString(toshowKey, out _toshow);						
						}					
					}				
				#endif
				return _toshow;			}			set 			{				if (_toshow != value)				{					_toshow = value;					GDEDataManager.SetString(_key + "_" + toshowKey, _toshow);				}
			}
		}


       		public string fullUpdatekey
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetString(fullUpdatekeyKey, out _fullUpdatekey);						
						}					
					}				
				#endif
				return _fullUpdatekey;			}			set 			{				if (_fullUpdatekey != value)				{					_fullUpdatekey = value;					GDEDataManager.SetString(_key + "_" + fullUpdatekeyKey, _fullUpdatekey);				}
			}
		}


       		public string buycarneedrealmoney
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetString(buycarneedrealmoneyKey, out _buycarneedrealmoney);						
						}					
					}				
				#endif
				return _buycarneedrealmoney;			}			set 			{				if (_buycarneedrealmoney != value)				{					_buycarneedrealmoney = value;					GDEDataManager.SetString(_key + "_" + buycarneedrealmoneyKey, _buycarneedrealmoney);				}
			}
		}


       		public string buycarkeykey
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{							
							dict.TryGetString(buycarkeykeyKey, out _buycarkeykey);						
						}					
					}				
				#endif
				return _buycarkeykey;			}			set 			{				if (_buycarkeykey != value)				{					_buycarkeykey = value;					GDEDataManager.SetString(_key + "_" + buycarkeykeyKey, _buycarkeykey);				}
			}
		}
        
		public GDEItemData temppaint
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{													
							string tempkey;											
							dict.TryGetString(temppaintKey, out tempkey);						
							GDEDataManager.DataDictionary.TryGetCustom(tempkey, out _temppaint);						
						}					
					}				
				#endif
				return _temppaint;
			}
			set
			{
				if (_temppaint != value)
				{
					_temppaint = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
				}
			}
		}
		public GDEItemData nowpaint
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{													
							string tempkey;											
							dict.TryGetString(nowpaintKey, out tempkey);						
							GDEDataManager.DataDictionary.TryGetCustom(tempkey, out _nowpaint);						
						}					
					}				
				#endif
				return _nowpaint;
			}
			set
			{
				if (_nowpaint != value)
				{
					_nowpaint = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
				}
			}
		}
		public GDEItemData tempwheel
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{													
							string tempkey;											
							dict.TryGetString(tempwheelKey, out tempkey);						
							GDEDataManager.DataDictionary.TryGetCustom(tempkey, out _tempwheel);						
						}					
					}				
				#endif
				return _tempwheel;
			}
			set
			{
				if (_tempwheel != value)
				{
					_tempwheel = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
				}
			}
		}
		public GDEItemData nowwheel
		{
			get {
				#if UNITY_EDITOR
					if (GDEDataManager.IsInitialized())
					{
						Dictionary<string, object> dict;

						bool didGet = GDEDataManager.Get(_key, out dict);

						if (didGet)						
						{													
							string tempkey;											
							dict.TryGetString(nowwheelKey, out tempkey);						
							GDEDataManager.DataDictionary.TryGetCustom(tempkey, out _nowwheel);						
						}					
					}				
				#endif
				return _nowwheel;
			}
			set
			{
				if (_nowwheel != value)
				{
					_nowwheel = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
				}
			}
		}
		public void Set_paint_list()
		{
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
		}
		public void Set_wheel_list()
		{
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
		}
		public void Set_borad_list()
		{
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + borad_listKey, borad_list);
		}


		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;

			if (dict == null)			
			{
				LoadFromSavedData(dataKey);
			}
			else
			{	
				dict.TryGetBool(isunlcokKey, out _isunlcok);	
				dict.TryGetInt(numberKey, out _number);	
				dict.TryGetInt(moneyKey, out _money);	
				dict.TryGetInt(nowLanLevelKey, out _nowLanLevel);	
				dict.TryGetInt(nowLevelKey, out _nowLevel);	
				dict.TryGetInt(upDateMoneyKey, out _upDateMoney);	
				dict.TryGetInt(maxLevelKey, out _maxLevel);	
				dict.TryGetFloat(speedKey, out _speed);	
				dict.TryGetFloat(handlKey, out _handl);	
				dict.TryGetFloat(speedAddKey, out _speedAdd);	
				dict.TryGetFloat(handlAddKey, out _handlAdd);	
				dict.TryGetFloat(fullyUpgradePriceKey, out _fullyUpgradePrice);	
				dict.TryGetString(toshowKey, out _toshow);	
				dict.TryGetString(fullUpdatekeyKey, out _fullUpdatekey);	
				dict.TryGetString(buycarneedrealmoneyKey, out _buycarneedrealmoney);	
				dict.TryGetString(buycarkeykeyKey, out _buycarkeykey);				
                            {
                                string tempkey;
                                dict.TryGetString(temppaintKey, out tempkey);
                                GDEDataManager.DataDictionary.TryGetCustom(tempkey,out _temppaint);
                            }                            {
                                string tempkey;
                                dict.TryGetString(nowpaintKey, out tempkey);
                                GDEDataManager.DataDictionary.TryGetCustom(tempkey,out _nowpaint);
                            }                            {
                                string tempkey;
                                dict.TryGetString(tempwheelKey, out tempkey);
                                GDEDataManager.DataDictionary.TryGetCustom(tempkey,out _tempwheel);
                            }                            {
                                string tempkey;
                                dict.TryGetString(nowwheelKey, out tempkey);
                                GDEDataManager.DataDictionary.TryGetCustom(tempkey,out _nowwheel);
                            }                dict.TryGetCustomList(paint_listKey, out paint_list);                dict.TryGetCustomList(wheel_listKey, out wheel_list);                dict.TryGetCustomList(borad_listKey, out borad_list);
				LoadFromSavedData(dataKey);
			}
		}

		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;

			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
			_number = GDEDataManager.GetInt(_key + "_" + numberKey, _number);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_nowLanLevel = GDEDataManager.GetInt(_key + "_" + nowLanLevelKey, _nowLanLevel);
			_nowLevel = GDEDataManager.GetInt(_key + "_" + nowLevelKey, _nowLevel);
			_upDateMoney = GDEDataManager.GetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
			_maxLevel = GDEDataManager.GetInt(_key + "_" + maxLevelKey, _maxLevel);
			_speed = GDEDataManager.GetFloat(_key + "_" + speedKey, _speed);
			_handl = GDEDataManager.GetFloat(_key + "_" + handlKey, _handl);
			_speedAdd = GDEDataManager.GetFloat(_key + "_" + speedAddKey, _speedAdd);
			_handlAdd = GDEDataManager.GetFloat(_key + "_" + handlAddKey, _handlAdd);
			_fullyUpgradePrice = GDEDataManager.GetFloat(_key + "_" + fullyUpgradePriceKey, _fullyUpgradePrice);
			_toshow = GDEDataManager.GetString(_key + "_" + toshowKey, _toshow);
			_fullUpdatekey = GDEDataManager.GetString(_key + "_" + fullUpdatekeyKey, _fullUpdatekey);
			_buycarneedrealmoney = GDEDataManager.GetString(_key + "_" + buycarneedrealmoneyKey, _buycarneedrealmoney);
			_buycarkeykey = GDEDataManager.GetString(_key + "_" + buycarkeykeyKey, _buycarkeykey);			 
	                _temppaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);	                _nowpaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);	                _tempwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);	                _nowwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);	paint_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);	wheel_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);	borad_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + borad_listKey, borad_list);
		}        		public void Reset_isunlcok()		{			GDEDataManager.ResetToDefault(_key, isunlcokKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlcokKey, out _isunlcok);		}        		public void Reset_number()		{			GDEDataManager.ResetToDefault(_key, numberKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(numberKey, out _number);		}        		public void Reset_money()		{			GDEDataManager.ResetToDefault(_key, moneyKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(moneyKey, out _money);		}        		public void Reset_nowLanLevel()		{			GDEDataManager.ResetToDefault(_key, nowLanLevelKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowLanLevelKey, out _nowLanLevel);		}        		public void Reset_nowLevel()		{			GDEDataManager.ResetToDefault(_key, nowLevelKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowLevelKey, out _nowLevel);		}        		public void Reset_upDateMoney()		{			GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(upDateMoneyKey, out _upDateMoney);		}        		public void Reset_maxLevel()		{			GDEDataManager.ResetToDefault(_key, maxLevelKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(maxLevelKey, out _maxLevel);		}        		public void Reset_speed()		{			GDEDataManager.ResetToDefault(_key, speedKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(speedKey, out _speed);		}        		public void Reset_handl()		{			GDEDataManager.ResetToDefault(_key, handlKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(handlKey, out _handl);		}        		public void Reset_speedAdd()		{			GDEDataManager.ResetToDefault(_key, speedAddKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(speedAddKey, out _speedAdd);		}        		public void Reset_handlAdd()		{			GDEDataManager.ResetToDefault(_key, handlAddKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(handlAddKey, out _handlAdd);		}        		public void Reset_fullyUpgradePrice()		{			GDEDataManager.ResetToDefault(_key, fullyUpgradePriceKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(fullyUpgradePriceKey, out _fullyUpgradePrice);		}        		public void Reset_toshow()		{			GDEDataManager.ResetToDefault(_key, toshowKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetString(toshowKey, out _toshow);		}        		public void Reset_fullUpdatekey()		{			GDEDataManager.ResetToDefault(_key, fullUpdatekeyKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetString(fullUpdatekeyKey, out _fullUpdatekey);		}        		public void Reset_buycarneedrealmoney()		{			GDEDataManager.ResetToDefault(_key, buycarneedrealmoneyKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetString(buycarneedrealmoneyKey, out _buycarneedrealmoney);		}        		public void Reset_buycarkeykey()		{			GDEDataManager.ResetToDefault(_key, buycarkeykeyKey);
                        Dictionary<string, object> dict;
                        GDEDataManager.Get(_key, out dict);
			dict.TryGetString(buycarkeykeyKey, out _buycarkeykey);		}                public void Reset_temppaint()
        {
            GDEDataManager.ResetToDefault(_key, temppaintKey); 
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            {
                string tempkey;
                dict.TryGetString(temppaintKey, out tempkey);
                GDEDataManager.DataDictionary.TryGetCustom(tempkey,out _temppaint);
            }
            temppaint=GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
            temppaint.ResetAll();
        }

        public void Reset_nowpaint()
        {
            GDEDataManager.ResetToDefault(_key, nowpaintKey); 
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            {
                string tempkey;
                dict.TryGetString(nowpaintKey, out tempkey);
                GDEDataManager.DataDictionary.TryGetCustom(tempkey,out _nowpaint);
            }
            nowpaint=GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
            nowpaint.ResetAll();
        }

        public void Reset_tempwheel()
        {
            GDEDataManager.ResetToDefault(_key, tempwheelKey); 
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            {
                string tempkey;
                dict.TryGetString(tempwheelKey, out tempkey);
                GDEDataManager.DataDictionary.TryGetCustom(tempkey,out _tempwheel);
            }
            tempwheel=GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
            tempwheel.ResetAll();
        }

        public void Reset_nowwheel()
        {
            GDEDataManager.ResetToDefault(_key, nowwheelKey); 
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            {
                string tempkey;
                dict.TryGetString(nowwheelKey, out tempkey);
                GDEDataManager.DataDictionary.TryGetCustom(tempkey,out _nowwheel);
            }
            nowwheel=GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
            nowwheel.ResetAll();
        }
        public void Reset_paint_list()
		{
			GDEDataManager.ResetToDefault(_key, paint_listKey); 
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(paint_listKey, out paint_list);
			paint_list=GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
			paint_list.ForEach(x => x.ResetAll());
		}
		public void Reset_wheel_list()
		{
			GDEDataManager.ResetToDefault(_key, wheel_listKey); 
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(wheel_listKey, out wheel_list);
			wheel_list=GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
			wheel_list.ForEach(x => x.ResetAll());
		}
		public void Reset_borad_list()
		{
			GDEDataManager.ResetToDefault(_key, borad_listKey); 
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(borad_listKey, out borad_list);
			borad_list=GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + borad_listKey, borad_list);
			borad_list.ForEach(x => x.ResetAll());
		}

        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);
            GDEDataManager.ResetToDefault(_key, numberKey);
            GDEDataManager.ResetToDefault(_key, moneyKey);
            GDEDataManager.ResetToDefault(_key, speedKey);
            GDEDataManager.ResetToDefault(_key, handlKey);
            GDEDataManager.ResetToDefault(_key, nowLanLevelKey);
            GDEDataManager.ResetToDefault(_key, nowLevelKey);
            GDEDataManager.ResetToDefault(_key, temppaintKey);
            GDEDataManager.ResetToDefault(_key, nowpaintKey);
            GDEDataManager.ResetToDefault(_key, tempwheelKey);
            GDEDataManager.ResetToDefault(_key, nowwheelKey);
            GDEDataManager.ResetToDefault(_key, toshowKey);
            GDEDataManager.ResetToDefault(_key, paint_listKey);
            GDEDataManager.ResetToDefault(_key, wheel_listKey);
            GDEDataManager.ResetToDefault(_key, borad_listKey);
            GDEDataManager.ResetToDefault(_key, speedAddKey);
            GDEDataManager.ResetToDefault(_key, handlAddKey);
            GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
            GDEDataManager.ResetToDefault(_key, fullyUpgradePriceKey);
            GDEDataManager.ResetToDefault(_key, fullUpdatekeyKey);
            GDEDataManager.ResetToDefault(_key, buycarneedrealmoneyKey);
            GDEDataManager.ResetToDefault(_key, buycarkeykeyKey);
            GDEDataManager.ResetToDefault(_key, maxLevelKey);
            Reset_temppaint();
            Reset_nowpaint();
            Reset_tempwheel();
            Reset_nowwheel();
            Reset_paint_list();
            Reset_wheel_list();
            Reset_borad_list();
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key,dict);
            
        }

        #endregion

        #endregion
    }
}
