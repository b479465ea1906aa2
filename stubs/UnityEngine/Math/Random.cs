// Unity stand-in (stubs/): static random numbers (UnityEngine.Random); written for this project, not Unity's code.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random _generator = new System.Random();

        /// Float between min and max.
        public static float Range(float min, float max)
        {
            return min + (float)_generator.NextDouble() * (max - min);
        }
    }
}
