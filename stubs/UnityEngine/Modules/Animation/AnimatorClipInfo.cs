// Stand-in for the Unity engine (UnityEngine): AnimatorClipInfo, a clip an Animator layer is
// playing and how much it counts in the blend.
namespace UnityEngine
{
    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }

        public float weight { get; internal set; }
    }
}
