/*
 * Reads a ThresholdHeader and then exactly 24 ThresholdPoint records from one reader, in that
 * order, so the stream must hold the header immediately followed by all 24 points.
 */
namespace Privevex.Noah.Modules {
    using System.Runtime.CompilerServices;
    internal struct ItemCurveA {
        public ThresholdHeader Header;
        public ThresholdPoint[] Items;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ItemCurveA(System.IO.BinaryReader reader) {
            RuntimeCheck();
            Header = new ThresholdHeader(reader);
            Items = new ThresholdPoint[24];
            // The count is fixed, and a stream that ends early throws partway through the loop.
            for (int l = 0; l < 24; l++) {
                Items[l] = new ThresholdPoint(reader);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RuntimeCheck() {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }
    }
}
