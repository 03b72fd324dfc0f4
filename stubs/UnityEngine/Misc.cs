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

        public static bool isDebugBuild => true;
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args));
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
        public static void LogException(Exception exception) => Write("Error: ", exception);
        public static void Assert(bool condition) { if (!condition) Write("Error: ", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Error: ", message); }
        public static void Break() { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
    }
}
