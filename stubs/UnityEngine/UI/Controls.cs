// Stand-in for the Unity engine: UI controls (Selectable, Button, Toggle, Scrollbar, ScrollRect) and LayoutElement.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Only targetGraphic is kept, while Unity's Selectable also has interactable, navigation and
    /// colour transitions.
    /// </summary>
    public class Selectable : UIBehaviour
    {
        [SerializeField] Graphic m_TargetGraphic;

        public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }
    }

    /// <summary>
    /// Nothing here invokes onClick on pointer clicks or submit as Unity does, so only scripts fire
    /// it.
    /// </summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

        [SerializeField] RectTransform m_HandleRect;
        [SerializeField] Direction m_Direction = Direction.LeftToRight;
        [SerializeField] float m_Value;
        [SerializeField] float m_Size = 0.2f;

        public RectTransform handleRect { get => m_HandleRect; set { m_HandleRect = value; UpdateVisuals(); } }
        public Direction direction { get => m_Direction; set { m_Direction = value; UpdateVisuals(); } }
        public float size { get => m_Size; set { m_Size = Mathf.Clamp01(value); UpdateVisuals(); } }
        public float value
        {
            get => m_Value;
            // A changed value only moves the handle, since this stub has no onValueChanged event
            // for it to raise, unlike Unity.
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_Value == v) return;
                m_Value = v;
                UpdateVisuals();
            }
        }

        // The handle spans `size` of the bar; its anchors slide along the bar's axis with value.
        void UpdateVisuals()
        {
            if (m_HandleRect == null) return;
            int axis = m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? 0 : 1;
            bool reverse = m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;
            float movement = m_Value * (1f - m_Size);
            Vector2 min = Vector2.zero, max = Vector2.one;
            min[axis] = reverse ? 1f - movement - m_Size : movement;
            max[axis] = reverse ? 1f - movement : movement + m_Size;
            m_HandleRect.anchorMin = min;
            m_HandleRect.anchorMax = max;
        }
    }

    /// <summary>
    /// The body is empty here, unlike Unity's ScrollRect, which has content, viewport, scrolling
    /// and velocity.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
    }

    public class LayoutElement : UIBehaviour
    {
        [field: SerializeField] public virtual float minWidth { get; set; } = -1f;
        [field: SerializeField] public virtual float minHeight { get; set; } = -1f;
        [field: SerializeField] public virtual float preferredWidth { get; set; } = -1f;
        [field: SerializeField] public virtual float preferredHeight { get; set; } = -1f;
    }
}
