// Stand-in for UnityEngine.Random (Unity engine, not available here).
namespace UnityEngine
{
    // One shared generator (System.Random underneath), reseeded by InitState or seed.
    public static class Random
    {
        // Saved generator: the seed and the number of draws made since seeding.
        [System.Serializable]
        public struct State
        {
            internal int seed;
            internal long draws;
        }

        static int s_Seed = System.Environment.TickCount;
        static long s_Draws;
        static System.Random s_Rng = new System.Random(s_Seed);

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Draws = 0;
            s_Rng = new System.Random(seed);
        }

        public static int seed { get => s_Seed; set => InitState(value); }

        public static State state
        {
            get => new State { seed = s_Seed, draws = s_Draws };
            set
            {
                InitState(value.seed);
                for (long i = 0; i < value.draws; i++) Next();
            }
        }

        static int Next()
        {
            s_Draws++;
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

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = insideUnitSphere;
                    float sq = p.sqrMagnitude;
                    if (sq > 1e-4f) return p / Mathf.Sqrt(sq);
                }
            }
        }

        // Uniformly distributed rotation.
        public static Quaternion rotation
        {
            get
            {
                float u1 = value, u2 = value * 2f * Mathf.PI, u3 = value * 2f * Mathf.PI;
                float a = Mathf.Sqrt(1f - u1), b = Mathf.Sqrt(u1);
                return new Quaternion(a * Mathf.Sin(u2), a * Mathf.Cos(u2), b * Mathf.Sin(u3), b * Mathf.Cos(u3));
            }
        }

        // Random hue, saturation and value, alpha 1.
        public static Color ColorHSV()
        {
            float h = value * 6f, s = value, v = value;
            int sector = (int)h % 6;
            float f = h - (int)h;
            float p = v * (1f - s), q = v * (1f - s * f), t = v * (1f - s * (1f - f));
            switch (sector)
            {
                case 0: return new Color(v, t, p, 1f);
                case 1: return new Color(q, v, p, 1f);
                case 2: return new Color(p, v, t, 1f);
                case 3: return new Color(p, q, v, 1f);
                case 4: return new Color(t, p, v, 1f);
                default: return new Color(v, p, q, 1f);
            }
        }
    }
}
