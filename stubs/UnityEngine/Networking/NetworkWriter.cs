// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): NetworkWriter.
// Really encodes values into a growing byte buffer; NetworkReader decodes exactly this format.
//
// Wire format (all multi-byte fixed-size values little-endian):
//   bool            1 byte, 0 or 1
//   ushort / int    2 / 4 bytes
//   float           4 bytes, IEEE 754
//   Vector2/3       2/3 floats (x, y[, z]); Quaternion 4 floats (x, y, z, w); Color32 4 bytes (r, g, b, a)
//   string          packed byte count, then that many UTF-8 bytes; null goes out as the empty string
//   byte[] (Full)   ushort count, then the bytes; null goes out as count 0
//   packed integer  variable length, small values short:
//                     0 .. 240          1 byte:  the value itself
//                     241 .. 2287       2 bytes: 241 + (v - 240) / 256, then (v - 240) % 256
//                     2288 .. 67823     3 bytes: 249, then v - 2288 as 2 bytes
//                     larger            250..255 for 3..8 following bytes, then v in that many bytes
//                   so 200 takes 1 byte, 1000 takes 2, uint.MaxValue takes 5 and ulong.MaxValue 9.
//   message         ushort payload size, short message type, payload (StartMessage/FinishMessage)
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        /// <summary>Bytes before the payload of a framed message: size (2) and type (2).</summary>
        public const int MessageHeaderSize = 4;

        private static readonly UTF8Encoding Utf8 = new UTF8Encoding(false, false);

        private byte[] buffer = new byte[64];
        private int position;

        /// <summary>Write position, which is also the number of bytes written so far.</summary>
        public int Position
        {
            get { return position; }
        }

        /// <summary>A copy of the bytes written so far.</summary>
        public byte[] ToArray()
        {
            byte[] result = new byte[position];
            Buffer.BlockCopy(buffer, 0, result, 0, position);
            return result;
        }

        public void WritePackedUInt32(uint value)
        {
            WritePackedUInt64(value);
        }

        public void WritePackedUInt64(ulong value)
        {
            if (value <= 240)
            {
                WriteByte((byte)value);
            }
            else if (value <= 2287)
            {
                ulong rest = value - 240;
                WriteByte((byte)(241 + (rest >> 8)));
                WriteByte((byte)(rest & 0xFF));
            }
            else if (value <= 67823)
            {
                WriteByte(249);
                WriteLittleEndian(value - 2288, 2);
            }
            else
            {
                int count = 3;
                while (count < 8 && (value >> (8 * count)) != 0)
                    count++;
                WriteByte((byte)(247 + count));
                WriteLittleEndian(value, count);
            }
        }

        public void Write(bool value)
        {
            WriteByte(value ? (byte)1 : (byte)0);
        }

        public void Write(ushort value)
        {
            WriteLittleEndian(value, 2);
        }

        public void Write(int value)
        {
            WriteLittleEndian((uint)value, 4);
        }

        public void Write(float value)
        {
            WriteLittleEndian((uint)BitConverter.SingleToInt32Bits(value), 4);
        }

        public void Write(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                WritePackedUInt32(0);
                return;
            }
            int count = Utf8.GetByteCount(value);
            WritePackedUInt32((uint)count);
            Reserve(count);
            Utf8.GetBytes(value, 0, value.Length, buffer, position);
            position += count;
        }

        public void Write(Vector2 value)
        {
            Write(value.x);
            Write(value.y);
        }

        public void Write(Vector3 value)
        {
            Write(value.x);
            Write(value.y);
            Write(value.z);
        }

        public void Write(Quaternion value)
        {
            Write(value.x);
            Write(value.y);
            Write(value.z);
            Write(value.w);
        }

        public void Write(Color32 value)
        {
            WriteByte(value.r);
            WriteByte(value.g);
            WriteByte(value.b);
            WriteByte(value.a);
        }

        /// <summary>Writes count bytes of buffer starting at offset, with no length prefix.</summary>
        public void Write(byte[] source, int offset, int count)
        {
            if (source == null || count <= 0)
                return;
            Reserve(count);
            Buffer.BlockCopy(source, offset, buffer, position, count);
            position += count;
        }

        /// <summary>
        /// Writes a ushort count and then the bytes; read back with NetworkReader.ReadBytesAndSize.
        /// Null is written as count 0. An array longer than 65535 bytes cannot be described by the
        /// count, so it is logged and written as count 0 too.
        /// </summary>
        public void WriteBytesFull(byte[] source)
        {
            if (source == null)
            {
                Write((ushort)0);
                return;
            }
            if (source.Length > ushort.MaxValue)
            {
                Debug.LogError("NetworkWriter.WriteBytesFull: " + source.Length + " bytes is more than the " + ushort.MaxValue + " a ushort count can hold; written as empty");
                Write((ushort)0);
                return;
            }
            Write((ushort)source.Length);
            Write(source, 0, source.Length);
        }

        private void WriteByte(byte value)
        {
            Reserve(1);
            buffer[position++] = value;
        }

        private void WriteLittleEndian(ulong value, int byteCount)
        {
            Reserve(byteCount);
            for (int i = 0; i < byteCount; i++)
                buffer[position++] = (byte)(value >> (8 * i));
        }

        private void Reserve(int extra)
        {
            int needed = position + extra;
            if (needed <= buffer.Length)
                return;
            int size = Math.Max(buffer.Length * 2, 64);
            while (size < needed)
                size *= 2;
            Array.Resize(ref buffer, size);
        }
    }
}
