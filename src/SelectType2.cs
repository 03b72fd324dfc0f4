/// <summary>
/// Pages a RectTransform by dragging. OnDrag moves rectTransfrom by the scaled pointer delta and
/// recomputes nowPage from its offset from the rest position captured in Awake. OnEndDrag can step
/// nowPage by one on a fast flick. While not dragging, Update eases the rect to that page's slot.
/// Update also splits the live offset into a whole page and a quantized fraction, which
/// FreshItemPositions or FreshItemPositionsLerp use to place itemTransforms around a ring of target
/// points.
/// </summary>
public class SelectType2 : PageSelect, UnityEngine.EventSystems.IPointerUpHandler, UnityEngine.EventSystems.IEventSystemHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEndDragHandler
{
	/// <summary>
	/// When true, ClampNowPage leaves nowPage below 0 or above maxPage - 1 unchanged.
	/// </summary>
	public bool isLoop;

	/// <summary>
	/// Set from eventData.dragging in OnDrag and cleared in OnEndDrag; while true, Update does not
	/// ease the rect.
	/// </summary>
	public bool draging;

	public UnityEngine.RectTransform rectTransfrom;

	public bool moveY;

	public bool fixLimit;

	private UnityEngine.Vector2 oldPosition;

	/// <summary>
	/// Rest position for page 0; page n sits pageDistance * n before it along each moving axis.
	/// </summary>
	private UnityEngine.Vector2 oldAnchoredPosition;

	/// <summary>
	/// Page at pointer down, letting OnEndDrag apply a flick only when the drag itself did not
	/// change page.
	/// </summary>
	private int oldPage;

	/// <summary>
	/// Converts screen pixels to an 800-wide reference, e.g. a 1600-pixel screen gives 0.5.
	/// </summary>
	private float screenScale;

	public bool userLerpMoveItem;

	public bool ignoreOffset;

	public float offsetValue;

	public int currentPointOffsetPage;

	public float itemParentAnchorPosition;

	public float pageValue;

	public float moveScale = 3f;

	public float moveSpeed = 5f;

	/// <summary>
	/// Threshold on the raw delta of the last drag event, in screen pixels.
	/// </summary>
	public float movePageByDragSpeed = 50f;

	public bool moveX = true;

	public float pageDistance = 1280f;

	/// <summary>
	/// Distance under which Update snaps straight to the target instead of easing.
	/// </summary>
	public float lerpValue = 0.5f;

	private UnityEngine.Vector2 lastDragDelta = UnityEngine.Vector2.zero;

	public System.Collections.Generic.List<UnityEngine.RectTransform> itemTransforms = new System.Collections.Generic.List<UnityEngine.RectTransform>();

	/// <summary>
	/// Target point where the item whose index equals currentPointOffsetPage is placed.
	/// </summary>
	public int showPointIndex = 4;

	public System.Collections.Generic.List<UnityEngine.RectTransform> itemTransformTargetPoints = new System.Collections.Generic.List<UnityEngine.RectTransform>();

	public float itemTargetPositionLerpSpeed = 50f;

	/// <summary>
	/// Offsets are truncated to steps of 1 / offsetValueUnit, so 50 gives steps of 0.02.
	/// </summary>
	public float offsetValueUnit = 50f;

	public float preOffsetValue = 1f;

	private void Awake()
	{
		this.screenScale = 800f / (float)UnityEngine.Screen.width;
		// Whatever position the rect has at Awake becomes page 0, so it must be laid out at rest
		// by then.
		this.oldAnchoredPosition = this.rectTransfrom.anchoredPosition;
	}

	public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
	}

	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
	{
		this.oldPage = this.nowPage;
	}

	public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		this.draging = false;
		// A drag that already crossed to another page is not also treated as a flick, so one
		// gesture moves at most one page per axis here.
		if (this.nowPage != this.oldPage)
		{
			return;
		}
		if (this.moveX)
		{
			// lastDragDelta is the last drag delta, so a fast flick right or up steps back one page and a
			// fast flick left or down steps forward one.
			if (this.lastDragDelta.x > this.movePageByDragSpeed)
			{
				this.nowPage--;
			}
			if (this.lastDragDelta.x < -this.movePageByDragSpeed)
			{
				this.nowPage++;
			}
		}
		// With both moveX and moveY set, each axis can step, so nowPage can change by two.
		if (this.moveY)
		{
			if (this.lastDragDelta.y > this.movePageByDragSpeed)
			{
				this.nowPage--;
			}
			if (this.lastDragDelta.y < -this.movePageByDragSpeed)
			{
				this.nowPage++;
			}
		}
		this.ClampNowPage();
	}

	private void ClampNowPage()
	{
		if (this.nowPage < 0)
		{
			if (!this.isLoop)
			{
				this.nowPage = 0;
			}
		}
		if (this.nowPage > this.maxPage - 1)
		{
			if (!this.isLoop)
			{
				this.nowPage = this.maxPage - 1;
			}
		}
	}

	public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		// Offset from rest, measured before this event moves the rect.
		UnityEngine.Vector2 anchoredPosition = this.rectTransfrom.anchoredPosition - this.oldAnchoredPosition;
		if (this.moveX)
		{
			// The page comes from the offset from rest before this event's delta is applied.
			this.nowPage = this.RoundToInt(-anchoredPosition.x / this.pageDistance);
		}
		if (this.moveY)
		{
			// When both axes are enabled, the Y result overwrites the X one.
			this.nowPage = this.RoundToInt(-anchoredPosition.y / this.pageDistance);
		}
		this.ClampNowPage();
		// E.g. a 10-pixel delta with moveScale 3 and screenScale 0.5 moves the rect 15 units.
		anchoredPosition = eventData.delta * this.moveScale * this.screenScale;
		if (!this.moveX)
		{
			anchoredPosition.x = 0f;
		}
		if (!this.moveY)
		{
			anchoredPosition.y = 0f;
		}
		this.rectTransfrom.anchoredPosition += anchoredPosition;
		// Keeps the offset between 0 and -(maxPage - 1) * pageDistance; with maxPage 3 and
		// pageDistance 1280 that is -2560 to 0.
		if (this.fixLimit)
		{
			if (this.moveX)
			{
				if (this.rectTransfrom.anchoredPosition.x - this.oldAnchoredPosition.x < -((float)(this.maxPage - 1) * this.pageDistance))
				{
					anchoredPosition = this.rectTransfrom.anchoredPosition;
					anchoredPosition.x = -(float)(this.maxPage - 1) * this.pageDistance + this.oldAnchoredPosition.x;
					this.rectTransfrom.anchoredPosition = anchoredPosition;
				}
				if (this.rectTransfrom.anchoredPosition.x - this.oldAnchoredPosition.x > 0f)
				{
					anchoredPosition = this.rectTransfrom.anchoredPosition;
					anchoredPosition.x = 0f + this.oldAnchoredPosition.x;
					this.rectTransfrom.anchoredPosition = anchoredPosition;
				}
			}
			if (this.moveY)
			{
				if (this.rectTransfrom.anchoredPosition.y - this.oldAnchoredPosition.y < -((float)(this.maxPage - 1) * this.pageDistance))
				{
					anchoredPosition = this.rectTransfrom.anchoredPosition;
					anchoredPosition.y = -(float)(this.maxPage - 1) * this.pageDistance + this.oldAnchoredPosition.y;
					this.rectTransfrom.anchoredPosition = anchoredPosition;
				}
				if (this.rectTransfrom.anchoredPosition.y - this.oldAnchoredPosition.y > 0f)
				{
					anchoredPosition = this.rectTransfrom.anchoredPosition;
					anchoredPosition.y = 0f + this.oldAnchoredPosition.y;
					this.rectTransfrom.anchoredPosition = anchoredPosition;
				}
			}
		}
		this.draging = eventData.dragging;
		// Stored unscaled because OnEndDrag compares it with movePageByDragSpeed in screen pixels.
		this.lastDragDelta = eventData.delta;
	}

	private void Update()
	{
		if (!this.draging)
		{
			if (this.moveX)
			{
				// The target is rest minus nowPage * pageDistance, e.g. rest.x - 2560 for page 2,
				// with y reset to rest; easing uses moveSpeed * deltaTime.
				if (this.lerpValue > UnityEngine.Mathf.Abs(this.rectTransfrom.anchoredPosition.x - (-(float)this.nowPage * this.pageDistance + this.oldAnchoredPosition.x)))
				{
					this.rectTransfrom.anchoredPosition = new UnityEngine.Vector2(-(float)this.nowPage * this.pageDistance + this.oldAnchoredPosition.x, this.oldAnchoredPosition.y);
				}
				else
				{
					this.rectTransfrom.anchoredPosition = UnityEngine.Vector2.Lerp(this.rectTransfrom.anchoredPosition, new UnityEngine.Vector2(-(float)this.nowPage * this.pageDistance + this.oldAnchoredPosition.x, this.oldAnchoredPosition.y), this.moveSpeed * UnityEngine.Time.deltaTime);
				}
			}
			if (this.moveY)
			{
				// The Y branch eases once here and again in the else below, so it closes the gap
				// faster per frame than the X branch.
				this.rectTransfrom.anchoredPosition = UnityEngine.Vector2.Lerp(this.rectTransfrom.anchoredPosition, new UnityEngine.Vector2(this.oldAnchoredPosition.x, -(float)this.nowPage * this.pageDistance + this.oldAnchoredPosition.y), this.moveSpeed * UnityEngine.Time.deltaTime);
				if (this.lerpValue > UnityEngine.Mathf.Abs(this.rectTransfrom.anchoredPosition.y - (-(float)this.nowPage * this.pageDistance + this.oldAnchoredPosition.y)))
				{
					this.rectTransfrom.anchoredPosition = new UnityEngine.Vector2(this.oldAnchoredPosition.x, -(float)this.nowPage * this.pageDistance + this.oldAnchoredPosition.y);
				}
				else
				{
					this.rectTransfrom.anchoredPosition = UnityEngine.Vector2.Lerp(this.rectTransfrom.anchoredPosition, new UnityEngine.Vector2(this.oldAnchoredPosition.x, -(float)this.nowPage * this.pageDistance + this.oldAnchoredPosition.y), this.moveSpeed * UnityEngine.Time.deltaTime);
				}
			}
		}
		if (this.moveX)
		{
			// E.g. an offset of -1920 with pageDistance 1280 gives 1.5, so page 1 with an
			// offsetValue of 0.5.
			this.currentPointOffsetPage = this.RoundToIntPoint(-(this.rectTransfrom.anchoredPosition.x - this.oldAnchoredPosition.x) / this.pageDistance, out this.offsetValue);
		}
		if (this.moveY)
		{
			this.currentPointOffsetPage = this.RoundToIntPoint(-(this.rectTransfrom.anchoredPosition.y - this.oldAnchoredPosition.y) / this.pageDistance, out this.offsetValue);
		}
		// pageValue keeps the live position even when ignoreOffset replaces the parts below.
		this.pageValue = (float)this.currentPointOffsetPage + this.offsetValue;
		// Makes items jump by whole pages to nowPage instead of following the finger.
		if (this.ignoreOffset)
		{
			this.currentPointOffsetPage = this.nowPage;
			this.offsetValue = 0f;
		}
		if (this.userLerpMoveItem)
		{
			this.FreshItemPositionsLerp();
		}
		else
		{
			this.FreshItemPositions();
		}
	}

	[UnityEngine.ContextMenu("FreshItemPositions")]
	public void FreshItemPositions()
	{
		this.preOffsetValue = this.offsetValue;
		for (int i = 0; i < this.itemTransforms.Count; i++)
		{
			// C# % keeps the sign, so count * (|page / count| + 1) is added to make the index
			// non-negative first; with 5 points, showPointIndex 4 and page 7, item 0 gets (4 - 7 +
			// 0 + 10) % 5 = 2. An empty itemTransformTargetPoints makes the modulo throw.
			this.itemTransforms[i].position = this.GetPointLerp((this.showPointIndex - this.currentPointOffsetPage + i + this.itemTransformTargetPoints.Count * (UnityEngine.Mathf.Abs(this.currentPointOffsetPage / this.itemTransformTargetPoints.Count) + 1)) % this.itemTransformTargetPoints.Count, this.offsetValue);
		}
	}

	[UnityEngine.ContextMenu("FreshItemPositionsLerp")]
	public void FreshItemPositionsLerp()
	{
		// Zeroing the shared offsetValue makes items aim at whole points and approach them by
		// itemTargetPositionLerpSpeed * deltaTime each frame; Update recomputes the field next
		// frame.
		this.offsetValue = 0f;
		for (int i = 0; i < this.itemTransforms.Count; i++)
		{
			this.itemTransforms[i].position = UnityEngine.Vector3.Lerp(this.itemTransforms[i].position, this.GetPointLerp((this.showPointIndex - this.currentPointOffsetPage + i + this.itemTransformTargetPoints.Count * (UnityEngine.Mathf.Abs(this.currentPointOffsetPage / this.itemTransformTargetPoints.Count) + 1)) % this.itemTransformTargetPoints.Count, this.offsetValue), this.itemTargetPositionLerpSpeed * UnityEngine.Time.deltaTime);
		}
	}

	public UnityEngine.Vector3 GetPointLerp(int pointIndex, float targetOffset)
	{
		// A non-negative offset blends from this point toward the next, with indices wrapping
		// around the point list.
		if (targetOffset >= 0f)
		{
			return UnityEngine.Vector3.Lerp(this.itemTransformTargetPoints[pointIndex % this.itemTransformTargetPoints.Count].position, this.itemTransformTargetPoints[(pointIndex + 1) % this.itemTransformTargetPoints.Count].position, targetOffset);
		}
		// A negative offset blends toward the previous point by its size.
		return UnityEngine.Vector3.Lerp(this.itemTransformTargetPoints[pointIndex % this.itemTransformTargetPoints.Count].position, this.itemTransformTargetPoints[(pointIndex - 1 + this.itemTransformTargetPoints.Count) % this.itemTransformTargetPoints.Count].position, -targetOffset);
	}

	/// <summary>
	/// Rounds halves toward zero: 2.5 gives 2, 2.6 gives 3, -2.5 gives -2 and -2.6 gives -3.
	/// </summary>
	public int RoundToInt(float value)
	{
		int rounded = (int)value;
		if (value > 0f && value - (float)rounded > 0.5f)
		{
			rounded++;
		}
		if (value < 0f && value - (float)rounded < -0.5f)
		{
			rounded--;
		}
		return rounded;
	}

	/// <summary>
	/// Truncates toward zero and quantizes the signed fraction: with offsetValueUnit 50, 1.537
	/// gives 1 and 0.52, and -1.537 gives -1 and -0.52.
	/// </summary>
	public int RoundToIntPoint(float value, out float offset)
	{
		int whole = (int)value;
		offset = value - (float)whole;
		offset = (float)(int)(offset * this.offsetValueUnit) / this.offsetValueUnit;
		return whole;
	}
}
