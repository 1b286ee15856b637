// Stand-in for the Unity engine (UnityEngine): Texture, the base of all textures. Keeps size,
// filter mode and wrap mode; nothing is sent to a graphics card.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture()
        {
        }

        public int width { get; protected set; }

        public int height { get; protected set; }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }
}
