// Unity stand-in (stubs/): immediate-mode GUI and Gizmos — no drawing; GUI.Button answers the host's mouse press. Written for this project, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle { }

    public class GUISkin : Object
    {
        public GUIStyle verticalSlider { get; } = new GUIStyle();
        public GUIStyle verticalSliderThumb { get; } = new GUIStyle();
    }

    public static class GUI
    {
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;

        /// <summary>The labels drawn in this frame's OnGUI calls.</summary>
        public static readonly List<string> labels = new List<string>();

        /// <summary>The mouse in GUI space: origin top left, through the inverse of GUI.matrix.</summary>
        private static Vector2 Mouse
        {
            get { return matrix.inverse.MultiplyPoint3x4(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0f)); }
        }

        public static bool Button(Rect position, string text) { return Input.GetMouseButtonDown(0) && position.Contains(Mouse); }

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
        {
            if (Input.GetMouseButton(0) && position.Contains(Mouse))
                return Mathf.Lerp(topValue, bottomValue, (Mouse.y - position.y) / position.height);
            return value;
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
        {
            return VerticalSlider(position, value, topValue, bottomValue);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
