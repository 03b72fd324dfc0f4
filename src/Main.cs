using UnityEngine;
using System.Collections.Generic;

using GameDataEditor;

/// <summary>
/// Lazily created singleton that survives scene loads and gives access to the game data.
/// </summary>
public class Main : MonoBehaviour 
{

	private static Main mainSingleton;

	public GDELevelDataData level;
	public GDEUserDataData data;

	public bool isfirstgame = true;
	public bool isFirstFree = true;

	void Awake()
	{
		// Runs on the first Singleton call, because AddComponent triggers Awake at once.
		GDEDataManager.Init("gde_data");
	}

	//get game date so with it we can access any data
	public Dictionary<string, object> GetGameDate()
	{
		return GDEDataManager.DataDictionary;
	}
	
	//get multi datas by schmameName
	//use list to access the datas
	public List<string> GetKeysBySchema(string schemaName)
	{
		List<string> keys;
		GDEDataManager.GetAllDataKeysBySchema(schemaName,out keys);
		return keys;
	}
	
	//get a level data just to use
	public GDELevelDataData GetNowLevelData(int levelIndex)
	{
		// Level keys are "level" plus the index, for example "level3".
		GetGameDate().TryGetCustom("level" + levelIndex, out level);

		return level;
	}
	
	
	public GDEUserDataData GetUserData()
	{
		GetGameDate().TryGetCustom("UserData", out data);
		return data;
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape does nothing during loading or in game scenes.
			if(Application.loadedLevelName == "Loading" || Application.loadedLevelName.Contains("ingame"))
				return;

			// A lookup by name stops a second exit dialog from being opened.
			if(!GameObject.Find("ExitGame"))
				((GameObject)Instantiate(Resources.Load("ExitGame"))).name = "ExitGame";
		}
	}

	public static Main Singleton()
	{
		if (mainSingleton == null)
		{
			GameObject go = new GameObject();
			go.name = "Main";
			DontDestroyOnLoad(go);
			mainSingleton = go.AddComponent<Main>();
			return mainSingleton;
		}
		return mainSingleton;
	}

}
