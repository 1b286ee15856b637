// Stand-in for the Unity engine (UnityEngine.Rendering): ShadowCastingMode, how a renderer casts
// shadows. A plain value that renderers keep.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3,
    }
}
