/*
 * Hides the buy controls on an offer button once the car or map it sells is already unlocked.
 * CheckState runs two seconds after Start. For a car it hides the "BuyButton" child and disables
 * the Button; for a map it also hides the "Special" child. Car data comes from the scene's Garage
 * when there is one, otherwise from the game data dictionary. Map data is collected from every
 * SceneData key and picked by position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class FirstPurchaseButtonStateCheck : MonoBehaviour 
{
    public PurchaseType type;
    public int number;

	void Start () 
    {
        // Invoke finds the method by its string name, so renaming CheckState breaks it without a
        // compile error.
        Invoke("CheckState", 2f);
	}
    public void CheckState()
    {
        if (type == PurchaseType.Car)
        {
            if (GetCarData(number).isunlcok)
            {
                transform.FindChild("BuyButton").gameObject.SetActive(false);
                GetComponent<Button>().enabled = false;
            }
        }
        else if (type == PurchaseType.Map)
        {
            if (GetMapData(number).isunlcok)
            {
                GetComponent<Button>().enabled = false;
                transform.FindChild("BuyButton").gameObject.SetActive(false);
                transform.FindChild("Special").gameObject.SetActive(false);
            }
        }
    }
    public enum PurchaseType
    {
        Car,Map
    }
    public GameDataEditor.GDECarData GetCarData(int number)
    {
        if (FindObjectOfType<Garage>() != null)
        {
            return FindObjectOfType<Garage>().cars[number];
        }
        else
        {
            GameDataEditor.GDECarData _data;
            // number is zero-based while the keys start at one: number 0 reads "car1".
            GameDataEditor.DictionaryExtensions.TryGetCustom<string, object, GameDataEditor.GDECarData>(GameDataEditor.GDEDataManager.DataDictionary, "car" + (number + 1), out _data);
            return _data;
        }
    }
    public GameDataEditor.GDESceneDataData GetMapData(int number)
    {
        // The whole list is rebuilt on each call, in the order GetKeysBySchema returns. A number
        // outside that list throws.
        List<GameDataEditor.GDESceneDataData> templist = new List<GameDataEditor.GDESceneDataData>();
        List<string> keys = Main.Singleton().GetKeysBySchema("SceneData");
        for (int i = 0; i < keys.Count; i++)
        {
            GameDataEditor.GDESceneDataData _data;
            GameDataEditor.DictionaryExtensions.TryGetCustom<string, object, GameDataEditor.GDESceneDataData>(GameDataEditor.GDEDataManager.DataDictionary, keys[i], out _data);
            templist.Add(_data);
        }
        return templist[number];
    }

}
