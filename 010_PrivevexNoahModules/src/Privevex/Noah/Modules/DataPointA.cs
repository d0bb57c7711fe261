/*
 * Decodes one fixed-size point record from a binary stream: five signed 16-bit values and then a
 * status word, 12 bytes in all. The fields are read in declaration order through the static
 * helpers, after RuntimeCheck runs. PointCurveA reads 24 of these back to back.
 */
namespace Privevex.Noah.Modules {
    using System.Runtime.CompilerServices;
    using Privevex.Noah.NoahObjects4DataStandards;
    internal struct DataPointA {
        public short Value1;
        public short Value2;
        public short Value3;
        public short Value4;
        public short Value5;
        public TPointStatus Kind;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataPointA(System.IO.BinaryReader reader) {
            RuntimeCheck();
            Value1 = ReadInt16(reader);
            Value2 = ReadInt16(reader);
            Value3 = ReadInt16(reader);
            Value4 = ReadInt16(reader);
            Value5 = ReadInt16(reader);
            // The status is read unsigned and then reinterpreted as short before the enum
            // conversion, so a raw 0xFFFF becomes -1.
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
