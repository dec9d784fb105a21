// Stand-in for UnityEngine's Random (engine not available here).
namespace UnityEngine
{
    public static class Random
    {
        // The engine stand-in may replace this to reseed: Random.Generator = new System.Random(seed).
        internal static System.Random Generator = new System.Random();

        // Integer range: min inclusive, max exclusive; min when they are equal, (max, min] when max < min.
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            return min < max ? Generator.Next(min, max) : Generator.Next(max + 1, min + 1);
        }

        // Float range: both ends inclusive.
        public static float Range(float min, float max)
        {
            return min + (float)Generator.NextDouble() * (max - min);
        }
    }
}
