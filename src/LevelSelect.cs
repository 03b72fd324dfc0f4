using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class LevelSelect : MonoBehaviour {
	
	public LevelListMaker maker;
	public SelectType1 pageSelect;
	
	void Start () 
	{
		//decide the level list
		List<string> test = Main.Sington().GetKeysBySchema("LevelData");

		List<GameObject> objs = maker.MakeList(test.Count);

		for (int i = 0 ; i < objs.Count ; i ++)
		{
			GDELevelDataData temp;
			Main.Sington().GetGameDate().TryGetCustom(test[i], out temp);

			// Drops the first five characters of the key and parses the rest, so keys need a
			// five-character prefix followed by a number.
			objs[i].GetComponent<LevelIcon>().level = int.Parse(temp.Key.Remove(0,5));
			objs[i].GetComponent<LevelIcon>().starCount = temp.nowStars;

			if(temp.isunlcok == false)
			{
				objs[i].GetComponent<LevelIcon>().SetLock();
			}
			else
			{
				objs[i].GetComponent<LevelIcon>().SetUnLock();
			}
		}
	}

	public void Back()
	{
		Loading.LoadScene("Garage","Loading");
	}

}
