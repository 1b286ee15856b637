// Stand-in for the Unity engine (UnityEngine): Space, whether Transform.Rotate/Translate work in
// world or local (self) coordinates.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1,
    }
}
