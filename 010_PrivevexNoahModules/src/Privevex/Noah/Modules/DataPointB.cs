/*
 * Decodes one 12-byte point record from a binary stream: five signed 16-bit values, then a status
 * word, read in field order after RuntimeCheck runs. PointCurveB fills its 24-entry array with
 * these records, so one record's layout sets the offset of every record after it.
 */
namespace Privevex.Noah.Modules {
    using System.Runtime.CompilerServices;
    using Privevex.Noah.NoahObjects4DataStandards;
    internal struct DataPointB {
        public short Value1;
        public short Value2;
        public short Value3;
        public short Value4;
        public short Value5;
        public TPointStatus Kind;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataPointB(System.IO.BinaryReader reader) {
            RuntimeCheck();
            Value1 = ReadInt16(reader);
            Value2 = ReadInt16(reader);
            Value3 = ReadInt16(reader);
            Value4 = ReadInt16(reader);
            Value5 = ReadInt16(reader);
            // The unsigned value is narrowed to short first, so raw 0x8000 arrives as -32768
            // before the cast to TPointStatus.
            Kind = (TPointStatus)(short)ReadUInt16(reader);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RuntimeCheck() {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static short ReadInt16(object reader) {
            return ((System.IO.BinaryReader)reader).ReadInt16();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ushort ReadUInt16(object reader) {
            return ((System.IO.BinaryReader)reader).ReadUInt16();
        }
    }
}
