/*
 * Turns a byte array into a RemData100 and back by wrapping a MemoryStream in the project's blob
 * reader or writer, and RemData100 then reads or writes its fields in a fixed order. Both
 * directions log any exception with its details and rethrow it unchanged, so callers still see the
 * original failure.
 */
using System;

namespace Privevex.Noah.ActionConverters.RemHit.RemHit100
{
    public class ParseRemData100
    {



        public static RemData100 ParseData(byte[] _data)
        {
            try
            {
                using (System.IO.MemoryStream memstream = new System.IO.MemoryStream(_data))
                {
                    using (Utility.BlobReader br = new Utility.BlobReader(memstream))
                    {
                        // Decode fills a freshly constructed object, so every array slot already
                        // exists before any bytes are read.
                        RemData100 bd = new RemData100();
                        bd.Decode(br);
                        return bd;
                    }
                }
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger("Privevex.Noah.ActionConverter.RemHit180").ErrorFormat("ParseData100 failed: {0}", ex);
                throw;
            }
        }

        public static byte[] Encode(RemData100 _data)
        {
            try
            {
                using (System.IO.MemoryStream memstream = new System.IO.MemoryStream())
                {
                    using (Utility.BlobWriter bw = new Utility.BlobWriter(memstream))
                    {
                        _data.Encode(bw);
                    }

                    // ToArray is called only after the writer's using block has ended.
                    // MemoryStream.ToArray still returns the contents even if disposing the writer
                    // closed the stream.
                    return memstream.ToArray();
                }
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger("Privevex.Noah.ActionConverter.RemHit180").ErrorFormat("Encode100 failed: {0}", ex);
                throw;
            }
        }
    }
}
