// Stand-in for UnityEngine.Random (Unity engine, not available here).
namespace UnityEngine
{
    // One shared generator (System.Random underneath), reseeded by InitState or seed.
    public static class Random
    {
        static int s_Seed = System.Environment.TickCount;
        static System.Random s_Rng = new System.Random(s_Seed);

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Rng = new System.Random(seed);
        }

        public static int seed { get => s_Seed; set => InitState(value); }

        static int Next()
        {
            return s_Rng.Next();
        }

        // Uniform in [0, 1], both ends included.
        public static float value => (float)(Next() / (double)(int.MaxValue - 1));

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        // max excluded; min == max gives min; max < min gives a value in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            long span = (long)maxExclusive - minInclusive;
            long offset = (long)(Next() / (double)int.MaxValue * System.Math.Abs(span));
            return (int)(span > 0 ? minInclusive + offset : minInclusive - offset);
        }
    }
}
