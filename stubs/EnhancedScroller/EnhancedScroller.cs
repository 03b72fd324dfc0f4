// Small working replacement of EnhancedScroller: a looping carousel of recycled cell views, with this game's additions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// Shows a window of cells from the scroll position on, asking its delegate for the number, size
    /// and views of the cells. The cells loop: past the last cell comes the first again. The cell
    /// centerNumber places after the first shown one is the centred cell.
    /// </summary>
    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, linear }

        /// <summary>Copies of the data list the delegate holds (the carousel loops through them).</summary>
        public int dataNumberMuti = 3;

        /// <summary>Cells from the first shown cell to the centred one.</summary>
        public int centerNumber = 2;

        /// <summary>Raised when a drag has snapped, with the centred index within one copy of the data.</summary>
        public event Action<int> DragEndEvent;

        /// <summary>The shown cells, in order from the scroll position.</summary>
        [NonSerialized]
        public SmallList<EnhancedScrollerCellView> activeCellViews = new SmallList<EnhancedScrollerCellView>();

        public IEnhancedScrollerDelegate Delegate { get; set; }

        public int NumberOfCells { get { return starts.Count; } }

        List<float> starts = new List<float>();
        float length;
        float position;
        int shownFirst = -1;
        List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
        Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView> madeFrom = new Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView>();

        bool tweening;
        float tweenFrom, tweenBy, tweenTarget, tweenTime, tweenElapsed;
        Action tweenDone;

        /// <summary>Asks the delegate for the cells again and shows them from the first one.</summary>
        public void ReloadData()
        {
            tweening = false;
            starts.Clear();
            length = 0f;
            int n = Delegate != null ? Delegate.GetNumberOfCells(this) : 0;
            for (int i = 0; i < n; i++)
            {
                starts.Add(length);
                length += Mathf.Max(0f, Delegate.GetCellViewSize(this, i));
            }
            position = 0f;
            ShowWindow(true);
        }

        /// <summary>Redraws the shown cells with the data they hold.</summary>
        public void RefreshActiveCellViews()
        {
            for (int i = 0; i < activeCellViews.Count; i++)
                if (activeCellViews[i] != null) activeCellViews[i].RefreshCellView();
        }

        /// <summary>Asks the delegate again for every shown cell.</summary>
        public void RefreshActive()
        {
            ShowWindow(true);
        }

        /// <summary>A cell view made from prefab: a recycled one, or a new instance.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView prefab)
        {
            EnhancedScrollerCellView view = null;
            recycled.RemoveAll(v => v == null);
            for (int i = 0; i < recycled.Count; i++)
            {
                EnhancedScrollerCellView from;
                if (madeFrom.TryGetValue(recycled[i], out from) && from == prefab)
                {
                    view = recycled[i];
                    recycled.RemoveAt(i);
                    break;
                }
            }
            if (view == null)
            {
                view = Instantiate(prefab);
                view.transform.SetParent(transform, false);
                madeFrom[view] = prefab;
            }
            view.gameObject.SetActive(true);
            return view;
        }

        /// <summary>Scrolls so that the cell of dataIndex (kept within the cells) is first shown, at once or as a linear move over tweenTime.</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            int n = NumberOfCells;
            tweening = false;
            if (n == 0)
            {
                if (jumpComplete != null) jumpComplete();
                return;
            }
            int d = Mathf.Clamp(dataIndex, 0, n - 1);
            float target = Wrap(starts[d] + cellOffset * SizeOf(d) - scrollerOffset * length / n * WindowCount());
            if (tweenType == TweenType.immediate || tweenTime <= 0f)
            {
                position = target;
                ShowWindow(false);
                if (jumpComplete != null) jumpComplete();
                return;
            }
            float by = Wrap(target - position);
            if (by > length / 2f) by -= length;
            tweenFrom = position;
            tweenBy = by;
            tweenTarget = target;
            this.tweenTime = tweenTime;
            tweenElapsed = 0f;
            tweenDone = jumpComplete;
            tweening = true;
        }

        /// <summary>
        /// stand-in API: the host ends a drag that moved the content by distance (in cell-size units
        /// as the delegate gives them; positive shows later cells). The scroller snaps to the nearest
        /// cell and raises DragEndEvent with the centred index within one copy of the data.
        /// </summary>
        public void EndDrag(float distance)
        {
            int n = NumberOfCells;
            if (n == 0) return;
            tweening = false;
            float p = Wrap(position + distance);
            int i = IndexAt(p);
            if (p - starts[i] > SizeOf(i) / 2f) i = (i + 1) % n;
            position = starts[i];
            ShowWindow(false);
            int copy = Mathf.Max(1, n / Mathf.Max(1, dataNumberMuti));
            int centred = (i + centerNumber) % n % copy;
            if (DragEndEvent != null) DragEndEvent(centred);
        }

        void Update()
        {
            if (!tweening) return;
            tweenElapsed += Time.unscaledDeltaTime;
            float t = Mathf.Clamp01(tweenElapsed / tweenTime);
            position = t >= 1f ? tweenTarget : Wrap(tweenFrom + tweenBy * t);
            ShowWindow(false);
            if (t >= 1f)
            {
                tweening = false;
                Action done = tweenDone;
                tweenDone = null;
                if (done != null) done();
            }
        }

        int WindowCount()
        {
            return Mathf.Min(NumberOfCells, Mathf.Max(5, 2 * centerNumber + 1));
        }

        float SizeOf(int i)
        {
            return (i + 1 < starts.Count ? starts[i + 1] : length) - starts[i];
        }

        float Wrap(float p)
        {
            if (length <= 0f) return 0f;
            p %= length;
            if (p < 0f) p += length;
            return p > length - 0.001f ? 0f : p;
        }

        int IndexAt(float p)
        {
            int i = 0;
            while (i + 1 < starts.Count && starts[i + 1] <= p + 0.001f) i++;
            return i;
        }

        void ShowWindow(bool force)
        {
            int n = NumberOfCells;
            int first = n > 0 ? IndexAt(position) : -1;
            if (!force && first == shownFirst) return;
            shownFirst = first;
            for (int i = 0; i < activeCellViews.Count; i++)
            {
                EnhancedScrollerCellView old = activeCellViews[i];
                if (old == null) continue;
                old.active = false;
                recycled.Add(old);
            }
            activeCellViews.Clear();
            int count = WindowCount();
            for (int k = 0; k < count && Delegate != null; k++)
            {
                int d = (first + k) % n;
                EnhancedScrollerCellView view = Delegate.GetCellView(this, d, d);
                if (view == null) continue;
                recycled.Remove(view);
                view.dataIndex = d;
                view.cellIndex = d;
                view.active = true;
                view.parentEnhancedScroller = this;
                activeCellViews.Add(view);
                view.RefreshCellView();
            }
            for (int i = 0; i < recycled.Count; i++)
                if (recycled[i] != null && recycled[i].gameObject.activeSelf) recycled[i].gameObject.SetActive(false);
        }
    }
}
