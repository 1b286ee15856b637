// Stand-in for the Unity engine (UnityEngine): Screen, the size of the game window. There is no
// window: the size is 1920x1080.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;
    }
}
