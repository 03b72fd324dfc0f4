// Small working replacement of the widget libraries: the panel stack that the eeGames and milaTor managers share.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A panel a widget manager shows; its prefab is the Resources object "Widgets/&lt;name&gt;".</summary>
public class StackWidget<TName> : MonoBehaviour
{
    internal System.Action<StackWidget<TName>> forget;
    internal TName widgetName;
    bool closing;

    /// <summary>Takes the widget off its manager's stack and destroys its object.</summary>
    public virtual void DestroyWidget()
    {
        if (closing) return;
        closing = true;
        if (forget != null) forget(this);
        Destroy(gameObject);
    }
}

/// <summary>Shows widget prefabs on top of a stack; the top one is popped first.</summary>
public class WidgetStack<TManager, TName, TWidget> : wSingleton<TManager>
    where TManager : MonoBehaviour where TWidget : StackWidget<TName>
{
    readonly List<TWidget> stack = new List<TWidget>();

    public int nowStackSize { get { stack.RemoveAll(w => w == null); return stack.Count; } }

    /// <summary>Instantiates the prefab of name and puts it on top (animate: play its show tween).</summary>
    public void Push(TName name, bool animate = true)
    {
        GameObject prefab = Resources.Load<GameObject>("Widgets/" + name);
        if (prefab == null) return;
        GameObject go = Instantiate(prefab);
        go.transform.SetParent(transform, false);
        go.SetActive(true);
        TWidget widget = go.GetComponent<TWidget>();
        if (widget == null) widget = go.AddComponent<TWidget>();
        widget.forget = w => stack.Remove((TWidget)w);
        widget.widgetName = name;
        stack.Add(widget);
    }

    /// <summary>The topmost shown widget of that name, or null.</summary>
    public TWidget GetWidget(TName name)
    {
        for (int i = stack.Count - 1; i >= 0; i--)
            if (stack[i] != null && EqualityComparer<TName>.Default.Equals(stack[i].widgetName, name)) return stack[i];
        return null;
    }

    /// <summary>Removes the top widget.</summary>
    public void Pop(bool animate = true)
    {
        stack.RemoveAll(w => w == null);
        if (stack.Count > 0) stack[stack.Count - 1].DestroyWidget();
    }

    /// <summary>Removes the topmost widget of that name.</summary>
    public void Pop(TName name, bool animate = true)
    {
        TWidget widget = GetWidget(name);
        if (widget != null) widget.DestroyWidget();
    }
}
