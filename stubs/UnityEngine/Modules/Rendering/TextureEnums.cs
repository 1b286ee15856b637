// Stand-in for the Unity engine (UnityEngine): the texture enums TextureFormat, FilterMode and
// TextureWrapMode. Plain values; the numbers follow Unity's.
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        BGRA32 = 14,
        RGBAHalf = 17,
        RGBAFloat = 20,
        R8 = 63,
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3,
    }
}
