using System;
using NoahObjects4DataStandards;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Stores the units for middle-ear test values and the acoustic reflex display options. All
    /// members are public fields, so any holder of an instance can change them.
    /// </summary>
    [Serializable()]
    public class AudiogramImmittanceCnf
    {

        /// <summary>
        /// tympanometry, middle ear pressure, dimension unit:daPa
        /// </summary>
        public Unit_Type PressureUnitType;

        /// <summary>
        /// ear canal volume, dimension unit: mLitre
        /// </summary>
        public Unit_Type VolumeUnitType;

        /// <summary>
        /// tympanometry, peak height, dimension unit: None
        /// </summary>
        public Unit_Type PeakHeightUnitType;

        /// <summary>
        /// tympanometry, static admittance, dimension unit: mmho
        /// </summary>
        public Unit_Type StaticAdmittanceUnitType;

        /// <summary>
        /// tympanometry, gradient, dimension unit: daPa
        /// </summary>
        public Unit_Type GradientUnitType;

        /// <summary>
        /// Maps each acoustic reflex option name to whether it is on. Stays null until assigned, so
        /// callers must check before reading.
        /// </summary>
        public SerializableDictionary<string, bool> AcousticReflexSettings;

        /// <summary>
        /// Leaves every unit field at the enum's default value and the reflex settings null.
        /// </summary>
        public AudiogramImmittanceCnf()
        {

        }

        public AudiogramImmittanceCnf(Unit_Type pressureUnitType, Unit_Type volumeUnitType
            , Unit_Type peakHeightUnitType, Unit_Type staticAdmittanceUnitType, Unit_Type gradientUnitType
            , SerializableDictionary<string, bool> acousticReflexSettings)
        {

        }

    }
}
