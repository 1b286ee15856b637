// Stand-in for the Unity engine (UnityEngine.Rendering): IndexFormat, the width of a mesh's
// triangle indices. A plain value that meshes keep.
namespace UnityEngine.Rendering
{
    public enum IndexFormat
    {
        UInt16 = 0,
        UInt32 = 1,
    }
}
