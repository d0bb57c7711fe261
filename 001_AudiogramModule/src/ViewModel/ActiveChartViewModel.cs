using System;
using System.Linq;
using Privevex.Noah.AudiogramModule.Access;
using Privevex.Noah.NoahObjects4DataStandards;
using Privevex.Noah.SharedInterfaces.Objects.Account;
using Privevex.Noah.CommonControls;
using log4net;

namespace AudiogramModule.ViewModel
{
    /// <summary>
    /// Holds both channels' stimulus settings (the "1" and "2" fields) for the active chart and
    /// turns them into a TMeasCond, or reads and stores the account's default tone and speech
    /// conditions through the access layer.
    /// </summary>
    public class ActiveChartViewModel : ViewModelBase
    {
        #region private members

        private TSignalType _SignalType1;
        private TSignalType _SignalType2;
        private TAUXParm _AUXParm1;
        private TAUXParm _AUXParm2;
        private TSignalOutput _SignalOutput1;
        private TPresentType _PresentType1;
        private TPresentType _PresentType2;
        private TdBWeighting _dBWeighting1;
        private TdBWeighting _dBWeighting2;
        private THICondition _Condition1;
        private THICondition _Condition2;
        private ComplexTestType _ActiveCurve;
        private short _WarbleModFreq1;
        private short _WarbleModFreq2;
        private short _WarbleModSize1;
        private short _WarbleModSize2;
        private TSignalOutput _SignalOutput2;
        private short _PulseModFreq1;
        private short _PulseModFreq2;
        private short _PulseDutyCycle1;
        private short _PulseDutyCycle2;
        private short _AMModSize1;
        private short _AMModSize2;
        private short _FMModSize1;
        private short _FMModSize2;
        private short _OnTime1;
        private short _OnTime2;
        private short _OffTime1;
        private short _OffTime2;
        private short _SiSiParm1;
        private short _SiSiParm2;
        private TTransType _TransType1;
        private TTransType _TransType2;
        private TTransCalStand _TransCalStand1;
        private TTransCalStand _TransCalStand2;
        private TSpeechThresholdType _SpeechThresholdType;
        private ushort _LenTransDescr;
        private string _TransDescr;
        private ushort _LenHIDescr;
        private string _HIDescr;
        private string _AUXParmDescr;
        private ushort _LenAUXParmDescr;
        private string _WordListName;
        private ushort _LenWordListName;
        #endregion

        #region public properties
        public TSignalType SignalType1 { get { return _SignalType1; } set { _SignalType1 = value; } }
        public TSignalType SignalType2 { get { return _SignalType2; } set { _SignalType2 = value; } }
        public short WarbleModFreq1 { get { return _WarbleModFreq1; } set { _WarbleModFreq1 = value; } }
        public short WarbleModFreq2 { get { return _WarbleModFreq2; } set { _WarbleModFreq2 = value; } }
        public short WarbleModSize1 { get { return _WarbleModSize1; } set { _WarbleModSize1 = value; } }
        public ComplexTestType ActiveCurve { get { return _ActiveCurve; } set { _ActiveCurve = value; } }
        public short WarbleModSize2 { get { return _WarbleModSize2; } set { _WarbleModSize2 = value; } }
        public TAUXParm AUXParm1 { get { return _AUXParm1; } set { _AUXParm1 = value; } }
        public TAUXParm AUXParm2 { get { return _AUXParm2; } set { _AUXParm2 = value; } }
        public TSignalOutput SignalOutput1 { get { return _SignalOutput1; } set { _SignalOutput1 = value; } }
        public TSignalOutput SignalOutput2 { get { return _SignalOutput2; } set { _SignalOutput2 = value; } }
        public TPresentType PresentType1 { get { return _PresentType1; } set { _PresentType1 = value; } }
        public TPresentType PresentType2 { get { return _PresentType2; } set { _PresentType2 = value; } }
        public short PulseModFreq1 { get { return _PulseModFreq1; } set { _PulseModFreq1 = value; } }
        public short PulseModFreq2 { get { return _PulseModFreq2; } set { _PulseModFreq2 = value; } }
        public short PulseDutyCycle1 { get { return _PulseDutyCycle1; } set { _PulseDutyCycle1 = value; } }
        public short PulseDutyCycle2 { get { return _PulseDutyCycle2; } set { _PulseDutyCycle2 = value; } }
        public short AMModSize1 { get { return _AMModSize1; } set { _AMModSize1 = value; } }
        public short AMModSize2 { get { return _AMModSize2; } set { _AMModSize2 = value; } }
        public short FMModSize1 { get { return _FMModSize1; } set { _FMModSize1 = value; } }
        public short FMModSize2 { get { return _FMModSize2; } set { _FMModSize2 = value; } }
        public short OnTime1 { get { return _OnTime1; } set { _OnTime1 = value; } }
        public short OnTime2 { get { return _OnTime2; } set { _OnTime2 = value; } }
        public short OffTime1 { get { return _OffTime1; } set { _OffTime1 = value; } }
        public short OffTime2 { get { return _OffTime2; } set { _OffTime2 = value; } }
        public short SiSiParm1 { get { return _SiSiParm1; } set { _SiSiParm1 = value; } }
        public short SiSiParm2 { get { return _SiSiParm2; } set { _SiSiParm2 = value; } }
        public TTransType TransType1 { get { return _TransType1; } set { _TransType1 = value; } }
        public TTransType TransType2 { get { return _TransType2; } set { _TransType2 = value; } }
        public TTransCalStand TransCalStand1 { get { return _TransCalStand1; } set { _TransCalStand1 = value; } }
        public TTransCalStand TransCalStand2 { get { return _TransCalStand2; } set { _TransCalStand2 = value; } }
        public TdBWeighting dBWeighting1 { get { return _dBWeighting1; } set { _dBWeighting1 = value; } }
        public TdBWeighting dBWeighting2 { get { return _dBWeighting2; } set { _dBWeighting2 = value; } }
        public THICondition Condition1 { get { return _Condition1; } set { _Condition1 = value; } }
        public THICondition Condition2 { get { return _Condition2; } set { _Condition2 = value; } }
        public TSpeechThresholdType SpeechThresType { get { return _SpeechThresholdType; } set { _SpeechThresholdType = value; } }
        public ushort LenTransDescr { get { return _LenTransDescr; } set { _LenTransDescr = value; } }
        public string TransDescr { get { return _TransDescr; } set { _TransDescr = value; } }
        public ushort LenHIDescr { get { return _LenHIDescr; } set { _LenHIDescr = value; } }
        public string HIDescr { get { return _HIDescr; } set { _HIDescr = value; } }
        public string AUXParmDescr { get { return _AUXParmDescr; } set { _AUXParmDescr = value; } }
        public ushort LenAUXParmDescr { get { return _LenAUXParmDescr; } set { _LenAUXParmDescr = value; } }
        public string WordListName { get { return _WordListName; } set { _WordListName = value; } }
        public ushort LenWordListName { get { return _LenWordListName; } set { _LenWordListName = value; } }
        #endregion

        #region static properties

        public static TMeasCond InitialToneMeasurementConditionsAsTMeasCond()
        {
            try
            {
                // On any exception this logs and returns null, so callers must handle a null
                // result.
                return AccessControllerFactory.AccessController.Trans.GetCurTMeasCondFromDefault(ECondType.TONE);
            }
            catch (Exception exception)
            {
                MostRecentLogger.Error(exception.ToFormattedString());
            }
            return null;

        }

        /// <summary>
        /// Gets the default speech measurement conditions from the Access Layer.
        /// </summary>
        public static TMeasCond InitialSpeechMeasurementConditionsAsTMeasCond()
        {
            try
            {
                // On any exception this logs and returns null, so callers must handle a null
                // result.
                return AccessControllerFactory.AccessController.Trans.GetCurTMeasCondFromDefault(ECondType.SPEECH);
            }
            catch (Exception exception)
            {
                MostRecentLogger.Error(exception.ToFormattedString());
            }
            return null;
        }

        #endregion

        #region instance methods

        /// <summary>
        /// Setter to save the measurement conditions in use as the initial defaults.
        /// </summary>
        public void SetDefaultInitialMeasurementConditions(TMeasCond conditions)
        {
            try
            {
                // The tone and speech defaults get equal values (copies of the conditions). If the
                // tone save throws, the speech save is skipped and the error is only logged.
                AccessControllerFactory.AccessController.Trans.SetTMeasCondAsDefault(conditions, ECondType.TONE);
                AccessControllerFactory.AccessController.Trans.SetTMeasCondAsDefault(conditions, ECondType.SPEECH);
            }
            catch (Exception exception)
            {
                MostRecentLogger.Error(exception.ToFormattedString());
            }
        }

        /// <summary>
        /// Gets the Delault Initial Measurment Conditions form the Access Layer.
        /// </summary>
        /// <returns></returns>
        public TMeasCond GetDefaultInitialMeasurementConditionsAsTMeasCond()
        {
            // Unlike the two static readers, this method has no try/catch, so access-layer
            // exceptions reach the caller instead of turning into null.
            return AccessControllerFactory.AccessController.Trans.GetCurTMeasCondFromDefault(GetMeasurementCondType());
        }

        /// <summary>
        /// Getter for .NET object controlling active audiogram test.
        /// </summary>
        /// <remarks>
        /// It returns members that are shared through both ears and not test specific
        /// such as noise and sound localization.
        /// </remarks>
        public TMeasCond GetCurrentMeasurementConditionsAsTMeasCond()
        {
            // Every call creates a new object, so changes a caller makes to it never flow back
            // into this view model.
            TMeasCond conditions = new TMeasCond();

            // these are items that are account globals -  not measurement condition specific
            conditions.StimulusWarbleModulation = Convert.ToInt16(_WarbleModFreq1);
            // Only the "1" fields are copied; the "2" counterparts are not read by this method.
            conditions.StimulusWarbleModulationSize = Convert.ToInt16(_WarbleModSize1);
            conditions.StimulusPulseModulation = Convert.ToInt16(_PulseModFreq1);
            conditions.StimulusPulseCycle = Convert.ToInt16(_PulseDutyCycle1);
            conditions.StimulusAmplitudeModulation = Convert.ToInt16(_AMModSize1);
            conditions.StimulusFrequencyModulation = Convert.ToInt16(_FMModSize1);
            conditions.StimulusOnTime = Convert.ToInt16(_OnTime1);
            conditions.StimulusOffTime = Convert.ToInt16(_OffTime1);
            // Only a value of exactly 1 turns SR on; 0, 2 or a negative value all give 0.
            conditions.StimulusSiSiParameter = Convert.ToInt16(SiSiParm1 == 1);
            // The description string is passed as it is; LenHIDescr is not read or checked against
            // it.
            conditions.HearingInstrumentDescription = HIDescr;

            // TransType and TransCalStand -are set in TSwitchEarTestsCommand.Perform
            // these are settings for test kind, not measurement conditions
            conditions.WordListName = WordListName;
            // The description comes from AUXParmDescr, while the parameter comes from AUXParm1, so both
            // must be set for a consistent AUX parameter.
            conditions.AuxiliaryParameterDescription = AUXParmDescr;
            conditions.StimulusAuxiliary = AUXParm1;
            return conditions;
        }

        /// <summary>
        /// Fetches the TMeasCond associated with the specified test type.
        /// </summary>
        /// <remarks>
        /// NOAH4 features complex test types that consist of a test type (e.g. Speech) and a PIDD Program.
        /// While speech test programs can have different configurations, these settings are constrained
        /// to a fixed set for purely tonal test. This Method effectively relates test types to a set of
        /// possible measurement conditions.
        /// </remarks>
        /// <param name="complexTestType">Test type, typically associated with a set of PIDD settings and other measurement conditions</param>
        /// <returns>the corresponding measurement conditions for the specified test type</returns>
        public static TMeasCond GetMeasurementConditionFromTestType(ComplexTestType complexTestType)
        {
            // The account is read once per call and used by every branch that returns stored
            // conditions.
            TAccount account = AccessControllerFactory.AccessController.ActualAccountData;

            // this could be a cause for performance issues.
            // We can return the measurement Conditions defined account, session PIDD or patient

            // since we display masked tone - we return conditions defined for ECondType.TONE which 
            // are identical with the test parameters
            if (complexTestType.ToEnum() == EComplexTestType.TONE)            
                return account.Trans.CondDefs.GetCond(ECondType.TONE);
            

            // the tone test is a special case
            // we cannot return conditions - we display tone test screen with masking 
            // where both ears are tested in an alternating fashion (every step one ear)
            if (complexTestType.GetDisplayTranslation() == "Tone Test")
            {
                // A fresh object is returned here instead of stored account conditions, so only
                // the transducer type is set beyond the constructor's values.
                TMeasCond cond = new TMeasCond();
                cond.StimulusTransducerType = TTransType.TTRight;
                return cond;
            }

            // since we display speech we return our speech measurement conditions or speech PIDD
            if (complexTestType.GetDisplayTranslation() == "Speech Test")
                return account.Trans.CondDefs.GetCond(ECondType.SPEECH);

            // Any test type not matched above falls back to the account's speech conditions, so
            // this method never returns tone conditions except for the TONE enum case.
            return account.Trans.CondDefs.GetCond(ECondType.SPEECH);
        }

        /// <summary>
        /// The kind of default conditions the active curve uses: speech for a speech test, else tone.
        /// </summary>
        private ECondType GetMeasurementCondType()
        {
            return ActiveCurve.ToEnum() == EComplexTestType.SPEECH ? ECondType.SPEECH : ECondType.TONE;
        }

        #endregion
    }
}
