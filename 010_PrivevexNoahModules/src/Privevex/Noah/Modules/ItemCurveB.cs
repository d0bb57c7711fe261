/*
 * Builds a curve from a ThresholdHeader followed by 24 ThresholdPoint records, all pulled one
 * after another from the same reader, so the header bytes must come first.
 */
namespace Privevex.Noah.Modules {
    using System.Runtime.CompilerServices;
    internal struct ItemCurveB {
        public ThresholdHeader Header;
        public ThresholdPoint[] Items;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ItemCurveB(System.IO.BinaryReader reader) {
            RuntimeCheck();
            Header = new ThresholdHeader(reader);
            Items = new ThresholdPoint[24];
            // Each iteration advances the reader, so index l matches the record's position in the
            // stream.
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
