/*
 * Reads and writes fixed-width string and byte fields in a binary blob, with each BlobReader
 * string method mirroring the layout of a BlobWriter method. Single-byte strings use the platform
 * default encoding and are NUL-padded to count bytes. Wide strings are UTF-16 little-endian,
 * padded to count characters, with an optional two-byte length prefix. Wide-string failures are
 * written to the logger held by BlobWriter, which the reader shares.
 */
using System;
using System.IO;
using log4net;
using System.Text;

namespace Privevex.Noah.ActionConverters.Utility
{
    public class BlobReader : BinaryReader
    {
        public BlobReader(Stream s)
            : base(s)
        {
        }

        /// <summary>
        /// Consumes exactly count bytes and keeps the text before the first NUL, so padding written
        /// by WriteStringBytes is dropped: "AB" in a 5-byte field reads back as "AB".
        /// </summary>
        public string ReadStringBytes(int count)
        {
            byte[] stringBytes = base.ReadBytes(count);
            return Encoding.Default.GetString(stringBytes).Split('\0')[0];
        }

        /// <summary>
        /// Consumes count*2 bytes and decodes them without trimming, so padding stays as NUL
        /// characters; any exception is logged and an empty string returned.
        /// </summary>
        public string ReadStringWChars(int count)
        {
            try
            {
                byte[] buffer = base.ReadBytes(count * 2);
                return new UnicodeEncoding().GetString(buffer);
            }
            catch (Exception ex)
            {
                BlobWriter.log.ErrorFormat("failed reading unicode string {0}", ex);
            }
            return "";
        }

        /// <summary>
        /// Reads the UInt16 prefix, then always consumes the full count*2-byte field so the stream
        /// is positioned for the next field, and decodes only the first len characters. For
        /// example, prefix 3 with count 10 reads 2 + 20 bytes and decodes 6. A prefix larger than
        /// count gives an empty string; a field cut short by the end of the stream is logged and
        /// also gives an empty string.
        /// </summary>
        public string ReadStringWCharsWithLen(int count)
        {
            try
            {
                int len = base.ReadUInt16();
                if ((len == -32767) || (len > count))
                {
                    len = 0;
                }

                int readCount = Math.Min(len * 2, count*2);

                byte[] buffer = base.ReadBytes(count * 2);
                byte[] realBuffer = new byte[readCount];
                for (int i = 0; i < readCount; i++)
                {
                    realBuffer[i] = buffer[i];
                }

                return (new UnicodeEncoding().GetString(realBuffer)).TrimEnd('\0');
            }
            catch (Exception ex)
            {
                BlobWriter.log.ErrorFormat("failed reading unicode string with length {0}", ex);
            }
            return "";
        }

        public override Int16 ReadInt16()
        {
            return base.ReadInt16();
        }
    }

    public class BlobWriter : BinaryWriter
    {
        /// <summary>
        /// Shared by BlobReader, which logs its read failures through this field.
        /// </summary>
        internal static readonly ILog log = LogManager.GetLogger(typeof(BlobWriter));

        public BlobWriter(Stream s)
            : base(s)
        {
        }

        public void WriteStringBytes(string s, int count)
        {
            int i = 0;

            if (s != null)
            {
                // Padding is counted in encoded bytes, and longer strings are truncated to count bytes.
                byte[] stringBytes = Encoding.Default.GetBytes(s);
                i = Math.Min(stringBytes.Length, count);
                base.Write(stringBytes, 0, i);
            }
            while (i < count)
            {
                base.Write((byte)0);
                i++;
            }
        }

        /// <summary>
        /// Writes all of data, even when it is longer than count, then pads with zero bytes up to
        /// count; null data writes count zero bytes.
        /// </summary>
        public void WriteBytes(byte[] data, int count)
        {
            int i = 0;

            if (data != null)
            {
                base.Write(data);
                i = data.Length;
            }

            while (i < count)
            {
                base.Write((byte)0);
                i++;
            }
        }

        /// <summary>
        /// Within count, a string produces exactly count*2 bytes and null produces only padding.
        /// Errors are logged and rethrown, whereas the reader's errors are swallowed.
        /// </summary>
        public void WriteStringWChars(string s, int count)
        {
            try
            {
                int i = 0;

                if (s != null)
                {
                    i = Math.Min(s.Length, count);
                    byte[] stringBytes = new UnicodeEncoding().GetBytes(s.Substring(0, i));
                    base.Write(stringBytes);
                }

                // Pads with two-byte zeros up to count characters; a string longer than count is
                // cut to count characters.
                while (i < count)
                {
                    base.Write((UInt16)0);
                    i++;
                }
            }
            catch (Exception ex)
            {
                BlobWriter.log.ErrorFormat("failed writing unicode string {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Produces the layout ReadStringWCharsWithLen expects, 2 + count*2 bytes in all: "Hi" with
        /// count 4 writes length 2, then H, i and two zero characters.
        /// </summary>
        public void WriteStringWCharsWithLen(string s, int count)
        {
            try
            {
                // A null string throws here and is logged and rethrown; WriteStringWChars cuts a
                // string longer than count, so the length written is at most count.
                UInt16 len = (UInt16)Math.Min(s.Length, count);
                base.Write(len);
                WriteStringWChars(s, count);
            }
            catch (Exception ex)
            {
                BlobWriter.log.ErrorFormat("failed writing unicode string with len {0}", ex);
                throw;
            }
        }
    }
}
