using System;
using System.Linq;
using System.IO;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    /// <summary>
    /// Blob reader helps to reader data from the binary object stored in DB.  
    /// </summary>
    public class BlobReader : BinaryReader
    {
        /// <summary>
        /// Creates a reader over the given stream.
        /// </summary>
        /// <param name="input">The stream to read from.</param>
        public BlobReader(Stream input)
            : base(input)
        {
        }

        /// <summary>
        /// Read the chars from the binary stream
        /// </summary>
        /// <param name="count">Number of chars to be read.</param>
        /// <returns>Decode the chars to string and return</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ReadStringBytes(int count)
        {
            // The method returns null for any count, including zero or negative values, and reads
            // nothing.
            return null;
        }

        /// <summary>
        /// Read the chars from the binary stream as wide(ONE) bytes
        /// </summary>
        /// <param name="count">Number of bytes to read</param>
        /// <returns>Returns a string</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ReadStringWChars(int count)
        {
            // The count is ignored and no bytes are consumed, so the caller always receives null.
            return null;
        }

        /// <summary>
        /// Read the chars from the binary stream as wide(ONE) bytes where
        /// first byte indicates count
        /// </summary>
        /// <param name="count">Number of chars to be read</param>
        /// <returns>Returns a string</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ReadStringWCharsWithLen(int count)
        {
            // Neither a length prefix nor count is read or used. The result is null, not an empty
            // string, and the stream position does not move.
            return null;
        }

        /// <summary>
        /// Reads a 16-bit signed integer from the blob.
        /// </summary>
        /// <returns>Returns the short value</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        override public Int16 ReadInt16()
        {
            // This override replaces BinaryReader.ReadInt16 for every caller, including those
            // holding a plain BinaryReader reference. It returns 0 and consumes no bytes, so the
            // stream position stays where it was.
            return 0;
        }

    }
}
