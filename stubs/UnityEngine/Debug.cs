// Unity stand-in (stubs/): Debug — writes to the console and to Host.Log; written for this project, not Unity's code.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static void Write(string kind, object message)
        {
            string line = kind + (message == null ? "Null" : message.ToString());
            Host.Log.Add(line);
            Console.WriteLine(line);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }
}
