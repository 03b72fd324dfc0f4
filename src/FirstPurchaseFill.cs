/*
 * An editor helper run from the component's context menu. GetCashButtons collects the
 * FirstPurchaseItem components under this object, and FillInfos copies the parallel lists into
 * them by position.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirstPurchaseFill : MonoBehaviour 
{
    public List<FirstPurchaseItem> cashButtons = new List<FirstPurchaseItem>();
    public List<Sprite> cashButtonsIcons = new List<Sprite>();
    public List<string> itemsPurchaseKey = new List<string>();
    public List<float> itemsPurchasePrice = new List<float>();
    public List<string> headerInfo = new List<string>();
    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(this.gameObject.GetComponentsInChildren<FirstPurchaseItem>());
        // Sorting by sibling index lines the buttons up with hierarchy order, so element i of each
        // list goes to the i-th button.
        cashButtons.Sort((a,b)=> 
            {
                return a.transform.GetSiblingIndex()-b.transform.GetSiblingIndex();
            });
        
    }
    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        // Every list needs at least cashButtons.Count entries or indexing throws. "f2" formats to
        // two decimals, so 5 shows as "$5.00".
        for (int i = 0; i < cashButtons.Count; i++)
        {
            cashButtons[i].purchaseId = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];
            cashButtons[i].priceText.text = "$" + itemsPurchasePrice[i].ToString("f2");
            cashButtons[i].icon.sprite = cashButtonsIcons[i];
            cashButtons[i].icon.SetNativeSize();
            cashButtons[i].addText.text = headerInfo[i];
        }
    }

}
