// Small working replacement of the eeGames.Widget library: widget panels shown on a stack by their manager.
using System.Collections.Generic;
using UnityEngine;

namespace eeGames.Widget
{
    public enum WidgetName { ShopPanle, SaveMePanel, DailyPanel, FirstPurchasePanel }

    /// <summary>A panel the WidgetManager shows; its prefab is the Resources object "Widgets/&lt;name&gt;".</summary>
    public class Widget : MonoBehaviour
    {
        internal WidgetManager owner;
        internal WidgetName widgetName;
        bool closing;

        protected virtual void Awake() { }

        /// <summary>Takes the widget off its manager's stack and destroys its object.</summary>
        public virtual void DestroyWidget()
        {
            if (closing) return;
            closing = true;
            if (owner != null) owner.Forget(this);
            Destroy(gameObject);
        }
    }

    /// <summary>Shows widget prefabs on top of a stack; the top one is popped first.</summary>
    public class WidgetManager : wSingleton<WidgetManager>
    {
        readonly List<Widget> stack = new List<Widget>();

        public int nowStackSize { get { stack.RemoveAll(w => w == null); return stack.Count; } }

        /// <summary>Instantiates the prefab of name and puts it on top (animate: play its show tween).</summary>
        public void Push(WidgetName name, bool animate = true)
        {
            GameObject prefab = Resources.Load<GameObject>("Widgets/" + name);
            if (prefab == null) return;
            GameObject go = Instantiate(prefab);
            go.transform.SetParent(transform, false);
            go.SetActive(true);
            Widget widget = go.GetComponent<Widget>();
            if (widget == null) widget = go.AddComponent<Widget>();
            widget.owner = this;
            widget.widgetName = name;
            stack.Add(widget);
        }

        /// <summary>The topmost shown widget of that name, or null.</summary>
        public Widget GetWidget(WidgetName name)
        {
            for (int i = stack.Count - 1; i >= 0; i--)
                if (stack[i] != null && stack[i].widgetName == name) return stack[i];
            return null;
        }

        /// <summary>Removes the top widget.</summary>
        public void Pop(bool animate = true)
        {
            stack.RemoveAll(w => w == null);
            if (stack.Count > 0) stack[stack.Count - 1].DestroyWidget();
        }

        /// <summary>Removes the topmost widget of that name.</summary>
        public void Pop(WidgetName name, bool animate = true)
        {
            Widget widget = GetWidget(name);
            if (widget != null) widget.DestroyWidget();
        }

        internal void Forget(Widget widget)
        {
            stack.Remove(widget);
        }
    }
}
