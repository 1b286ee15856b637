// Stand-in for the Unity engine (UnityEngine): Texture2DArray, a stack of equal-sized 2D slices,
// each with a real pixel buffer in memory. Apply uploads nothing.
namespace UnityEngine
{
    public class Texture2DArray : Texture
    {
        private readonly Color[][] slices;
        private readonly int mipCount;

        /// <summary>For copies made by Object.Instantiate (the fields are then copied over).</summary>
        private Texture2DArray()
        {
        }

        public Texture2DArray(int width, int height, int depth, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            this.width = width < 0 ? 0 : width;
            this.height = height < 0 ? 0 : height;
            this.depth = depth < 0 ? 0 : depth;
            format = textureFormat;
            mipCount = TexelMath.MipCount(this.width, this.height, mipChain);
            slices = new Color[this.depth][];
            for (int i = 0; i < this.depth; i++)
            {
                slices[i] = new Color[this.width * this.height];
            }
        }

        public int depth { get; }

        public TextureFormat format { get; }

        /// <summary>Writes mip level 0 of one slice (as many pixels as both hold). Lower mip levels
        /// are derived from level 0, so writes to them are not kept.</summary>
        public void SetPixels(Color[] colors, int arrayElement, int miplevel = 0)
        {
            if (colors == null || miplevel != 0 || arrayElement < 0 || arrayElement >= depth) return;
            Color[] slice = slices[arrayElement];
            int count = System.Math.Min(colors.Length, slice.Length);
            for (int i = 0; i < count; i++)
            {
                slice[i] = TexelMath.Store(colors[i], format);
            }
        }

        public Color[] GetPixels(int arrayElement, int miplevel = 0)
        {
            if (arrayElement < 0 || arrayElement >= depth || miplevel < 0 || miplevel >= mipCount) return new Color[0];
            return TexelMath.MipPixels(slices[arrayElement], width, height, miplevel);
        }

        /// <summary>Nothing to upload: the slices are already what GetPixels reads.</summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }
    }
}
