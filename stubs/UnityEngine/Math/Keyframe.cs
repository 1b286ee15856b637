// Stand-in for the Unity engine (UnityEngine): Keyframe, one key of an AnimationCurve (time, value and
// the slopes on both sides).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        /// <summary>Slope arriving at the key; infinity makes the segment before it a step.</summary>
        public float inTangent;
        /// <summary>Slope leaving the key; infinity makes the segment after it a step.</summary>
        public float outTangent;
    }
}
