/*
 * Defines fixed-shape value records that are filled field by field from one shared BinaryReader.
 * ModuleDataBlock is the top-level record: its constructor reads thirteen fixed-length arrays in a
 * set sequence, ending with twelve EntryBlock records. Each EntryBlock reads one ThresholdHeader
 * followed by a single FourValueEntry. Because every nested constructor reads from the same
 * reader, the order of these loops defines the byte layout the input must follow. Each constructor
 * first calls its type's RunStartupCheck.
 */
using System.IO;

namespace Privevex.Noah.Modules
{
    internal struct EntryBlock
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal EntryBlock(System.IO.BinaryReader reader)
        {
            RunStartupCheck();
            Header = new ThresholdHeader(reader);
            // The array length and the loop bound are both 1, so exactly one FourValueEntry
            // follows each header; changing one without the other would leave a default slot or
            // overrun the array.
            Items = new FourValueEntry[1];
            for (int index = 0; index < 1; index++)
            {
                Items[index] = new FourValueEntry(reader);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunStartupCheck()
        {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }

        public ThresholdHeader Header;
        public FourValueEntry[] Items;
    }


    internal struct ModuleDataBlock
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ModuleDataBlock(System.IO.BinaryReader reader)
        {
            // Runs before the first read, as in EntryBlock.
            RunStartupCheck();

            // Six ThresholdRecord values come first; blocks 1 to 3 each hold six elements.
            Block1 = new ThresholdRecord[6];
            for (int index = 0; index < 6; index++)
                Block1[index] = new ThresholdRecord(reader);

            Block2 = new ItemCurveA[6];
            for (int index = 0; index < 6; index++)
                Block2[index] = new ItemCurveA(reader);

            Block3 = new ItemCurveB[6];
            for (int index = 0; index < 6; index++)
                Block3[index] = new ItemCurveB(reader);

            // Blocks 4 and 5 hold one element each, so they are filled without a loop.
            Block4 = new ItemCurveLarge[1];
            Block4[0] = new ItemCurveLarge(reader);

            Block5 = new ThresholdRecordVariant[1];
            Block5[0] = new ThresholdRecordVariant(reader);

            Block6 = new PointCurveA[2];
            for (int index = 0; index < 2; index++)
                Block6[index] = new PointCurveA(reader);

            Block7 = new PointCurveB[2];
            for (int index = 0; index < 2; index++)
                Block7[index] = new PointCurveB(reader);

            Block8 = new SevenValueBlock[2];
            for (int index = 0; index < 2; index++)
                Block8[index] = new SevenValueBlock(reader);

            Block9 = new SixValueBlock[2];
            for (int index = 0; index < 2; index++)
                Block9[index] = new SixValueBlock(reader);

            // Blocks 10 to 12 and Entries each hold twelve elements; across all blocks the record
            // reads 76 elements in total.
            Block10 = new FourValueBlock[12];
            for (int index = 0; index < 12; index++)
                Block10[index] = new FourValueBlock(reader);

            Block11 = new SecondFourValueBlock[12];
            for (int index = 0; index < 12; index++)
                Block11[index] = new SecondFourValueBlock(reader);

            Block12 = new SingleFourValueBlock[12];
            for (int index = 0; index < 12; index++)
                Block12[index] = new SingleFourValueBlock(reader);

            Entries = new EntryBlock[12];
            for (int index = 0; index < 12; index++)
                Entries[index] = new EntryBlock(reader);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RunStartupCheck()
        {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }

        public ThresholdRecord[] Block1;
        public ItemCurveA[] Block2;
        public ItemCurveB[] Block3;
        public ItemCurveLarge[] Block4;
        public ThresholdRecordVariant[] Block5;
        public PointCurveA[] Block6;
        public PointCurveB[] Block7;
        public SevenValueBlock[] Block8;
        public SixValueBlock[] Block9;
        public FourValueBlock[] Block10;
        public SecondFourValueBlock[] Block11;
        public SingleFourValueBlock[] Block12;
        public EntryBlock[] Entries;
    }
}
