// Small working replacement of the Standard Assets CrossPlatformInput: virtual axes and buttons set by touch controls or the host.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly VirtualInput input = new VirtualInput("CrossPlatformInput");

        public static float GetAxis(string name) { return input.GetAxis(name); }

        public static bool GetButton(string name) { return input.GetButton(name); }

        /// <summary>stand-in API (also used by the touch controls): the axis value until set again.</summary>
        public static void SetAxis(string name, float value) { input.SetAxis(name, value); }

        /// <summary>stand-in API: press (true) or release (false) a button.</summary>
        public static void SetButton(string name, bool pressed) { input.SetButton(name, pressed); }
    }
}
