// Stand-in for the Unity engine (UnityEngine): AnimatorTransitionInfo, a read-only snapshot of the
// cross-fade an Animator layer is in (all zero when it is in none).
namespace UnityEngine
{
    public struct AnimatorTransitionInfo
    {
        /// <summary>Hash of "LayerName.FromState -> LayerName.ToState".</summary>
        public int fullPathHash { get; internal set; }

        /// <summary>How far the transition has got, 0..1.</summary>
        public float normalizedTime { get; internal set; }

        /// <summary>Length of the transition as a fraction of the source state.</summary>
        public float duration { get; internal set; }
    }
}
