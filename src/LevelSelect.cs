/*
 * Builds the level-select grid at start: one icon for each LevelData key, each given its level
 * number, its stars and its lock state from the game data.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class LevelSelect : MonoBehaviour {
	
	public LevelListMaker maker;
	public SelectType1 pageSelect;
	
	void Start () 
	{
		//decide the level list
		List<string> levelKeys = Main.Singleton().GetKeysBySchema("LevelData");

		List<GameObject> icons = maker.MakeList(levelKeys.Count);

		for (int i = 0 ; i < icons.Count ; i ++)
		{
			GDELevelDataData levelData;
			Main.Singleton().GetGameDate().TryGetCustom(levelKeys[i], out levelData);

			// Drops the first five characters of the key, so a key like level12 gives 12.
			icons[i].GetComponent<LevelIcon>().level = int.Parse(levelData.Key.Remove(0,5));
			icons[i].GetComponent<LevelIcon>().starCount = levelData.nowStars;

			if(levelData.isunlcok == false)
			{
				icons[i].GetComponent<LevelIcon>().SetLock();
			}
			else
			{
				icons[i].GetComponent<LevelIcon>().SetUnLock();
			}
		}
	}

	public void Back()
	{
		Loading.LoadScene("Garage","Loading");
	}

}
