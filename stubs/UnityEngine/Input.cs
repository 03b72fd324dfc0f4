// Stand-in for the Unity engine: Input (keys, mouse and axes the host sets) and Screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(),
            s_held = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>(), s_prev = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        /// The key goes down for the next frame only (stand-in API).
        public static void PressKey(KeyCode key) => s_pending.Add(key);
        /// Mouse button b (0 left) goes down for the next frame only (stand-in API).
        public static void PressMouseButton(int button) => s_pending.Add(KeyCode.Mouse0 + button);
        /// Holds a key (or mouse button KeyCode.Mouse0+n) down until released (stand-in API).
        public static void HoldKey(KeyCode key, bool held) { if (held) { if (s_held.Add(key)) s_pending.Add(key); } else s_held.Remove(key); }
        /// Sets a named axis, e.g. "Horizontal" (stand-in API).
        public static void SetAxis(string axisName, float value) => s_axes[axisName] = value;
        /// Settable by the host (stand-in API).
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKey(KeyCode key) => s_down.Contains(key) || s_held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static bool anyKeyDown => s_down.Count > 0;
        public static bool anyKey => s_down.Count > 0 || s_held.Count > 0;
        public static float GetAxis(string axisName) => s_axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static int touchCount => 0;
        public static bool touchSupported => false;
        public static bool multiTouchEnabled { get; set; }
        public static Vector3 acceleration => Vector3.zero;

        internal static void BeginFrame()
        {
            s_up.Clear();
            foreach (var k in s_prev) if (!s_held.Contains(k)) s_up.Add(k);
            s_down.Clear(); s_down.UnionWith(s_pending); s_pending.Clear();
        }
        internal static void EndFrame() { s_prev.Clear(); s_prev.UnionWith(s_down); s_prev.UnionWith(s_held); }
        internal static void Reset()
        {
            s_pending.Clear(); s_down.Clear(); s_held.Clear(); s_up.Clear(); s_prev.Clear(); s_axes.Clear();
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

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public static class Screen
    {
        /// Settable by the host, default 1280x720 (stand-in API).
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        /// The device's display; settable by the host (stand-in API).
        public static Resolution currentResolution { get; set; } = new Resolution { width = 1280, height = 720, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
        public static float dpi => 160f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) => SetResolution(width, height, fullscreen);

        internal static void Reset()
        {
            width = 1280; height = 720; fullScreen = true; sleepTimeout = SleepTimeout.SystemSetting;
            currentResolution = new Resolution { width = 1280, height = 720, refreshRate = 60 };
        }
    }
}
