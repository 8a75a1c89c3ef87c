// Part of the stand-in of the Unity engine: Random, one seeded generator for the whole game.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random();

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        public static float value { get { return (float)s_Rng.NextDouble(); } }

        // Max is exclusive for ints and inclusive for floats, as in Unity.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (max > min) return min + s_Rng.Next(max - min);
            return max + 1 + s_Rng.Next(min - max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)s_Rng.NextDouble();
        }
    }
}
