// Stand-in for the Unity engine (UnityEngine): AnimationCurve, a curve through keyframes. Evaluate does
// real cubic Hermite interpolation with the keys' tangents (tangents equal to the slope between two keys
// give a straight line); outside the keys the curve holds the first/last value.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField]
        private Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public AnimationCurve()
            : this(new Keyframe[0])
        {
        }

        /// <summary>A copy of the keys, sorted by time.</summary>
        public Keyframe[] keys
        {
            get => (Keyframe[])m_Keys.Clone();
            set
            {
                m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public float Evaluate(float time)
        {
            Keyframe[] k = m_Keys;
            if (k.Length == 0)
            {
                return 0f;
            }
            if (time <= k[0].time)
            {
                return k[0].value;
            }
            if (time >= k[k.Length - 1].time)
            {
                return k[k.Length - 1].value;
            }
            int i = 1;
            while (k[i].time < time)
            {
                i++;
            }
            return Segment(k[i - 1], k[i], time);
        }

        private static float Segment(Keyframe a, Keyframe b, float time)
        {
            float dt = b.time - a.time;
            if (dt <= 0f)
            {
                return b.value;
            }
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
            {
                return a.value;
            }
            float s = (time - a.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * a.value + h10 * a.outTangent * dt + h01 * b.value + h11 * b.inTangent * dt;
        }
    }
}
