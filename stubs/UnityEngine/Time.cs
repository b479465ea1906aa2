// Unity stand-in (stubs/): Time — advanced by Host.Frame; written for this project, not Unity's code.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        internal static float levelLoadTime;

        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

        internal static void BeginFrame(float dt)
        {
            deltaTime = dt;
            time += dt;
            frameCount++;
        }

        internal static void Reset() { time = 0f; deltaTime = 0f; frameCount = 0; levelLoadTime = 0f; }
    }
}
