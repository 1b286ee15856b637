// Stand-in for the Unity engine (UnityEngine): MeshRenderer, draws the mesh of the MeshFilter on
// the same object. Keeps what the Renderer base keeps; its bounds come from that mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
