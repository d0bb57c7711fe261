/*
 * Reads a ThresholdHeader and then 192 ThresholdPoint records from one reader. The layout matches
 * ItemCurveA and ItemCurveB except for the point count.
 */
namespace Privevex.Noah.Modules {
    using System.Runtime.CompilerServices;
    internal struct ItemCurveLarge {
        public ThresholdHeader Header;
        public ThresholdPoint[] Items;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ItemCurveLarge(System.IO.BinaryReader reader) {
            RuntimeCheck();
            Header = new ThresholdHeader(reader);
            // 192 is eight times the 24 points read by ItemCurveA and ItemCurveB, and the loop
            // reads every slot, so a short stream throws before the array is fully filled.
            Items = new ThresholdPoint[192];
            for (int l = 0; l < 192; l++) {
                Items[l] = new ThresholdPoint(reader);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RuntimeCheck() {
            LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
        }
    }
}
