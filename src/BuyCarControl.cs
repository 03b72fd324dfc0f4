/*
 * Feeds an EnhancedScroller with the garage's car list repeated dataNumberMuti times end to end,
 * so each car appears once per copy. Start registers this object as the scroller's delegate before
 * loading, because the scroller's ReloadData calls back into GetNumberOfCells, GetCellViewSize and
 * GetCellView, which all read _data. freshData rebuilds the same repeated list in place and asks
 * the visible cells to redraw. JumpTo positions the view inside the repeated copies.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    private SmallList<GameDataEditor.GDECarData> _data;
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    public Garage garage;
    public float CellViewSize = 113f;

    void Start()
    {
        scroller.Delegate = this;
        LoadData();
    }
    /// <summary>
    /// Worked example: with 5 cars and dataNumberMuti 3, _data holds 15 entries and one copy is 5
    /// long, so JumpTo(1) jumps to data index 5 - 2 + 1 = 4, which lies in the second copy.
    /// </summary>
    public void JumpTo(int item_i)
    {
        if (_data != null)
        {
            // Jumps without a tween. One copy is _data.Count / dataNumberMuti long.
            scroller.JumpToDataIndex(_data.Count / scroller.dataNumberMuti - 2 + item_i, 0, 0, true, EnhancedScroller.TweenType.immediate, 0);
        }        
    }
    private void LoadData()
    {
        // Each call builds a fresh list. The outer loop counts copies and the inner loop walks
        // garage.cars, so the order is car0..carN, car0..carN, and so on.
        _data = new SmallList<GameDataEditor.GDECarData>();
        for (var i = 0; i < scroller.dataNumberMuti; i++)
        {
            for (var j = 0; j < garage.cars.Count; j++)
            {
                _data.Add(garage.cars[j]);
            }   
        }      
        scroller.ReloadData();
    }
    public void freshData()
    {
        if (_data != null)
        {
            _data.Clear();
            for (var i = 0; i < scroller.dataNumberMuti; i++)
            {
                for (var j = 0; j < garage.cars.Count; j++)
                {
                    _data.Add(garage.cars[j]);
                }
            }
        }
        // The cell count is not reloaded here, so this keeps the view in step with changed car
        // fields rather than with a changed number of cars.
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
        BuyCarItemView cellView = scroller.GetCellView(cellViewPrefab) as BuyCarItemView;
        // Taking dataIndex modulo the length of one copy maps any copy back to the car's position
        // in garage.cars: with 15 entries in 3 copies, dataIndex 7 gives 7 % 5 = 2. The same value
        // goes into number, which the cell later passes to the garage.
        cellView.name = "Cell_" + dataIndex + "_" + dataIndex% (_data.Count/scroller.dataNumberMuti);
        cellView.number = dataIndex % (_data.Count / scroller.dataNumberMuti);
        cellView.parentEnhancedScroller = scroller;
        cellView.garage = garage;
        cellView.SetData(_data[dataIndex]);
        return cellView;
    }
}
