/*
 * Sets up and runs the coin shop screen. GetCashButtons collects the BuyCashButton children in
 * hierarchy order. FillInfos copies the key, price, coin amount and icon at each index of the
 * parallel lists onto the button at that index, and shows the hot image only on the last hotCount
 * buttons. Back returns to the previous scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Shop : MonoBehaviour
{
    public List<BuyCashButton> cashButtons = new List<BuyCashButton>();
    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<int> itemsAddCoinCount = new List<int>();
    public int hotCount = 3;
	// Use this for initialization
	void Start ()
    {

	}

    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(gameObject.GetComponentsInChildren<BuyCashButton>());
        // Sorting by sibling index makes each list index match the button's place under its
        // parent, which the parallel data lists depend on.
        cashButtons.Sort((a, b) => a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex());
    }

    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        // Every data list must have at least as many entries as cashButtons, since each is read at
        // the same index.
        for(int i=0;i<cashButtons.Count;i++)
        {
            cashButtons[i].key = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];
            cashButtons[i].AddCoin = itemsAddCoinCount[i];
            cashButtons[i].FillInfo();
            cashButtons[i].icon.sprite = cashButtonsIcons[i];
            cashButtons[i].icon.SetNativeSize();
            // With 6 buttons and hotCount 3, buttons 0 to 2 hide the hot image and 3 to 5 show it.
            // A hotCount of 0 hides it on all of them.
            if(i<cashButtons.Count-hotCount)
            {
                if(cashButtons[i].hotImage)
                {
                    cashButtons[i].hotImage.gameObject.SetActive(false);
                }
            }
            else
            {
                if(cashButtons[i].hotImage)
                {
                    cashButtons[i].hotImage.gameObject.SetActive(true);
                }
                
            }
        }
    }

    public void Back()
    {
        // Returning to the Garage goes through the "Loading" scene; any other scene uses
        // ChangeScene.StartChange.
        if (ChangeScene.lastSceneName == "Garage")
        {
            Loading.LoadScene(ChangeScene.lastSceneName, "Loading");
        }
        else
        {
            ChangeScene.StartChange(ChangeScene.lastSceneName, 2);
        }
    }
    void OnBuy1()
    {

    }
    void OnBuy2()
    {

    }
    void OnBuy3()
    {
    }
    void OnBuy4()
    {
    }
    void OnBuy5()
    {
    }
    void OnBuy6()
    {
    }
}
