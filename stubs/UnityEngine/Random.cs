// Stand-in for the Unity engine's Random (UnityEngine): random numbers in a range.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        /// <summary>min inclusive, max exclusive (min when max is not above it).</summary>
        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }

        /// <summary>Both ends inclusive.</summary>
        public static float Range(float min, float max) { return min + (max - min) * (float)(rng.Next(0x1000001) / (double)0x1000000); }
    }
}
