// Stands in for Unity's engine: random numbers from a generator the host seeds (EngineHost.Reset),
// so runs repeat exactly.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _generator = new System.Random(1);

        /// <summary>A number from 0 to 1, both included.</summary>
        public static float value => (float)_generator.NextDouble();

        /// <summary>A number from min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>A whole number from min (included) to max (left out); min when they are equal.</summary>
        public static int Range(int min, int max) => max > min ? _generator.Next(min, max) : (max < min ? max + 1 + _generator.Next(min - max) : min);

        internal static void _Seed(int seed)
        {
            _generator = new System.Random(seed);
        }
    }
}
