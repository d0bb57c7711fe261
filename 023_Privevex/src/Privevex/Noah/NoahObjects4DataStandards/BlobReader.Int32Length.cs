/*
 * A BinaryReader that decodes fixed-width ASCII and UTF-16 string fields, a UTF-16 string preceded
 * by an Int32 character count, and 16-bit integers assembled byte by byte; each string has
 * trailing NUL padding trimmed.
 */
using System;
using System.Text;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class BlobReader : System.IO.BinaryReader
    {
        public BlobReader(System.IO.Stream input) : base(input)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ReadStringBytes(int count)
        {
            byte[] buffer = ReadBytes(count);
            return System.Text.Encoding.ASCII.GetString(buffer).TrimEnd('\0');
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ReadStringWChars(int count)
        {
            // The count is in UTF-16 characters of two bytes each.
            byte[] buffer = ReadBytes(count * 2);
            return System.Text.Encoding.Unicode.GetString(buffer).TrimEnd('\0');
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ReadStringWCharsWithLen(int count)
        {
            // The prefix counts characters and is doubled to bytes; a prefix of one or less falls
            // back to the caller's count, so prefix 5 reads 10 bytes, while prefix 1 with count 8
            // reads 16.
            int c = ReadInt32() * 2;
            if (c > 2) count = c;
            else count = count * 2;
            if (BaseStream.CanSeek)
            {
                long remaining = BaseStream.Length - BaseStream.Position;
                // On a seekable stream the byte count is clamped to what remains.
                if (count > remaining) count = (int)Math.Max(0L, remaining);
            }
            byte[] buffer = ReadBytes(count);
            return System.Text.Encoding.Unicode.GetString(buffer).TrimEnd('\0');
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Int16 ReadInt16()
        {
            ushort data = (ushort)BaseStream.ReadByte();
            // Low byte first: bytes 0x34 then 0x12 give 0x1234.
            data = (ushort)(data | (((ushort)BaseStream.ReadByte()) << 8));
            return unchecked((short)data);
        }
    }
}
