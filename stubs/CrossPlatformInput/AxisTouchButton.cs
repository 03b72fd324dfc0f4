// Small working replacement of the Standard Assets CrossPlatformInput: a touch button that holds its axis at axisValue while pressed.
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class AxisTouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string axisName = "Vertical";
        public float axisValue = 1;

        bool pressed;

        public void OnPointerDown(PointerEventData data)
        {
            pressed = true;
            CrossPlatformInputManager.SetAxis(axisName, axisValue);
        }

        public void OnPointerUp(PointerEventData data)
        {
            pressed = false;
            CrossPlatformInputManager.SetAxis(axisName, 0f);
        }

        void Update()
        {
            // A value changed while held (forward / reverse) takes effect at once.
            if (pressed) CrossPlatformInputManager.SetAxis(axisName, axisValue);
        }

        void OnDisable()
        {
            if (pressed) OnPointerUp(null);
        }
    }
}
