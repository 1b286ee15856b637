// Stand-in for the Unity engine (UnityEngine.UI): LayoutRebuilder, which in the engine recomputes the sizes and places
// of UI elements under a layout group. Nothing is laid out here (no element has a drawn size), so both calls do nothing.
namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        /// <summary>Does nothing: there is no layout to compute without drawing.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
