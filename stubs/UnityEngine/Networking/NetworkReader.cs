// Stand-in for the Unity engine's networking (UnityEngine.Networking, UNet): NetworkReader.
// Really decodes the byte format that NetworkWriter produces (described at the top of NetworkWriter.cs).
// Reading past the end does not throw: the missing bytes read as 0, and ReadPastEnd turns true.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public class NetworkReader
    {
        private static readonly UTF8Encoding Utf8 = new UTF8Encoding(false, false);

        private readonly byte[] buffer;
        private readonly int start;
        private readonly int length;
        private int position;

        public NetworkReader()
            : this(new byte[0])
        {
        }

        public NetworkReader(byte[] buffer)
            : this(buffer, 0, buffer == null ? 0 : buffer.Length)
        {
        }

        /// <summary>Reads count bytes of buffer starting at offset, without copying them.</summary>
        public NetworkReader(byte[] buffer, int offset, int count)
        {
            this.buffer = buffer ?? new byte[0];
            start = Math.Max(0, Math.Min(offset, this.buffer.Length));
            length = Math.Max(0, Math.Min(count, this.buffer.Length - start));
        }

        /// <summary>Read position, counted from the start of the readable bytes.</summary>
        public int Position
        {
            get { return position; }
        }

        /// <summary>Number of readable bytes.</summary>
        public int Length
        {
            get { return length; }
        }

        /// <summary>True once a read wanted more bytes than were left.</summary>
        public bool ReadPastEnd { get; private set; }

        public uint ReadPackedUInt32()
        {
            return (uint)ReadPackedUInt64();
        }

        public ulong ReadPackedUInt64()
        {
            byte first = ReadByte();
            if (first <= 240)
                return first;
            if (first <= 248)
                return 240 + ((ulong)(first - 241) << 8) + ReadByte();
            if (first == 249)
                return 2288 + ReadLittleEndian(2);
            return ReadLittleEndian(first - 247);
        }

        public byte ReadByte()
        {
            if (position >= length)
            {
                ReadPastEnd = true;
                return 0;
            }
            return buffer[start + position++];
        }

        public bool ReadBoolean()
        {
            return ReadByte() != 0;
        }

        public ushort ReadUInt16()
        {
            return (ushort)ReadLittleEndian(2);
        }

        public int ReadInt32()
        {
            return (int)(uint)ReadLittleEndian(4);
        }

        public float ReadSingle()
        {
            return BitConverter.Int32BitsToSingle((int)(uint)ReadLittleEndian(4));
        }

        /// <summary>A string written with NetworkWriter.Write(string); a written null comes back as "".</summary>
        public string ReadString()
        {
            uint count = ReadPackedUInt32();
            if (count == 0)
                return string.Empty;
            int available = Math.Min((int)Math.Min(count, int.MaxValue), length - position);
            if (available < count)
                ReadPastEnd = true;
            string value = Utf8.GetString(buffer, start + position, available);
            position += available;
            return value;
        }

        /// <summary>The next count bytes, as a new array.</summary>
        public byte[] ReadBytes(int count)
        {
            if (count <= 0)
                return new byte[0];
            byte[] result = new byte[count];
            int available = Math.Min(count, length - position);
            if (available < count)
                ReadPastEnd = true;
            Buffer.BlockCopy(buffer, start + position, result, 0, available);
            position += available;
            return result;
        }

        /// <summary>Reads what NetworkWriter.WriteBytesFull wrote: a ushort count and the bytes. Count 0 gives an empty array, never null.</summary>
        public byte[] ReadBytesAndSize()
        {
            return ReadBytes(ReadUInt16());
        }

        public Vector2 ReadVector2()
        {
            float x = ReadSingle();
            float y = ReadSingle();
            return new Vector2(x, y);
        }

        public Vector3 ReadVector3()
        {
            float x = ReadSingle();
            float y = ReadSingle();
            float z = ReadSingle();
            return new Vector3(x, y, z);
        }

        public Quaternion ReadQuaternion()
        {
            float x = ReadSingle();
            float y = ReadSingle();
            float z = ReadSingle();
            float w = ReadSingle();
            return new Quaternion(x, y, z, w);
        }

        public Color32 ReadColor32()
        {
            byte r = ReadByte();
            byte g = ReadByte();
            byte b = ReadByte();
            byte a = ReadByte();
            return new Color32(r, g, b, a);
        }

        private ulong ReadLittleEndian(int byteCount)
        {
            ulong value = 0;
            for (int i = 0; i < byteCount; i++)
                value |= (ulong)ReadByte() << (8 * i);
            return value;
        }
    }
}
