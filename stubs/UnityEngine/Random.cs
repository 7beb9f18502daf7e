// Stand-in for the Unity engine API used by src: Random, the engine's shared random number source. Not the engine.
using System;

namespace UnityEngine
{
    // One shared generator. The host reseeds it through Reseed so runs can be repeated.
    public static class Random
    {
        static int s_Seed = Environment.TickCount;
        static System.Random s_Rng = new System.Random(s_Seed);

        internal static void Reseed(int seed)
        {
            s_Seed = seed;
            s_Rng = new System.Random(seed);
        }

        public static int seed
        {
            get { return s_Seed; }
            set { Reseed(value); }
        }

        // 0..1, both ends included.
        public static float value
        {
            get { return s_Rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }

        // min included, max excluded; min when they are equal. With max < min the result lies in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return (int)(min + s_Rng.NextInt64((long)max - min));
            return (int)(min - s_Rng.NextInt64((long)min - max));
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
