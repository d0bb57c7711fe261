namespace Privevex.Noah.CommonControls
{
    using Privevex.Noah.NoahObjects4DataStandards;

    /// <summary>
    /// Class to Store the audiometric test conditions.
    /// This class has Public Fields for easier access.
    /// </summary>
    public class AudTests
    {
        public TMaskingFunc maskingtest;
        public int[] tpointstatus;
        public int[] tStimulusSignalType;
        public int[] tStimulusSignalOutput;
        public int[] tpresenttype;
        public int[] tauxparam1;
        public int[] tspeechthresholdtype;
        public int[] tMaskingSignalType;
        public int[] thiconditions1;
        public Ear ear;
        public ComplexTestType tt;

        /// <summary>
        /// Validates the for the Audiometric values from the calibration.
        /// </summary>
        /// <param name="tps">The TPoinStatus.</param>
        /// <param name="tst1">The TSignalType 1.</param>
        /// <param name="tso1">The TSignalOutput 1.</param>
        /// <param name="tpt1">The TPresentType 1.</param>
        /// <param name="tst2">The TSignalType 2 Masking.</param>
        /// <param name="MaskFreq">The Mask Freq.</param>
        /// <param name="MaskLevel">The Mask Level.</param>
        /// <returns>True if successful; otherwise False</returns>
        public bool Validate(
            TPointStatus tps,
            TSignalType tst1,
            TSignalOutput tso1,
            TPresentType tpt1,
            TSignalType tst2,
            int MaskFreq,
            int MaskLevel 
            )
        {
            // Each condition list is checked before masking; the first mismatch returns false
            // without looking at masking.
            if (!IsValid((int)tps, this.tpointstatus)) { return false; }
            if (!IsValid((int)tst1, this.tStimulusSignalType)) { return false; }
            if (!IsValid((int)tso1, this.tStimulusSignalOutput)) { return false; }
            if (!IsValid((int)tpt1, this.tpresenttype)) { return false; }
            // An unrecognised masking rule accepts the point once the condition lists have passed.
            switch (this.maskingtest)
            {
                case TMaskingFunc.HasMaskingValues:
                    return HasMaskingValues(MaskFreq, MaskLevel, (int)tst2, this.tMaskingSignalType);
                case TMaskingFunc.HasNoMaskingValues:
                    return HasNoMaskingValues(MaskFreq, MaskLevel, (int)tst2, this.tMaskingSignalType);
                case TMaskingFunc.HasNoSpeechMaskingValues:
                    return HasNoSpeechMaskingValues(MaskFreq, MaskLevel, (int)tst2, this.tMaskingSignalType);
                case TMaskingFunc.HasSpeechMaskingValues:
                    return HasSpeechMaskingValues(MaskFreq, MaskLevel, (int)tst2, this.tMaskingSignalType);
                default:
                    return true;
            }
        }
        /// <summary>
        /// Validates the for the Speech Tests
        /// </summary>
        /// <param name="ScorePct">The Score PCT.</param>
        /// <param name="tst1">The TSignalType 1.</param>
        /// <param name="tso1">The TSignalOutput 1.</param>
        /// <param name="tap1">The TAUXParm 1.</param>
        /// <param name="tst2">The TSignalType 2</param>
        /// <param name="hic">The HIC</param>
        /// <param name="Intensity1">The Intensity 1.</param>
        /// <param name="Intencity2">The Intensity 2.</param>
        /// <returns>True if successful; otherwise False</returns>
        public bool Validate(
            int ScorePct,
            TSignalType tst1,
            TSignalOutput tso1,
            TAUXParm tap1,
            TSignalType tst2,
            THICondition hic,
            int Intensity1,
            int Intencity2
            )
        {
            // Speech points are not checked against tpointstatus; ScorePct, tap1 and tpresenttype
            // do not affect the result.
            if (!IsValid((int)tst1, this.tStimulusSignalType)) { return false; }
            if (!IsValid((int)tso1, this.tStimulusSignalOutput)) { return false; }
            if (!IsValid((int)hic, this.thiconditions1)) { return false; }
            switch (this.maskingtest)
            {
                case TMaskingFunc.HasMaskingValues:
                    // Intensity2 stands in for the masking level and Intensity1 for the masking
                    // frequency.
                    return HasMaskingValues(Intensity1, Intencity2, (int)tst2, this.tMaskingSignalType);
                case TMaskingFunc.HasNoMaskingValues:
                    return HasNoMaskingValues(Intensity1, Intencity2, (int)tst2, this.tMaskingSignalType);
                case TMaskingFunc.HasNoSpeechMaskingValues:
                    return HasNoSpeechMaskingValues(Intensity1, Intencity2, (int)tst2, this.tMaskingSignalType);
                case TMaskingFunc.HasSpeechMaskingValues:
                    return HasSpeechMaskingValues(Intensity1, Intencity2, (int)tst2, this.tMaskingSignalType);
                default:
                    return true;
            }
        }

        private static bool IsValid(int e, int[] vals)
        {
            // A null list places no restriction, so that condition accepts any value.
            if (vals == null) { return true; }
            foreach (int item in vals)
            {
                if (e == item) { return true; }
            }
            return false;
        }

        internal static bool HasMaskingValues(int MaskFreq, int MaskLevel, int tst2, int[] MaskingSignalType)
        {
            // Test for "No Masking Freq)
            if (MaskFreq == audconstants.UndefInt || MaskLevel == audconstants.UndefInt) { return false; }

            // Test for Stimulus SignalType
            if (!IsValid(tst2, MaskingSignalType)) { return false; }

            // Test for Tone Level
            if (MaskFreq == 0 && MaskLevel >= 0) { return true; }

            // Test To Has Masking
            if (MaskFreq > 0 || MaskFreq == audconstants.UndefInt)
            {
                // For a positive frequency the level must be strictly above 0; a negative
                // frequency other than -32767 never passes.
                if (MaskLevel > 0) { return true; }
            }
            return false;
        }

        internal static bool HasNoMaskingValues(int MaskFreq, int MaskLevel, int tst2, int[] MaskingSignalType)
        {
            // Test to disable
            if (MaskFreq == 0 && MaskLevel >= 0) { return false; }

            // Test for "No Masking Values"
            if (MaskFreq == audconstants.UndefInt || MaskLevel == audconstants.UndefInt) { return true; }

            // Test for Stimulus SignalType
            if (IsValid(tst2, MaskingSignalType)) { return true; }

            // Default : FALSE
            return false;
        }

        /// <summary>
        /// Only Intensity2 decides the result; Intensity1, tst2 and the signal type list are
        /// ignored. For example, Intensity2 of 0 returns true, and -5 returns false.
        /// </summary>
        internal static bool HasSpeechMaskingValues(int Intensity1, int Intensity2, int tst2, int[] MaskingSignalType)
        {
            // Has MAsking "No Masking"
            if (Intensity2 == audconstants.UndefInt) { return false; }

            // Has Masking
            if (Intensity2 >= 0) { return true; }

            // Negative values other than -32767 count as no masking.
            return false;
        }

        /// <summary>
        /// Always the inverse of HasSpeechMaskingValues for the same Intensity2: -32767 and other
        /// negatives return true, 0 and above return false.
        /// </summary>
        internal static bool HasNoSpeechMaskingValues(int Intensity1, int Intensity2, int tst2, int[] MaskingSignalType)
        {
            // Has No Masking : No Masking
            if (Intensity2 == audconstants.UndefInt) { return true; }

            // Has Masking : False
            if (Intensity2 >= 0) { return false; }
            return true;
        }

    }
}
