/*
 * Writes fixed-width fields in the layouts BlobReader reads: default-encoded byte strings and byte
 * arrays padded with zero bytes, UTF-16 strings padded with zero characters, and UTF-16 strings
 * preceded by a 16-bit character count. Padding keeps each field at its declared width, so the
 * next field starts where the reader expects it. The wide-character writers log an exception and
 * then rethrow it.
 */
using System.IO;
using System.Text;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class BlobWriter : BinaryWriter
    {
        public BlobWriter(Stream s) : base(s)
        {
        }

        /// <summary>
        /// Writes count bytes; a longer string is cut to count bytes.
        /// </summary>
        public void WriteStringBytes(string s, int count)
        {
            // Padding counts encoded bytes, so "abc" with count 5 gives 3 text bytes plus 2 zero
            // bytes.
            int i = 0;
            if (s != null)
            {
                byte[] bytes = Encoding.Default.GetBytes(s);
                i = System.Math.Min(bytes.Length, count);
                Write(bytes, 0, i);
            }
            while (i < count)
            {
                Write((byte)0);
                i++;
            }
        }

        public void WriteBytes(byte[] data, int count)
        {
            int i = 0;
            if (data != null)
            {
                // Unlike WriteStringBytes, data longer than count is written whole with no
                // padding, so 6 bytes with count 4 writes 6 bytes.
                Write(data);
                i = data.Length;
            }
            while (i < count)
            {
                Write((byte)0);
                i++;
            }
        }

        public void WriteStringWChars(string s, int count)
        {
            try
            {
                int i = 0;
                if (s != null)
                {
                    // count is in characters, two bytes each; "ab" with count 4 writes 4 text
                    // bytes and then two zero ushorts, 8 bytes in all.
                    i = System.Math.Min(s.Length, count);
                    UnicodeEncoding encoding = new UnicodeEncoding();
                    byte[] bytes = encoding.GetBytes(s.Substring(0, i));
                    Write(bytes);
                }

                while (i < count)
                {
                    Write((ushort)0);
                    i++;
                }
            }
            catch (System.Exception e)
            {
                log4net.Log.log.Error(e);
                // The exception is rethrown after logging, so a failed write reaches the caller.
                throw;
            }
        }

        public void WriteStringWCharsWithLen(string s, int count)
        {
            try
            {
                if (s == null)
                {
                    s = "";
                }

                // WriteStringWChars cuts a string longer than count, so the length written is at
                // most count.
                ushort len = (ushort)System.Math.Min(s.Length, count);
                // The 2-byte count goes first, so the field takes 2 + count * 2 bytes, matching
                // ReadStringWCharsWithLen.
                Write(len);
                WriteStringWChars(s, count);
            }
            catch (System.Exception e)
            {
                log4net.Log.log.Error(e);
                throw;
            }
        }
    }
}
