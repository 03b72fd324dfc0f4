using UnityEngine;
using eeGames.Widget;

/// <summary>
/// The garage top bar: its buttons open the daily bonus panel and the first-purchase offer panel
/// (widgets of the garage's WidgetManager; a panel already open is not opened twice).
/// </summary>
public class TopBarW : Widget
{
    public void OnDailyClick()
    {
        Open(WidgetName.DailyPanel);
    }

    public void OnFirstPuechaseClick()
    {
        Open(WidgetName.FirstPurchasePanel);
    }

    void Open(WidgetName panel)
    {
        if (WidgetManager.Instance.GetWidget(panel) == null)
            WidgetManager.Instance.Push(panel);
    }
}
