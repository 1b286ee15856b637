// Stand-in for the Unity engine (UnityEngine): Texture2D with a real pixel buffer in memory.
// GetPixel/SetPixel/GetPixels/SetPixels read and write it (8-bit formats round to 1/255, wrap
// modes apply out of range); Apply uploads nothing. LoadImage keeps the bytes and decodes PNG
// files (other image kinds, e.g. JPEG, are kept but not decoded); EncodeToPNG writes a real PNG.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private Color[] pixels = new Color[0];
        private int mipCount = 1;

        /// <summary>For copies made by Object.Instantiate (the fields are then copied over).</summary>
        private Texture2D()
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
            : this(width, height, textureFormat, mipChain, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            format = textureFormat;
            hasMipChain = mipChain;
            Allocate(width, height);
        }

        public TextureFormat format { get; private set; }

        /// <summary>The bytes last given to LoadImage (null if none); kept for inspection.</summary>
        internal byte[] LoadedImageBytes { get; private set; }

        private readonly bool hasMipChain;

        // ---- pixels ----

        public Color GetPixel(int x, int y)
        {
            if (pixels.Length == 0) return default(Color);
            int px = TexelMath.Wrap(x, width, wrapMode);
            int py = TexelMath.Wrap(y, height, wrapMode);
            return pixels[px + py * width];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (pixels.Length == 0) return;
            int px = TexelMath.Wrap(x, width, wrapMode);
            int py = TexelMath.Wrap(y, height, wrapMode);
            pixels[px + py * width] = TexelMath.Store(color, format);
        }

        /// <summary>Row by row from the bottom-left pixel; index x + y * width.</summary>
        public Color[] GetPixels() => GetPixels(0);

        public Color[] GetPixels(int miplevel)
        {
            if (miplevel < 0 || miplevel >= mipCount) return new Color[0];
            return TexelMath.MipPixels(pixels, width, height, miplevel);
        }

        /// <summary>The pixels as 8-bit colors, row by row from the bottom-left pixel.</summary>
        public Color32[] GetPixels32(int miplevel = 0)
        {
            Color[] colors = GetPixels(miplevel);
            Color32[] result = new Color32[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                Color c = colors[i];
                result[i] = new Color32(TexelMath.ToByte(c.r), TexelMath.ToByte(c.g), TexelMath.ToByte(c.b), TexelMath.ToByte(c.a));
            }
            return result;
        }

        /// <summary>Writes mip level 0 from the array (as many pixels as both hold). Lower mip
        /// levels are always derived from level 0, so writes to them are not kept.</summary>
        public void SetPixels(Color[] colors) => SetPixels(colors, 0);

        public void SetPixels(Color[] colors, int miplevel)
        {
            if (colors == null || miplevel != 0) return;
            int count = System.Math.Min(colors.Length, pixels.Length);
            for (int i = 0; i < count; i++)
            {
                pixels[i] = TexelMath.Store(colors[i], format);
            }
        }

        /// <summary>Nothing to upload: the buffer is already what GetPixel reads.</summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }

        /// <summary>
        /// Copies the source rect of RenderTexture.active into this texture at destX, destY (bottom-left
        /// origin); pixels outside either texture are skipped. Apply is not needed here.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            RenderTexture src = RenderTexture.active;
            if (src == null || pixels.Length == 0) return;
            int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
            for (int y = 0; y < h; y++)
            {
                int ty = destY + y;
                if (ty < 0 || ty >= height) continue;
                for (int x = 0; x < w; x++)
                {
                    int tx = destX + x;
                    if (tx < 0 || tx >= width) continue;
                    pixels[tx + ty * width] = TexelMath.Store(src.GetPixel(sx + x, sy + y), format);
                }
            }
        }

        // ---- loading and saving ----

        /// <summary>
        /// Fills the pixels from raw bytes laid out in the texture's format, bottom row first
        /// (RGBA32, ARGB32, BGRA32, RGB24, Alpha8, R8, RGBAHalf and RGBAFloat).
        /// A short array fills as many pixels as it covers.
        /// </summary>
        public void LoadRawTextureData(byte[] data)
        {
            if (data == null) return;
            int stride = BytesPerPixel(format);
            int count = System.Math.Min(pixels.Length, data.Length / stride);
            for (int i = 0; i < count; i++)
            {
                int o = i * stride;
                pixels[i] = TexelMath.Store(ReadRawPixel(data, o), format);
            }
        }

        /// <summary>
        /// Keeps the bytes. A PNG is decoded: the texture takes its size and pixels and becomes
        /// RGBA32. Anything else (e.g. JPEG) is kept but not decoded, and false is returned.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            LoadedImageBytes = data;
            if (!PngCodec.TryDecode(data, out int w, out int h, out Color[] decoded))
            {
                return false;
            }
            format = TextureFormat.RGBA32;
            Allocate(w, h);
            for (int i = 0; i < decoded.Length && i < pixels.Length; i++)
            {
                pixels[i] = TexelMath.Store(decoded[i], format);
            }
            return true;
        }

        /// <summary>A real PNG of mip level 0 (RGB if the format has no alpha, else RGBA).</summary>
        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24 && format != TextureFormat.R8;
            return PngCodec.Encode(pixels, width, height, alpha);
        }

        // ---- helpers ----

        private void Allocate(int w, int h)
        {
            width = w < 0 ? 0 : w;
            height = h < 0 ? 0 : h;
            pixels = new Color[width * height];
            mipCount = TexelMath.MipCount(width, height, hasMipChain);
        }

        private static int BytesPerPixel(TextureFormat f)
        {
            switch (f)
            {
                case TextureFormat.Alpha8:
                case TextureFormat.R8:
                    return 1;
                case TextureFormat.RGB24:
                    return 3;
                case TextureFormat.RGBAHalf:
                    return 8;
                case TextureFormat.RGBAFloat:
                    return 16;
                default:
                    return 4;
            }
        }

        private Color ReadRawPixel(byte[] d, int o)
        {
            switch (format)
            {
                case TextureFormat.Alpha8:
                    return new Color(1f, 1f, 1f, d[o] / 255f);
                case TextureFormat.R8:
                    return new Color(d[o] / 255f, 0f, 0f, 1f);
                case TextureFormat.RGB24:
                    return new Color(d[o] / 255f, d[o + 1] / 255f, d[o + 2] / 255f, 1f);
                case TextureFormat.ARGB32:
                    return new Color(d[o + 1] / 255f, d[o + 2] / 255f, d[o + 3] / 255f, d[o] / 255f);
                case TextureFormat.BGRA32:
                    return new Color(d[o + 2] / 255f, d[o + 1] / 255f, d[o] / 255f, d[o + 3] / 255f);
                case TextureFormat.RGBAFloat:
                    return new Color(System.BitConverter.ToSingle(d, o), System.BitConverter.ToSingle(d, o + 4),
                        System.BitConverter.ToSingle(d, o + 8), System.BitConverter.ToSingle(d, o + 12));
                case TextureFormat.RGBAHalf:
                    return new Color((float)System.BitConverter.ToHalf(d, o), (float)System.BitConverter.ToHalf(d, o + 2),
                        (float)System.BitConverter.ToHalf(d, o + 4), (float)System.BitConverter.ToHalf(d, o + 6));
                default:
                    return new Color(d[o] / 255f, d[o + 1] / 255f, d[o + 2] / 255f, d[o + 3] / 255f);
            }
        }
    }
}
