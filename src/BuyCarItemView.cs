/*
 * Shows one car in the purchase scroller: an icon loaded from Resources/Icon/CarIcons by the car's
 * number, a lock overlay while isunlcok is false, and a gift marker when buycarneedrealmoney
 * equals "gift". A click scrolls the parent scroller toward this cell with a 0.2 second linear
 * tween, and JumpOver then hands the remembered car index to Garage.BuyCarDragEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
public class BuyCarItemView : EnhancedScrollerCellView
{
    private GameDataEditor.GDECarData _data;
    public Image view;
    public GameObject lockObj;
    public GameObject giftImage;
    public Garage garage;
    public int number;
    private int _number;
    public void SetData(GameDataEditor.GDECarData data)
    {
        _data = data;
        RefreshCellView();
    }
    public override void RefreshCellView()
    {
        SetLock(!_data.isunlcok);
        view.overrideSprite = Resources.Load<Sprite>("Icon/CarIcons/" + _data.number);
        view.SetNativeSize();
        if (_data.buycarneedrealmoney == "gift")
        {
            giftImage.SetActive(true);
        }
        else
        {
            giftImage.SetActive(false);
        }
    }
    public void SetLock(bool isLock = true)
    {
        lockObj.SetActive(isLock);
    }
    public void OnClick()
    {
        // Subtracting centerNumber gives the start index that brings this cell to the centre slot.
        // A negative result wraps around the end: with centerNumber 2, dataIndex 1 and 15 cells,
        // -1 becomes 14.
        int targetIndex = this.dataIndex - parentEnhancedScroller.centerNumber;
        if (targetIndex < 0)
        {
            targetIndex = this.dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;    
        }
        // The index is copied at click time because pooled cell views get new data through
        // GetCellView, and number may change before the tween's callback runs.
        _number = this.number;
        parentEnhancedScroller.JumpToDataIndex(targetIndex, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f,JumpOver);
    }
    public void JumpOver()
    {
        // Both branches make the same call, so gift and paid cars end up on the same path here.
        if (_data.buycarneedrealmoney != "gift")
        {
            garage.BuyCarDragEnd(_number);
        }
        else
        {
            garage.BuyCarDragEnd(_number);
        }
        
    }
}
