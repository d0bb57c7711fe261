/*
 * Reads fixed-width string fields from a binary stream: single-byte text cut at the first zero
 * byte, raw UTF-16 text, and UTF-16 text preceded by a 16-bit character count. Each method reads
 * the whole field width whatever the text length, so the position lands on the next field. The
 * wide-character reads log any exception and return an empty string.
 */
using System;
using System.IO;
using System.Text;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class BlobReader : BinaryReader
    {
        public BlobReader(Stream s) : base(s)
        {
        }

        public string ReadStringBytes(int count)
        {
            byte[] bytes = ReadBytes(count);
            char[] chr = "\0".ToCharArray();
            // Only the text before the first zero character is kept, so bytes "ab\0c" give "ab".
            return Encoding.Default.GetString(bytes).Split(chr)[0];
        }

        public string ReadStringWChars(int count)
        {
            try
            {
                byte[] bytes = ReadBytes(count * 2);
                UnicodeEncoding encoding = new UnicodeEncoding();
                return encoding.GetString(bytes);
            }
            catch (System.Exception e)
            {
                log4net.Log.log.ErrorFormat("Error ReadStringWChars() {0}", e);
            }
            return "";
        }

        public string ReadStringWCharsWithLen(int count)
        {
            try
            {
                int len = ReadUInt16();
                // A count equal to Constants.UndefInt or larger than the field is read as zero,
                // which yields an empty string.
                if (len == Constants.UndefInt || len > count)
                {
                    len = 0;
                }

                int dblCount = Math.Min(len * 2, count * 2);
                // The full field is consumed even when len is smaller; with count 10 and len 3, 20
                // bytes are read and only the first 6 are decoded. If the stream ends early,
                // sbytes is shorter, the copy throws, and "" is returned.
                byte[] sbytes = this.ReadBytes(count * 2);
                byte[] bytes = new byte[dblCount];
                for (int i = 0; i < dblCount; i++)
                {
                    bytes[i] = sbytes[i];
                }
                UnicodeEncoding encoding = new UnicodeEncoding();
                string s = encoding.GetString(bytes);
                char[] chr = "\0".ToCharArray();
                // Trailing zero characters inside the counted length are removed.
                return s.TrimEnd(chr);
            }
            catch (System.Exception e)
            {
                log4net.Log.log.ErrorFormat("Error ReadStringWCharsWithLen() {0}", e);
            }
            return "";
        }

        public override Int16 ReadInt16()
        {
            return base.ReadInt16();
        }
        
    }
}
