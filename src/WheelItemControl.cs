/*
 * Supplies an EnhancedScroller with the wheel list of the car at garage.nowCar, repeated
 * dataNumberMuti times, using CarItemsView cells. Start sets the delegate before loading so
 * ReloadData can query this object. FreshView must be called after nowCar changes. Pass reloadData
 * true when the wheel count differs, because only ReloadData makes the scroller read
 * GetNumberOfCells again.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using UnityEngine.UI;
public class WheelItemControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    private SmallList<GameDataEditor.GDEItemData> _data;
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    public Garage garage;

    public float CellViewSize = 113f;
    void Start()
    {
        scroller.Delegate = this;
        LoadData();
    }
    private void LoadData()
    {
        _data = new SmallList<GameDataEditor.GDEItemData>();
        for (var i = 0; i < scroller.dataNumberMuti; i++)
        {
            // The inner loop walks one car's wheels, so each copy keeps wheel_list order.
            for (var j = 0; j < garage.cars[garage.nowCar].wheel_list.Count; j++)
            {
                _data.Add(garage.cars[garage.nowCar].wheel_list[j]);
            }
        }
        scroller.ReloadData();
    }
    public void JumpTo(int item_i)  //不scroll跳頁。
    {
        if (_data != null)
        {
            // With 5 wheels and 3 copies, JumpTo(3) goes to 3 - 2 + 5 = 6, inside the second copy.
            scroller.JumpToDataIndex(item_i-2+_data.Count/scroller.dataNumberMuti, 0, 0, true, EnhancedScroller.TweenType.immediate, 0);
        }
    }
    public void FreshView(bool reloadData = false)
    {
        if (_data != null)
        {
            _data.Clear();

            for (var i = 0; i < scroller.dataNumberMuti; i++)
            {
                for (var j = 0; j < garage.cars[garage.nowCar].wheel_list.Count; j++)
                {
                    _data.Add(garage.cars[garage.nowCar].wheel_list[j]);
                }
            }
        }
        if (reloadData)
        {
            scroller.ReloadData();
        }

        // This redraws the visible cells from the rebuilt list whether or not a full reload
        // happened.
        scroller.RefreshActiveCellViews();
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return CellViewSize;
    }
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        CarItemsView cellView = scroller.GetCellView(cellViewPrefab) as CarItemsView;
        cellView.name = "Cell_" + dataIndex + "_" + dataIndex % (_data.Count / scroller.dataNumberMuti);
        // The remainder maps a data index in any copy back to the wheel's index in wheel_list.
        // WheelDragEnd later receives this index.
        cellView.number = dataIndex % (_data.Count / scroller.dataNumberMuti);
        cellView.parentEnhancedScroller = scroller;
        cellView.garage = garage;
        cellView.SetData(_data[dataIndex]);
        return cellView;
    }
}
