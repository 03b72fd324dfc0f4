/*
 * Supplies an EnhancedScroller with the paint list of the car at garage.nowCar, repeated
 * dataNumberMuti times, using CarItemsView cells. FreshView rebuilds the list from whichever car
 * is current, so it must run after nowCar changes. Pass reloadData true when the list length
 * changes, because only ReloadData makes the scroller read GetNumberOfCells again.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
public class PaintItemControl : MonoBehaviour, IEnhancedScrollerDelegate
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
            for (var j = 0; j < garage.cars[garage.nowCar].paint_list.Count; j++)
            {
                _data.Add(garage.cars[garage.nowCar].paint_list[j]);
            }
        }
        scroller.ReloadData();
    }
    public void JumpTo(int item_i)
    {
        if (_data != null)
        {
            // With 4 paints and dataNumberMuti 3, one copy is 4 long, so JumpTo(0) goes to index 0
            // - 2 + 4 = 2 in the first copy.
            scroller.JumpToDataIndex(item_i - 2 + _data.Count / scroller.dataNumberMuti, 0, 0, true, EnhancedScroller.TweenType.immediate, 0);
        }
    }
    public void FreshView(bool reloadData = false)
    {
        if (_data != null)
        {
            _data.Clear();

            for (var i = 0; i < scroller.dataNumberMuti; i++)
            {
                for (var j = 0; j < garage.cars[garage.nowCar].paint_list.Count; j++)
                {
                    _data.Add(garage.cars[garage.nowCar].paint_list[j]);
                }
            }
        }
        if (reloadData)
        {
            scroller.ReloadData();
        }

        // This runs even when reloadData is true, so visible cells redraw from the rebuilt list.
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
        // The remainder is the paint's position in paint_list: with 12 entries in 3 copies,
        // dataIndex 9 gives 9 % 4 = 1.
        cellView.number = dataIndex % (_data.Count / scroller.dataNumberMuti);
        cellView.parentEnhancedScroller = scroller;
        cellView.garage = garage;
        cellView.SetData(_data[dataIndex]);
        return cellView;
    }
}
