// Stand-in for the Unity engine (UnityEngine): AnimationClip. There is no animation data; a clip
// is a name and a length (the Animator stand-in names its clips after its states, 1 second long).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }
}
