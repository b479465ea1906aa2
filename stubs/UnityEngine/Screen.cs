// Unity stand-in (stubs/): Screen, SleepTimeout, SystemInfo, PlayerPrefs and Cursor as plain state; Handheld's activity
// indicator shows nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Unity's width and height are read-only and report the real screen; here they are plain
        /// settable values.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 768;
        public static bool fullScreen { get; set; }
        public static bool lockCursor { get; set; }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = System.Environment.MachineName;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory, so unlike Unity nothing persists between runs.
        /// </summary>
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        public static Vector2 hotspot { get; private set; }
        public static CursorMode mode { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
            mode = cursorMode;
        }
    }

    public static class Handheld
    {
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }
}
