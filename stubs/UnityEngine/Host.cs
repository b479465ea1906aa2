// Unity stand-in (stubs/): Host — the host's own part: runs frames, feeds the mouse, keys and touches, registers scenes, quits.
// Not part of Unity's API; the start program (example/) and the tests drive the game through it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Every line Debug wrote, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Makes an asset GameObject (a template, like a prefab): it never wakes, updates or goes with a level; Instantiate makes live copies.</summary>
        public static GameObject NewAsset(string name, params Type[] components) { return new GameObject(name, true, components); }

        /// <summary>Registers the builder that Application.LoadLevel runs for a level name.</summary>
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        public static void SetMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }

        public static void SetMouseButton(int button, bool pressed) { Input.buttons[button] = pressed; }

        /// <summary>The fingers on the screen in the next frames, with their positions, phases and tap counts; none lifts them all.</summary>
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        public static void SetKey(KeyCode key, bool pressed) { if (pressed) Input.keys.Add(key); else Input.keys.Remove(key); }

        /// <summary>The characters typed during the next frame.</summary>
        public static void Type(string text) { Input.inputString = text; }

        /// <summary>Runs one frame: Start for new scripts, Update, coroutines, LateUpdate, OnGUI, then deferred destroys.</summary>
        public static void Frame(float deltaTime)
        {
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            Engine.RunFrame();
            Input.inputString = "";
        }

        public static void Frames(int count, float deltaTime) { for (int i = 0; i < count; i++) Frame(deltaTime); }

        /// <summary>Presses and releases a mouse button at a screen point over a few frames.</summary>
        public static void Click(float x, float y, float deltaTime, int button = 0)
        {
            SetMouse(x, y);
            Frame(deltaTime);
            SetMouseButton(button, true);
            Frame(deltaTime);
            SetMouseButton(button, false);
            Frame(deltaTime);
        }

        /// <summary>Sends OnApplicationQuit to every object, as the engine does when the player quits.</summary>
        public static void Quit() { Engine.SendToAll("OnApplicationQuit"); }

        /// <summary>Destroys everything and resets time, input and the engine's state, so that a test starts from nothing.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            Log.Clear();
            Application.isQuitting = false;
            Application.openedURLs.Clear();
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            GUI.matrix = Matrix4x4.identity;
            GUI.color = Color.white;
            PlayerPrefs.DeleteAll();
        }
    }
}
