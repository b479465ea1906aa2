// Unity stand-in (stubs/): Application, AsyncOperation and RuntimePlatform; folders come from settings, levels from Host.RegisterScene.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, Android }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Application
    {
        private static string _persistentDataPath;

        /// <summary>The player's data folder: UNITY_PERSISTENT_DATA_PATH, else the folder Host set, else ./PersistentData.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = _persistentDataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
            set { _persistentDataPath = value; }
        }

        /// <summary>The game's data folder: UNITY_DATA_PATH, else the folder of the running program.</summary>
        public static string dataPath { get; set; } = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? AppContext.BaseDirectory;

        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static bool isPlaying { get; set; } = true;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static int targetFrameRate { get; set; }

        public static bool isQuitting { get; internal set; }

        /// <summary>Every URL the game asked to open, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static string loadedLevelName { get { return Engine.loadedLevelName; } }

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad and builds the level at the start of the next frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingLevel = name;
            Engine.pendingOperation = new AsyncOperation();
            return Engine.pendingOperation;
        }

        public static void OpenURL(string url) { openedURLs.Add(url); }

        /// <summary>Quits the player once: every object gets OnApplicationQuit, as Host.Quit sends it.</summary>
        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            Host.Quit();
        }
    }
}
