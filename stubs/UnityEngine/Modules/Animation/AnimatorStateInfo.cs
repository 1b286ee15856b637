// Stand-in for the Unity engine (UnityEngine): AnimatorStateInfo, a read-only snapshot of the state
// an Animator layer is in (hashes of its names and how far it has played).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        /// <summary>Hash of "LayerName.StateName".</summary>
        public int fullPathHash { get; internal set; }

        /// <summary>Hash of the state name alone.</summary>
        public int shortNameHash { get; internal set; }

        /// <summary>Hash of the state's tag (states have no tag here, so the hash of "").</summary>
        public int tagHash { get; internal set; }

        /// <summary>Time in the state as a fraction of its length (1.5 = one and a half plays).</summary>
        public float normalizedTime { get; internal set; }

        public float length { get; internal set; }
    }
}
