// Stand-in for the Unity engine: Debug (quiet unless UNITY_LOG=1; the last messages are kept).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        /// The last messages logged, oldest first; warnings and errors prefixed "Warning: " / "Error: " (stand-in API).
        public static readonly List<string> messages = new List<string>();
        static readonly bool s_echo = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";

        static void Write(string prefix, object message)
        {
            string text = prefix + (message is null ? "Null" : message.ToString());
            messages.Add(text);
            if (messages.Count > 1000) messages.RemoveRange(0, messages.Count - 1000);
            if (s_echo) Console.WriteLine(text);
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
    }
}
