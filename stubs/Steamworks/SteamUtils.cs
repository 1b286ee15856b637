// Stand-in for the Steamworks.NET library (Steamworks): SteamUtils, reading Steam's images (avatars). The local
// Steam holds no images, so every image handle is unknown.
namespace Steamworks
{
    public static class SteamUtils
    {
        public static bool GetImageSize(int image, out uint width, out uint height)
        {
            width = 0;
            height = 0;
            return false;
        }

        public static bool GetImageRGBA(int image, byte[] dest, int destBufferSize)
        {
            return false;
        }
    }
}
