// Stand-in for the Unity engine (UnityEngine): Gradient, colour keys and alpha keys along 0..1 that
// Evaluate blends between linearly, as the engine does in its default blend mode.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    [Serializable]
    public class Gradient
    {
        private GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        private GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        /// <summary>The colour keys, sorted by time.</summary>
        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])m_ColorKeys.Clone();
            set => SetKeys(value, m_AlphaKeys);
        }

        /// <summary>The alpha keys, sorted by time.</summary>
        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])m_AlphaKeys.Clone();
            set => SetKeys(m_ColorKeys, value);
        }

        /// <summary>Sets both key lists (each at least one key; the engine keeps at most 8 of each).</summary>
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            if (colorKeys == null || colorKeys.Length == 0 || alphaKeys == null || alphaKeys.Length == 0)
            {
                throw new ArgumentException("A gradient needs at least one colour key and one alpha key.");
            }
            m_ColorKeys = (GradientColorKey[])colorKeys.Clone();
            m_AlphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
            Array.Sort(m_ColorKeys, (x, y) => x.time.CompareTo(y.time));
            Array.Sort(m_AlphaKeys, (x, y) => x.time.CompareTo(y.time));
        }

        /// <summary>The colour at time (clamped to 0..1): rgb from the colour keys, a from the alpha keys.</summary>
        public Color Evaluate(float time)
        {
            time = Mathf.Clamp01(time);
            int ci = Segment(m_ColorKeys.Length, i => m_ColorKeys[i].time, time, out float ct);
            int ai = Segment(m_AlphaKeys.Length, i => m_AlphaKeys[i].time, time, out float at);
            Color c0 = m_ColorKeys[ci].color;
            Color c1 = m_ColorKeys[Math.Min(ci + 1, m_ColorKeys.Length - 1)].color;
            float a0 = m_AlphaKeys[ai].alpha;
            float a1 = m_AlphaKeys[Math.Min(ai + 1, m_AlphaKeys.Length - 1)].alpha;
            Color c = Color.Lerp(c0, c1, ct);
            c.a = a0 + (a1 - a0) * at;
            return c;
        }

        /// <summary>
        /// Index of the key at or before time and the blend factor towards the next key (before the
        /// first key and after the last one, that key holds).
        /// </summary>
        private int Segment(int count, Func<int, float> timeOf, float time, out float t)
        {
            t = 0f;
            if (time <= timeOf(0))
            {
                return 0;
            }
            for (int i = 0; i < count - 1; i++)
            {
                float t0 = timeOf(i), t1 = timeOf(i + 1);
                if (time < t1)
                {
                    if (t1 > t0)
                    {
                        t = (time - t0) / (t1 - t0);
                    }
                    return i;
                }
            }
            return count - 1;
        }
    }
}
