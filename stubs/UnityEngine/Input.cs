// Stand-in for the Unity engine: Input (keys, mouse and axes the host sets) and Screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, C = 99, V = 118,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        /// The key goes down for the next frame only (stand-in API).
        public static void PressKey(KeyCode key) => s_pending.Add(key);
        /// Mouse button b (0 left) goes down for the next frame only (stand-in API).
        public static void PressMouseButton(int button) => s_pending.Add(KeyCode.Mouse0 + button);
        /// Sets a named axis, e.g. "Horizontal" (stand-in API).
        public static void SetAxis(string axisName, float value) => s_axes[axisName] = value;
        /// Settable by the host (stand-in API).
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => s_axes.TryGetValue(axisName, out var v) ? v : 0f;

        internal static void BeginFrame()
        {
            s_down.Clear(); s_down.UnionWith(s_pending); s_pending.Clear();
        }
        internal static void Reset()
        {
            s_pending.Clear(); s_down.Clear(); s_axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// Settable by the host, default 1280x720 (stand-in API).
        public static int width { get; set; }
        public static int height { get; set; }
        /// The device's display; settable by the host (stand-in API).
        public static Resolution currentResolution { get; set; }
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }
        static Screen() { Reset(); }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }

        internal static void Reset()
        {
            width = 1280; height = 720; fullScreen = true; sleepTimeout = SleepTimeout.SystemSetting;
            currentResolution = new Resolution { width = 1280, height = 720, refreshRate = 60 };
        }
    }
}
