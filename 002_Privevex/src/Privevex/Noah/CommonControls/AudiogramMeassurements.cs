using System.Collections.Generic;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Helper class that hold meassurements for one of the markers in the audiogram
    /// sorted by frequency asc
    /// </summary>
    class AudiogramMeassurements
    {
        /// <summary>
        /// Ear that these measurements belong to.
        /// </summary>
        internal Ear ear;
        /// <summary>
        /// Keyed by frequency in ascending order. One entry per frequency, so adding a second entry
        /// at the same frequency throws.
        /// </summary>
        internal SortedDictionary<int, KeyValuePair<int, ComplexTestType>> Meassurements = new SortedDictionary<int, KeyValuePair<int, ComplexTestType>>();
        /// <summary>
        /// Default marker until a caller sets one.
        /// </summary>
        internal CurveMarkers MarkerType = CurveMarkers.AC_Right_Unmasked_200;

        public AudiogramMeassurements()
        {

        }
    }
}
