/*
 * Reads a ThresholdHeader followed by 24 DataPointA records, each 12 bytes, so 288 bytes are
 * consumed after the header.
 */
namespace Privevex.Noah.Modules {
    using System.Runtime.CompilerServices;
    internal struct PointCurveA {
        public ThresholdHeader Header;
        public DataPointA[] Points;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PointCurveA(System.IO.BinaryReader reader) {
            RuntimeCheck();
            Header = new ThresholdHeader(reader);
            Points = new DataPointA[24];
            for (int l = 0; l < 24; l++) {
                // Each DataPointA constructor advances the shared reader, so the array index
                // matches stream order.
                Points[l] = new DataPointA(reader);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RuntimeCheck() {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }
    }
}
