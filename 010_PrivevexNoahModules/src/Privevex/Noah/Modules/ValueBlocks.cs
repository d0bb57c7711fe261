/*
 * Decodes fixed-layout binary blocks from a BinaryReader. Each block constructor first reads a
 * ThresholdHeader, then a fixed number of entries, and each entry is a run of little-endian 16-bit
 * signed integers read in field order. Every read advances the shared reader, so the byte layout
 * is set entirely by the order of the reads. A block consumes the header's bytes plus entry count
 * times entry size. If the stream ends early, the reader throws rather than producing a partial
 * block.
 */
#pragma warning disable 1591
namespace Privevex.Noah.Modules
{
    using System.IO;

    /// <summary>
    /// Fourteen bytes per entry: seven Int16 values, A through G, read in declaration order.
    /// </summary>
    internal struct SevenValueEntry
    {
        public short ValueA;
        public short ValueB;
        public short ValueC;
        public short ValueD;
        public short ValueE;
        public short ValueF;
        public short ValueG;

        /// <summary>
        /// Each call moves the reader forward two bytes, so reordering these assignments would
        /// shift which stored value lands in which field.
        /// </summary>
        internal SevenValueEntry(BinaryReader reader)
        {
            ValueA = 
                reader.ReadInt16();
            ValueB = 
                reader.ReadInt16();
            ValueC = 
                reader.ReadInt16();
            ValueD = 
                reader.ReadInt16();
            ValueE = 
                reader.ReadInt16();
            ValueF = 
                reader.ReadInt16();
            ValueG = 
                reader.ReadInt16();
        }
    }
    internal struct SevenValueBlock
    {
        public ThresholdHeader Header;
        public SevenValueEntry[] Entries;

        internal SevenValueBlock(BinaryReader reader)
        {
            Header = 
                new ThresholdHeader(reader);
            // 24 entries of 14 bytes each means 336 bytes are read after the header.
            Entries = new SevenValueEntry[24];
            for (int index = 0; index < 24; index++)
            {
                Entries[index] = 
                    new SevenValueEntry(reader);
            }
        }
    }
    internal struct SixValueEntry
    {
        public short ValueA;
        public short ValueB;
        public short ValueC;
        public short ValueD;
        public short ValueH;
        public short ValueI;

        internal SixValueEntry(BinaryReader reader)
        {
            ValueA = reader.ReadInt16();
            ValueB = reader.ReadInt16();
            ValueC = 
                reader.ReadInt16();
            ValueD = 
                reader.ReadInt16();
            ValueH = 
                reader.ReadInt16();
            ValueI = 
                reader.ReadInt16();
        }
    }
    internal struct SixValueBlock
    {
        public ThresholdHeader Header;
        public SixValueEntry[] Entries;

        internal SixValueBlock(BinaryReader reader)
        {
            Header = 
                new ThresholdHeader(reader);
            // 50 entries of 12 bytes each means 600 bytes are read after the header.
            Entries = new SixValueEntry[50];
            for (int index = 0; index < 50; index++)
            {
                Entries[index] = 
                    new SixValueEntry(
                        reader);
            }
        }
    }
    /// <summary>
    /// Eight bytes per entry, read in the order B, D, J, K.
    /// </summary>
    internal struct FourValueEntry
    {
        public short ValueB;
        public short ValueD;
        public short ValueJ;
        public short ValueK;

        internal FourValueEntry(BinaryReader reader)
        {
            ValueB = reader.ReadInt16();
            ValueD = reader.ReadInt16();
            ValueJ = 
                reader.ReadInt16();
            ValueK = 
                reader.ReadInt16();
        }
    }
    internal struct FourValueBlock
    {
        public ThresholdHeader Header;
        public FourValueEntry[] Entries;

        internal FourValueBlock(BinaryReader reader)
        {
            Header = 
                new ThresholdHeader(reader);
            // 24 entries of 8 bytes each means 192 bytes are read after the header.
            Entries = new FourValueEntry[24];
            for (int index = 0; index < 24; index++)
            {
                Entries[index] = 
                    new FourValueEntry(reader);
            }
        }
    }
    /// <summary>
    /// Same byte layout as FourValueBlock; only the type differs, so one cannot stand in where the
    /// other is expected.
    /// </summary>
    internal struct SecondFourValueBlock
    {
        public ThresholdHeader Header;
        public FourValueEntry[] Entries;

        internal SecondFourValueBlock(BinaryReader reader)
        {
            Header = 
                new ThresholdHeader(reader);
            Entries = new FourValueEntry[24];
            for (int index = 0; index < 24; index++)
            {
                Entries[index] = 
                    new FourValueEntry(reader);
            }
        }
    }
    internal struct SingleFourValueBlock
    {
        public ThresholdHeader Header;
        public FourValueEntry[] Entries;

        internal SingleFourValueBlock(BinaryReader reader)
        {
            Header = 
                new ThresholdHeader(reader);
            // A single entry, so 8 bytes follow the header and the loop body runs exactly once.
            Entries = new FourValueEntry[1];
            for (int index = 0; index < 1; index++)
            {
                Entries[index] = 
                    new FourValueEntry(reader);
            }
        }
    }
}
#pragma warning restore 1591
