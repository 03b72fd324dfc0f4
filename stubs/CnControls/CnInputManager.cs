// Small working replacement of CnControls: the virtual axes and buttons its on-screen joysticks and buttons feed.
namespace CnControls
{
    public static class CnInputManager
    {
        static readonly VirtualInput input = new VirtualInput("CnInput");

        public static float GetAxis(string name) { return input.GetAxis(name); }

        /// <summary>True in the frame after the button went down.</summary>
        public static bool GetButtonDown(string name) { return input.GetButtonDown(name); }

        /// <summary>stand-in API: the axis value until set again.</summary>
        public static void SetAxis(string name, float value) { input.SetAxis(name, value); }

        /// <summary>stand-in API: press (true) or release (false) a button.</summary>
        public static void SetButton(string name, bool pressed) { input.SetButton(name, pressed); }
    }
}
