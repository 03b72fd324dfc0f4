// Small working replacement of the Standard Assets CrossPlatformInput: virtual axes and buttons set by touch controls or the host.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> held = new Dictionary<string, int>();
        static GameObject world;

        public static float GetAxis(string name)
        {
            float v;
            return Live() && axes.TryGetValue(name, out v) ? v : 0f;
        }

        public static bool GetButton(string name)
        {
            return Live() && held.ContainsKey(name);
        }

        /// <summary>True in the frame after the button went down.</summary>
        public static bool GetButtonDown(string name)
        {
            int frame;
            return Live() && held.TryGetValue(name, out frame) && Time.frameCount == frame + 1;
        }

        /// <summary>stand-in API (also used by the touch controls): the axis value until set again.</summary>
        public static void SetAxis(string name, float value)
        {
            Hold();
            axes[name] = value;
        }

        /// <summary>stand-in API: press (true) or release (false) a button.</summary>
        public static void SetButton(string name, bool pressed)
        {
            Hold();
            if (!pressed) held.Remove(name);
            else if (!held.ContainsKey(name)) held[name] = Time.frameCount;
        }

        // The values belong to the running world: a fresh world starts with none.
        static bool Live()
        {
            if (world != null) return true;
            axes.Clear();
            held.Clear();
            return false;
        }

        static void Hold()
        {
            if (Live()) return;
            world = new GameObject("CrossPlatformInput");
            Object.DontDestroyOnLoad(world);
        }
    }
}
