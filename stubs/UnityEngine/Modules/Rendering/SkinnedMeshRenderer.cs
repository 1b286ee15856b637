// Stand-in for the Unity engine (UnityEngine): SkinnedMeshRenderer, draws a mesh deformed by
// bones (characters). Keeps what the Renderer base keeps (enabled, materials); nothing is drawn.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
