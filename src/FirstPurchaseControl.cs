/*
 * Holds the rewards an offer can grant (cash, a car or a map) and the left/right buttons that step
 * selectType1.nowPage. CarReward and MapReward set isunlcok on the data object picked by a
 * zero-based index. Both post "FreashPage" where shown so that open pages redraw. Listeners are
 * added in OnEnable and removed in OnDisable, so turning the object off and on does not register
 * them twice.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;
using milaTor;
public class FirstPurchaseControl : MonoBehaviour
{
    public SelectType1 selectType1;
    public Button leftButton;
    public Button rightButton;
    void Start()
    {

    }
    void OnEnable()
    {
        leftButton.onClick.AddListener(OnLeft);
        rightButton.onClick.AddListener(OnRight);
    }
    void OnDisable()
    {
        leftButton.onClick.RemoveListener(OnLeft);
        rightButton.onClick.RemoveListener(OnRight);
    }
    public void CashReward(int number)
    {
        Main.Singleton().GetUserData().money += number;
    }
    public void CarReward(int number)
    {
        // With a Garage in the scene, the garage's own car objects are changed so its views pick
        // the change up. Otherwise the list is built from the data dictionary in
        // GetKeysBySchema("Car") order, and no notification is posted on that path.
        if (FindObjectOfType<Garage>() != null)
        {
            FindObjectOfType<Garage>().cars[number].isunlcok = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
        }
        else
        {
            List<GameDataEditor.GDECarData> templist = new List<GameDataEditor.GDECarData>();
            List<string> keys = Main.Singleton().GetKeysBySchema("Car");
            for (int i = 0; i < keys.Count; i++)
            {
                GameDataEditor.GDECarData _data;
                GameDataEditor.DictionaryExtensions.TryGetCustom<string, object, GameDataEditor.GDECarData>(GameDataEditor.GDEDataManager.DataDictionary, keys[i], out _data);
                templist.Add(_data);
            }
            templist[number].isunlcok = true;
        }
    }
    public void MapReward(int number)
    {
        List<GameDataEditor.GDESceneDataData> templist = new List<GameDataEditor.GDESceneDataData>();
        List<string> keys = Main.Singleton().GetKeysBySchema("SceneData");
        for (int i = 0; i < keys.Count; i++)
        {
            GameDataEditor.GDESceneDataData _data;
            GameDataEditor.DictionaryExtensions.TryGetCustom<string, object, GameDataEditor.GDESceneDataData>(GameDataEditor.GDEDataManager.DataDictionary, keys[i], out _data);
            templist.Add(_data);
        }
        // A number outside the key list throws. FreshScene needs SceneSelect._instance to be set.
        templist[number].isunlcok = true;
        SceneSelect._instance.FreshScene();
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");

    }

    
    /// <summary>
    /// At the first page the left button is darkened instead of stepping. Otherwise both buttons
    /// return to white and the page goes down by one.
    /// </summary>
    public void OnLeft()
    {
        if (selectType1.nowPage > 0)
        {
            Debug.Log("PrintLeft");
            leftButton.GetComponent<Image>().color = Color.white;
            rightButton.GetComponent<Image>().color = Color.white;
            selectType1.nowPage--;
        }
        else
        {
            leftButton.GetComponent<Image>().color = Color.black;
        }
    }
    public void OnRight()
    {
        // The valid pages are 0 to maxPage - 1. With maxPage 4, pressing right on page 3 only
        // darkens the right button.
        if (selectType1.nowPage < selectType1.maxPage - 1)
        {
            Debug.Log("PrintRight");
            leftButton.GetComponent<Image>().color = Color.white;
            rightButton.GetComponent<Image>().color = Color.white;
            selectType1.nowPage++;
        }
        else
        {
            rightButton.GetComponent<Image>().color = Color.black;
        }
    }

}
