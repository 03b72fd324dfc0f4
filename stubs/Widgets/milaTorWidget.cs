// Small working replacement of the milaTor.Widget library: widget panels shown on a stack by their manager.
namespace milaTor.Widget
{
    public enum WidgetName { ShopPanle, FirstPuechaseTipPanel, FreeModeEndReewardPanel }

    public class Widget : StackWidget<WidgetName> { }

    public class WidgetManager : WidgetStack<WidgetManager, WidgetName, Widget> { }
}
