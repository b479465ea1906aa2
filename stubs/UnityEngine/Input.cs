// Unity stand-in (stubs/): Input — mouse, keys and touches as Host sets them for each frame; written for this project, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, A = 97, D = 100, F = 102, G = 103, H = 104, J = 106, O = 111, S = 115 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly bool[] buttons = new bool[3];
        private static readonly bool[] buttonsBefore = new bool[3];
        private static readonly bool[] buttonsNow = new bool[3];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static string inputString { get; internal set; } = "";
        public static bool multiTouchEnabled { get; set; }
        /// <summary>
        /// This counts every touch that Host set, whether or not multiTouchEnabled is on, unlike
        /// Unity, which reports a single touch when multi-touch is disabled.
        /// </summary>
        public static int touchCount { get { return touches.Length; } }

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++) { buttonsBefore[i] = buttonsNow[i]; buttonsNow[i] = buttons[i]; }
            keysBefore = keysNow;
            keysNow = new HashSet<KeyCode>(keys);
        }

        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) { buttons[i] = buttonsBefore[i] = buttonsNow[i] = false; }
            keys.Clear(); keysBefore.Clear(); keysNow.Clear();
            mousePosition = Vector3.zero;
            inputString = "";
            touches = new Touch[0];
        }

        public static bool GetMouseButton(int button) { return buttonsNow[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonsNow[button] && !buttonsBefore[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttonsNow[button] && buttonsBefore[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key) && !keysBefore.Contains(key); }
        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
