/*
 * Cell view for one wheel or paint item of the current car, used by both item scrollers. A paint
 * cell is tinted with paintcolor and a wheel cell loads an icon sprite, and both show a lock
 * overlay while the item is locked. OnClick opens or closes the WatchAdToUnlockItem prompt and
 * then posts ChangeColor or ChangeWheel so listeners preview the item. BuyYes unlocks the item by
 * spending the player's money, and WatchBuyOk unlocks it at no cost. OnClick_Jump and JumpOver
 * work like the car cell but end in PaintDragEnd or WheelDragEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
public class CarItemsView : EnhancedScrollerCellView
{
    public GameDataEditor.GDEItemData _data;
    public Image view;
    public GameObject lockObj;
    /// <summary>
    /// Set on the prefab. It picks the tint or icon display, the prompt text, the notification name
    /// and the garage method that is called.
    /// </summary>
    public ItemType type;
    public Garage garage;
    public int number;
    private int _number;
    public void SetData(GameDataEditor.GDEItemData data)
    {
        _data = data;
        RefreshCellView();
    }
    public override void RefreshCellView()
    {
        SetLock(!_data.isunlcok);
        if (type == ItemType.paint)
        {
            view.color = _data.paintcolor;
        }
        else
        {
            view.overrideSprite = Resources.Load<Sprite>("Icon/" + _data.icon);
            view.SetNativeSize();
        }
    }
    public void SetLock(bool isLock = true)
    {
        lockObj.SetActive(isLock);
    }
    public enum ItemType
    {
        wheel,paint,
    }
    public void OnClick()
    {
        if (_data.isunlcok)
        {
            WatchAdToUnlockItem.CloseInfo();
        }
        else
        {
            if (type == ItemType.paint)
            {
                // The last two strings must match the BuyYes and WatchBuyOk method names on this
                // object. Renaming either method breaks the link.
                WatchAdToUnlockItem.AddInfo(this.gameObject, "Do you wanna unlock this paint?", _data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
            if (type == ItemType.wheel)
            {
                WatchAdToUnlockItem.AddInfo(this.gameObject, "Do you wanna unlock this tyre?", _data.money.ToString(), "BuyYes", "WatchBuyOk");
            }
            
        }
        // This runs whether or not the item is unlocked, so a locked item is still previewed while
        // the prompt is open.
        ChangeData();
    }
    void ChangeData()
    {
        if (type == ItemType.paint)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }
        if (type == ItemType.wheel)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
    }
    void WatchBuyOk()
    {
        // Unlocking sets the flag on the shared data object itself, so every cell showing the same
        // item sees the change on its next refresh.
        _data.isunlcok = true;
        SetLock(false);
        ChangeData();
        MasterAudio.PlaySound("Buy", 1);
    }
    void BuyYes()
    {
        //花了錢解鎖
        if (Main.Singleton().GetUserData().money >= _data.money)
        {
            Main.Singleton().GetUserData().money -= _data.money;
            _data.isunlcok = true;
            SetLock(false);
            ChangeData();
            MasterAudio.PlaySound("Buy", 1);
        }
        else
        {
            // "GoShop" and "OnClick" name methods on this object that the info window is given.
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, "OnClick", false,0,string.Empty,false);
        }
    }
    void GoShop()
    {
        wSingleton<milaTor.Widget.WidgetManager>.Instance.Push(milaTor.Widget.WidgetName.ShopPanle);
    }
    public void OnClick_Jump()
    {
        // Computes the same centre-and-wrap target as the car cell. The item index is saved before
        // the tween because pooled cells can be reassigned.
        int targetIndex = this.dataIndex - parentEnhancedScroller.centerNumber;
        if (targetIndex < 0)
        {
            targetIndex = this.dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;
        }
        _number = this.number;
        parentEnhancedScroller.JumpToDataIndex(targetIndex, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
    }
    public void JumpOver()
    {
        if (type == ItemType.paint)
        {
            garage.PaintDragEnd(_number);
        }
        if (type == ItemType.wheel)
        {
            garage.WheelDragEnd(_number);
        }

    }
}
