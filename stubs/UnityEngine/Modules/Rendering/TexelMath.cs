// Stand-in for the Unity engine (UnityEngine): shared pixel helpers for the texture stand-ins
// (format precision, wrap modes, mip sizes and box-filtered mip levels). Internal only.
namespace UnityEngine
{
    internal static class TexelMath
    {
        /// <summary>The color as the format would hold it: 8-bit formats round to 1/255, formats
        /// without alpha read back opaque, single-channel formats drop the other channels.</summary>
        public static Color Store(Color c, TextureFormat format)
        {
            switch (format)
            {
                case TextureFormat.RGBAFloat:
                case TextureFormat.RGBAHalf:
                    return c;
                case TextureFormat.RGB24:
                    return new Color(Quantize(c.r), Quantize(c.g), Quantize(c.b), 1f);
                case TextureFormat.Alpha8:
                    return new Color(1f, 1f, 1f, Quantize(c.a));
                case TextureFormat.R8:
                    return new Color(Quantize(c.r), 0f, 0f, 1f);
                default:
                    return new Color(Quantize(c.r), Quantize(c.g), Quantize(c.b), Quantize(c.a));
            }
        }

        public static float Quantize(float f) => ToByte(f) / 255f;

        public static byte ToByte(float f)
        {
            float clamped = f < 0f ? 0f : (f > 1f ? 1f : f);
            return (byte)System.Math.Round(clamped * 255f);
        }

        /// <summary>Maps an out-of-range coordinate back into 0..size-1 by the wrap mode.</summary>
        public static int Wrap(int coordinate, int size, TextureWrapMode mode)
        {
            if (size <= 0) return 0;
            switch (mode)
            {
                case TextureWrapMode.Repeat:
                    int r = coordinate % size;
                    return r < 0 ? r + size : r;
                case TextureWrapMode.Mirror:
                    int period = size * 2;
                    int m = coordinate % period;
                    if (m < 0) m += period;
                    return m < size ? m : period - 1 - m;
                case TextureWrapMode.MirrorOnce:
                    int mirrored = coordinate < 0 ? -coordinate - 1 : coordinate;
                    return mirrored >= size ? size - 1 : mirrored;
                default:
                    return coordinate < 0 ? 0 : (coordinate >= size ? size - 1 : coordinate);
            }
        }

        public static int MipCount(int width, int height, bool mipChain)
        {
            if (!mipChain) return 1;
            int count = 1;
            int size = System.Math.Max(width, height);
            while (size > 1)
            {
                size /= 2;
                count++;
            }
            return count;
        }

        /// <summary>Pixels of a lower mip level, each the average of the 2x2 (or smaller) block above it.</summary>
        public static Color[] MipPixels(Color[] level0, int width, int height, int level)
        {
            Color[] pixels = level0;
            int w = width, h = height;
            for (int l = 0; l < level; l++)
            {
                int nw = System.Math.Max(1, w / 2), nh = System.Math.Max(1, h / 2);
                Color[] next = new Color[nw * nh];
                for (int y = 0; y < nh; y++)
                {
                    for (int x = 0; x < nw; x++)
                    {
                        float r = 0f, g = 0f, b = 0f, a = 0f;
                        int n = 0;
                        for (int dy = 0; dy < 2; dy++)
                        {
                            for (int dx = 0; dx < 2; dx++)
                            {
                                int sx = x * 2 + dx, sy = y * 2 + dy;
                                if (sx >= w || sy >= h) continue;
                                Color c = pixels[sx + sy * w];
                                r += c.r; g += c.g; b += c.b; a += c.a;
                                n++;
                            }
                        }
                        next[x + y * nw] = new Color(r / n, g / n, b / n, a / n);
                    }
                }
                pixels = next;
                w = nw;
                h = nh;
            }
            return level == 0 ? (Color[])pixels.Clone() : pixels;
        }
    }
}
