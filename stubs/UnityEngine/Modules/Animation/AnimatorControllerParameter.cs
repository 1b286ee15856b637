// Stand-in for the Unity engine (UnityEngine): AnimatorControllerParameter and its type enum,
// the description of one Animator parameter (name, type, hash, default values).
namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9,
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }

        public AnimatorControllerParameterType type { get; set; }
    }
}
