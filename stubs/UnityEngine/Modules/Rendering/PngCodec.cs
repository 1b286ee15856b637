// Stand-in for the Unity engine (UnityEngine): a small PNG reader/writer for the texture
// stand-ins (Texture2D.LoadImage, Texture2D.EncodeToPNG). Writes 8-bit RGB/RGBA; reads
// non-interlaced PNGs of every color type and bit depth. Internal only.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Converts texture pixel arrays to PNG bytes and back, flipping the row order because pixels
    /// are kept bottom row first while PNG stores the top row first. Encode writes every row with
    /// filter byte zero, zlib-compresses the whole image into one IDAT chunk, and frames IHDR, IDAT
    /// and IEND with a length and a CRC-32 each. TryDecode walks the chunks, joins all IDAT data,
    /// inflates it, undoes each row's filter against the row before it, and turns the samples into
    /// colors, returning false for data it does not read.
    /// </summary>
    internal static class PngCodec
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static readonly uint[] CrcTable = MakeCrcTable();

        // ---- writing ----

        /// <summary>PNG bytes of the pixels (stored bottom row first, as textures are).</summary>
        public static byte[] Encode(Color[] pixels, int width, int height, bool alpha)
        {
            int channels = alpha ? 4 : 3;
            byte[] raw = new byte[height * (1 + width * channels)];
            int o = 0;
            for (int row = 0; row < height; row++)
            {
                int y = height - 1 - row;
                raw[o++] = 0; // filter: none
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[x + y * width];
                    raw[o++] = TexelMath.ToByte(c.r);
                    raw[o++] = TexelMath.ToByte(c.g);
                    raw[o++] = TexelMath.ToByte(c.b);
                    if (alpha) raw[o++] = TexelMath.ToByte(c.a);
                }
            }

            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                z.Write(raw, 0, raw.Length);
            }

            byte[] header = new byte[13];
            WriteUInt32(header, 0, (uint)width);
            WriteUInt32(header, 4, (uint)height);
            header[8] = 8;                         // bit depth
            header[9] = (byte)(alpha ? 6 : 2);     // color type
            MemoryStream png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // ---- reading ----

        /// <summary>Decodes a PNG into pixels stored bottom row first. False if the data is not a
        /// PNG this reader handles (interlaced files are not handled).</summary>
        public static bool TryDecode(byte[] data, out int width, out int height, out Color[] pixels)
        {
            width = 0;
            height = 0;
            pixels = null;
            if (data == null || data.Length < 8 + 25) return false;
            // Unity's Texture2D.LoadImage also accepts JPG data; here anything that lacks the PNG
            // signature gives false.
            for (int i = 0; i < Signature.Length; i++)
            {
                if (data[i] != Signature[i]) return false;
            }

            int bitDepth = 0, colorType = 0, interlace = 0;
            byte[] palette = null, paletteAlpha = null;
            MemoryStream idat = new MemoryStream();
            int pos = 8;
            while (pos + 8 <= data.Length)
            {
                int length = (int)ReadUInt32(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int start = pos + 8;
                if (length < 0 || start + length > data.Length) return false;
                if (type == "IHDR")
                {
                    width = (int)ReadUInt32(data, start);
                    height = (int)ReadUInt32(data, start + 4);
                    bitDepth = data[start + 8];
                    colorType = data[start + 9];
                    interlace = data[start + 12];
                }
                else if (type == "PLTE")
                {
                    palette = Slice(data, start, length);
                }
                else if (type == "tRNS")
                {
                    paletteAlpha = Slice(data, start, length);
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, start, length);
                }
                else if (type == "IEND")
                {
                    break;
                }
                pos = start + length + 4;
            }
            if (width <= 0 || height <= 0 || interlace != 0) return false;

            int channels = ChannelCount(colorType);
            if (channels == 0) return false;
            int bitsPerPixel = channels * bitDepth;
            int rowBytes = (width * bitsPerPixel + 7) / 8;
            int filterStride = System.Math.Max(1, bitsPerPixel / 8);

            byte[] raw;
            try
            {
                MemoryStream inflated = new MemoryStream();
                using (ZLibStream z = new ZLibStream(new MemoryStream(idat.ToArray()), CompressionMode.Decompress))
                {
                    z.CopyTo(inflated);
                }
                raw = inflated.ToArray();
            }
            catch (InvalidDataException)
            {
                return false;
            }
            if (raw.Length < height * (rowBytes + 1)) return false;

            pixels = new Color[width * height];
            byte[] previous = new byte[rowBytes];
            byte[] current = new byte[rowBytes];
            float maxSample = (1 << bitDepth) - 1;
            for (int row = 0; row < height; row++)
            {
                int o = row * (rowBytes + 1);
                Unfilter(raw[o], raw, o + 1, current, previous, filterStride);
                int y = height - 1 - row;
                for (int x = 0; x < width; x++)
                {
                    pixels[x + y * width] = ReadPixel(current, x, channels, bitDepth, colorType, maxSample, palette, paletteAlpha);
                }
                byte[] swap = previous;
                previous = current;
                current = swap;
            }
            return true;
        }

        private static int ChannelCount(int colorType)
        {
            switch (colorType)
            {
                case 0: return 1; // gray
                case 2: return 3; // RGB
                case 3: return 1; // palette index
                case 4: return 2; // gray + alpha
                case 6: return 4; // RGBA
                default: return 0;
            }
        }

        private static void Unfilter(byte filter, byte[] src, int offset, byte[] row, byte[] prior, int bpp)
        {
            for (int i = 0; i < row.Length; i++)
            {
                int a = i >= bpp ? row[i - bpp] : 0;
                int b = prior[i];
                int c = i >= bpp ? prior[i - bpp] : 0;
                int value = src[offset + i];
                switch (filter)
                {
                    case 1: value += a; break;
                    case 2: value += b; break;
                    case 3: value += (a + b) / 2; break;
                    case 4: value += Paeth(a, b, c); break;
                }
                row[i] = (byte)value;
            }
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = System.Math.Abs(p - a), pb = System.Math.Abs(p - b), pc = System.Math.Abs(p - c);
            if (pa <= pb && pa <= pc) return a;
            return pb <= pc ? b : c;
        }

        private static Color ReadPixel(byte[] row, int x, int channels, int bitDepth, int colorType,
            float maxSample, byte[] palette, byte[] paletteAlpha)
        {
            int s0 = Sample(row, x * channels, bitDepth);
            if (colorType == 3)
            {
                if (palette == null || s0 * 3 + 2 >= palette.Length) return new Color(0f, 0f, 0f, 1f);
                float alpha = paletteAlpha != null && s0 < paletteAlpha.Length ? paletteAlpha[s0] / 255f : 1f;
                return new Color(palette[s0 * 3] / 255f, palette[s0 * 3 + 1] / 255f, palette[s0 * 3 + 2] / 255f, alpha);
            }
            float v0 = s0 / maxSample;
            switch (colorType)
            {
                case 0:
                    return new Color(v0, v0, v0, 1f);
                case 4:
                    return new Color(v0, v0, v0, Sample(row, x * channels + 1, bitDepth) / maxSample);
                case 2:
                    return new Color(v0, Sample(row, x * channels + 1, bitDepth) / maxSample,
                        Sample(row, x * channels + 2, bitDepth) / maxSample, 1f);
                default:
                    return new Color(v0, Sample(row, x * channels + 1, bitDepth) / maxSample,
                        Sample(row, x * channels + 2, bitDepth) / maxSample, Sample(row, x * channels + 3, bitDepth) / maxSample);
            }
        }

        /// <summary>The index-th sample of a row: packed high bits first below 8 bits, big-endian at 16.</summary>
        private static int Sample(byte[] row, int index, int bitDepth)
        {
            if (bitDepth == 8) return row[index];
            if (bitDepth == 16) return (row[index * 2] << 8) | row[index * 2 + 1];
            int bitOffset = index * bitDepth;
            int shift = 8 - bitDepth - (bitOffset % 8);
            return (row[bitOffset / 8] >> shift) & ((1 << bitDepth) - 1);
        }

        // ---- chunk helpers ----

        private static void WriteChunk(Stream stream, string type, byte[] body)
        {
            byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            byte[] number = new byte[4];
            WriteUInt32(number, 0, (uint)body.Length);
            stream.Write(number, 0, 4);
            stream.Write(typeBytes, 0, 4);
            stream.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFFu;
            crc = UpdateCrc(crc, typeBytes);
            crc = UpdateCrc(crc, body);
            WriteUInt32(number, 0, crc ^ 0xFFFFFFFFu);
            stream.Write(number, 0, 4);
        }

        private static uint UpdateCrc(uint crc, IEnumerable<byte> bytes)
        {
            foreach (byte b in bytes)
            {
                crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }

        private static uint[] MakeCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }

        private static byte[] Slice(byte[] data, int start, int length)
        {
            byte[] part = new byte[length];
            System.Array.Copy(data, start, part, 0, length);
            return part;
        }

        private static uint ReadUInt32(byte[] d, int o) =>
            (uint)((d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3]);

        private static void WriteUInt32(byte[] d, int o, uint v)
        {
            d[o] = (byte)(v >> 24);
            d[o + 1] = (byte)(v >> 16);
            d[o + 2] = (byte)(v >> 8);
            d[o + 3] = (byte)v;
        }
    }
}
