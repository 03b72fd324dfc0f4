// Small working replacement of the eeGames.Widget library: widget panels shown on a stack by their manager.
namespace eeGames.Widget
{
    public enum WidgetName { ShopPanle, SaveMePanel, DailyPanel, FirstPurchasePanel }

    public class Widget : StackWidget<WidgetName>
    {
        protected virtual void Awake() { }
    }

    public class WidgetManager : WidgetStack<WidgetManager, WidgetName, Widget> { }
}
