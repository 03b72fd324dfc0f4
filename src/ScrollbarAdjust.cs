/*
 * Replaces a Scrollbar's visible handle with a clone that this component positions itself. It also
 * adds a transparent area whose thickness is scaled by expandScrollBarAreaValue. When not
 * dragging, Update places the clone from the scrollbar's value. While the pointer is down, pointer
 * events move the clone to the pointer and clamp it to the track, and Update turns its position
 * back into the value. Positions are anchored at the track's centre, so offsets run between plus
 * and minus half the free length. CloneHandle runs first, in Start; if the clone, scrollbar or
 * track rect is missing, Update disables the component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollbarAdjust : MonoBehaviour ,IPointerUpHandler,IPointerDownHandler ,IDragHandler ,IEndDragHandler
{
    public Scrollbar scrollbar;
    public ScrollRect scrollRect;
    public RectTransform scrollBarRect;
    public RectTransform handle;
    public RectTransform targetCloneHandle;
    public Vector2 targetAnchorPosition;
    public RectTransform expandArea;
    public float expandScrollBarAreaValue = 1;
    public bool drag;

    public void Reset()
    {
        // Unity calls Reset when the component is added or reset in the editor, filling the fields
        // from a Scrollbar on the same object.
        scrollbar = gameObject.GetComponent<Scrollbar>();
        if (scrollbar)
        {
            handle = scrollbar.handleRect;
            scrollBarRect = scrollbar.GetComponent<RectTransform>();
        }
    }

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        CloneHandle();
    }

    [ContextMenu("CloneHandle")]
    void CloneHandle()
    {
        if(handle != null)
        {
            // The scrollbar still moves the real handle, but with its image off, only the clone is
            // seen.
            handle.gameObject.GetComponent<Image>().enabled = false;

            SetExpandArea();

            SetAnchor();
        }
        
    }

    void SetExpandArea()
    {
        if (expandArea == null)
        {
            expandArea = Instantiate(handle.gameObject).GetComponent<RectTransform>();
            expandArea.GetComponent<Image>().enabled = true;
            // Alpha 0 hides the clone while its Image stays enabled.
            expandArea.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            expandArea.SetParent(handle.parent, false);
            expandArea.name = "ExpandScrollArea"; 
        }

        expandArea.anchorMin = Vector2.one * 0.5f;
        expandArea.anchorMax = Vector2.one * 0.5f;
        expandArea.pivot = Vector2.one * 0.5f;
        expandArea.anchoredPosition = Vector3.zero;
        expandArea.rotation = Quaternion.identity;
        expandArea.localScale = Vector3.one;

        if (scrollbar.direction == Scrollbar.Direction.RightToLeft || scrollbar.direction == Scrollbar.Direction.LeftToRight)
        {
            // For example, a 200x20 horizontal track with a value of 3 gives a 200x60 area; only
            // the cross axis grows.
            expandArea.sizeDelta = new Vector2(scrollBarRect.sizeDelta.x, scrollBarRect.sizeDelta.y * expandScrollBarAreaValue);
        }
        else
        {
            expandArea.sizeDelta = new Vector2(scrollBarRect.sizeDelta.x * expandScrollBarAreaValue, scrollBarRect.sizeDelta.y);
        }
    }

    [ContextMenu("SetAnchor")]
    void SetAnchor()
    {
        if (targetCloneHandle == null)
        {
            targetCloneHandle = Instantiate(handle.gameObject).GetComponent<RectTransform>();
            targetCloneHandle.GetComponent<Image>().enabled = true;
            targetCloneHandle.SetParent(handle.parent, false);
            // Pointing targetGraphic at the clone makes the scrollbar's colour transitions tint
            // the visible handle.
            scrollbar.targetGraphic = targetCloneHandle.GetComponent<Image>();
        }

        targetCloneHandle.anchorMin = Vector2.one * 0.5f;
        targetCloneHandle.anchorMax = Vector2.one * 0.5f;
        targetCloneHandle.pivot = Vector2.one * 0.5f;
        targetCloneHandle.rotation = Quaternion.identity;
        targetCloneHandle.localScale = Vector3.one;

        targetCloneHandle.sizeDelta = scrollBarRect.sizeDelta;

        if (scrollbar.direction == Scrollbar.Direction.RightToLeft || scrollbar.direction == Scrollbar.Direction.LeftToRight)
        {
            // The clone's length is the track length times scrollbar.size, e.g. 200 * 0.25 = 50.
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.sizeDelta.x * scrollbar.size, scrollBarRect.sizeDelta.y);
        }
        else
        {
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.sizeDelta.x, scrollBarRect.sizeDelta.y * scrollbar.size);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!drag)
            AdjustRect();
        else
            AdjustScrollValue();
        
    }

    void AdjustScrollValue()
    {
        if (targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            // Size is recomputed every frame, so a change in scrollbar.size shows up at once.
            SetAnchor();

            targetAnchorPosition = targetCloneHandle.anchoredPosition;

            // OffsetValue undoes OffsetPercent. TopToBottom and RightToLeft negate the offset
            // because their value grows toward negative coordinates.
            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
                scrollbar.value = OffsetValue(targetAnchorPosition.y, scrollBarRect.sizeDelta.y);
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
                scrollbar.value = OffsetValue(-targetAnchorPosition.y, scrollBarRect.sizeDelta.y);
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
                scrollbar.value = OffsetValue(targetAnchorPosition.x, scrollBarRect.sizeDelta.x);
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
                scrollbar.value = OffsetValue(-targetAnchorPosition.x, scrollBarRect.sizeDelta.x);
        }
        else
        {
            this.enabled = false;
        }
    }

    [ContextMenu("AdjustRect")]
    void AdjustRect()
    {
        if (targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            SetAnchor();

            targetAnchorPosition = targetCloneHandle.anchoredPosition;

            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
                targetAnchorPosition.y = OffsetPercent() * scrollBarRect.sizeDelta.y;
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
                targetAnchorPosition.y = -OffsetPercent() * scrollBarRect.sizeDelta.y;
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
                targetAnchorPosition.x = OffsetPercent() * scrollBarRect.sizeDelta.x;
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
                targetAnchorPosition.x = -OffsetPercent() * scrollBarRect.sizeDelta.x;

            targetCloneHandle.anchoredPosition = targetAnchorPosition;
        }
        else
        {
            this.enabled = false;
        }

    }

    public float OffsetPercent()
    {
        // Value 1 with size 0.25 gives 0.5 * 0.75 = 0.375; on a 200-long track that is 75, so a
        // 50-long handle reaches the track end at 100.
        return (scrollbar.value - 0.5f) * (1 - scrollbar.size);
    }

    public float OffsetValue(float offset, float length)
    {
        // Inverse of the above: OffsetValue(75, 200) = 0.375 / 0.75 + 0.5 = 1.
        return offset / length / (1 - scrollbar.size) + 0.5f;
    }

    public float MaxOffsetValue()
    {
        // The largest offset as a fraction of track length; 0.375 for size 0.25.
        return (1 - scrollbar.size) * 0.5f;
    }

    public void UpDateScrollRect()
    {
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        targetCloneHandle.position = eventData.position;
        // With drag cleared, the next Update again places the clone from the scrollbar value.
        drag = false;
        ClampHandle();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Setting drag first lets this frame's Update read the value from the clone.
        drag = true;
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    public void OnDrag(PointerEventData eventData)
    {
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    [ContextMenu("ClampHandle")]
    public void ClampHandle()
    {
        // The clone is clamped along the scroll axis, and its cross-axis offset is zeroed so it
        // stays on the track's centre line.
        targetAnchorPosition = targetCloneHandle.anchoredPosition;

        if (scrollbar.direction == Scrollbar.Direction.LeftToRight || scrollbar.direction == Scrollbar.Direction.RightToLeft)
        {
            targetAnchorPosition.x = Mathf.Clamp(targetAnchorPosition.x, -scrollBarRect.sizeDelta.x * MaxOffsetValue(), scrollBarRect.sizeDelta.x * MaxOffsetValue());
            targetAnchorPosition.y = 0;
        }
        else
        {
            targetAnchorPosition.x = 0;
            targetAnchorPosition.y = Mathf.Clamp(targetAnchorPosition.y, -scrollBarRect.sizeDelta.y * MaxOffsetValue(), scrollBarRect.sizeDelta.y * MaxOffsetValue());
        }

        targetCloneHandle.anchoredPosition = targetAnchorPosition;
    }

}
