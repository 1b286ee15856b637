// Stand-in for the Unity engine (UnityEngine): RenderTexture, a texture a Camera renders into, with a
// pixel buffer in memory (no graphics card). RenderTexture.active is the one Texture2D.ReadPixels
// reads from.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        internal Color[] m_Pixels;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width < 0 ? 0 : width;
            this.height = height < 0 ? 0 : height;
            this.depth = depth;
            m_Pixels = new Color[this.width * this.height];
        }

        /// <summary>Bits of the depth buffer (0, 16, 24 or 32); kept only.</summary>
        public int depth { get; set; }

        /// <summary>The render texture ReadPixels reads from (null: the screen, which has no pixels here).</summary>
        public static RenderTexture active { get; set; }

        /// <summary>Frees the buffer; it is made again (cleared) when rendered into.</summary>
        public void Release()
        {
            m_Pixels = new Color[0];
        }

        internal void Fill(Color color)
        {
            if (m_Pixels.Length != width * height)
            {
                m_Pixels = new Color[width * height];
            }
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                m_Pixels[i] = color;
            }
        }

        internal Color GetPixel(int x, int y)
        {
            if (x < 0 || y < 0 || x >= width || y >= height || m_Pixels.Length != width * height)
            {
                return default(Color);
            }
            return m_Pixels[x + y * width];
        }
    }
}
