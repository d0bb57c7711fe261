/*
 * Reads a ThresholdHeader and then 24 DataPointB records of 12 bytes each, 288 bytes after the
 * header, all from one reader in sequence.
 */
namespace Privevex.Noah.Modules {
    using System.Runtime.CompilerServices;
    internal struct PointCurveB {
        public ThresholdHeader Header;
        public DataPointB[] Points;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PointCurveB(System.IO.BinaryReader reader) {
            RuntimeCheck();
            Header = new ThresholdHeader(reader);
            Points = new DataPointB[24];
            for (int l = 0; l < 24; l++) {
                // Points are filled strictly in stream order, and an early end of stream throws
                // with the array only partly populated.
                Points[l] = new DataPointB(reader);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RuntimeCheck() {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }
    }
}
