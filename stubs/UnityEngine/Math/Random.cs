// Stand-in for the Unity engine (UnityEngine): Random, the engine's global seeded random numbers,
// backed by System.Random. Random.state can be saved and restored like Unity's.
using System;

namespace UnityEngine
{
    public static class Random
    {
        /// <summary>A System.Random with the seed it was made from and the number of values drawn since.</summary>
        internal sealed class Generator
        {
            public readonly int Seed;
            public long Draws;
            private readonly System.Random rng;

            public Generator(int seed)
            {
                Seed = seed;
                rng = new System.Random(seed);
            }

            /// <summary>Every value is drawn through here (one System.Random call each), so a state can be replayed.</summary>
            public int Next()
            {
                Draws++;
                return rng.Next();
            }
        }

        /// <summary>A saved position in the random sequence (see Random.state).</summary>
        [Serializable]
        public struct State
        {
            internal Generator generator;
            internal int seed;
            internal long draws;
        }

        private static Generator current = new Generator(Environment.TickCount);

        /// <summary>Restarts the sequence from seed; the same seed gives the same numbers.</summary>
        public static void InitState(int seed)
        {
            current = new Generator(seed);
        }

        public static State state
        {
            get => new State { generator = current, seed = current.Seed, draws = current.Draws };
            set
            {
                if (value.generator != null && value.generator.Draws == value.draws)
                {
                    // Nothing was drawn from it since it was saved: just continue with it.
                    current = value.generator;
                    return;
                }
                Generator g = new Generator(value.seed);
                while (g.Draws < value.draws)
                {
                    g.Next();
                }
                current = g;
            }
        }

        /// <summary>0..1, both ends included.</summary>
        public static float value => (float)(current.Next() / (double)(int.MaxValue - 1));

        /// <summary>A float in minInclusive..maxInclusive.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        /// <summary>An int from minInclusive up to but not including maxExclusive; min when both are equal.
        /// With max below min the result lies in (max, min], as in Unity.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            double unit = current.Next() / (double)int.MaxValue; // 0 <= unit < 1
            long span = (long)maxExclusive - minInclusive;
            return (int)(minInclusive + (long)(unit * span));
        }
    }
}
