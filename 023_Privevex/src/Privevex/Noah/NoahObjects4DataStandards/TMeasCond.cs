/*
 * Stores paired stimulus and masking settings of a measurement, together with two hearing
 * instrument conditions, a speech threshold type and four text fields, and moves them between
 * memory, two binary layouts and an XML element. Each property setter hands its field to the base
 * class Set along with the property name. Assign copies a whole object and raises one change event
 * for it. Every field starts at a "none" enum member, Constants.UndefInt or an empty string, and
 * HasDefaultValuesOnly tests for that state so the XML writer can skip an unset object. The binary
 * readers and writers depend on a fixed field order, while the XML reader looks up each element by
 * name.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    /// <summary>
    /// Overrides the base class's binary and XML encode and decode members. The class adds no state
    /// beyond the private fields below, so copying, default checking and serializing all have to
    /// list the same fields.
    /// </summary>
    public class TMeasCond : NoahObjectsCommon
    {
        /// <summary>
        /// The base constructor receives the change handler first, and SetDefaultValues then fills
        /// every field. Because SetDefaultValues assigns fields directly and does not go through
        /// the property setters, building an object does not route any values through Set.
        /// </summary>
        internal TMeasCond(PropertyChangedEventHandler _propertyChanged) : base(_propertyChanged) { SetDefaultValues(); }
        /// <summary>
        /// Same as the internal constructor, but the base receives a null handler, so a caller
        /// outside the assembly cannot supply one here.
        /// </summary>
        public TMeasCond() : base(null) { SetDefaultValues(); }

        /// <summary>
        /// The declaration order from here to the end of the field list matches the order of the
        /// binary layout in Decode and Encode: numeric and enum pairs first, then the two hearing
        /// instrument conditions and the speech threshold type, then the four strings. Keeping that
        /// order makes a new field easier to place in all the parallel lists.
        /// </summary>
        private TSignalType _StimulusSignalType;
        private TSignalType _MaskingSignalType;
        /// <summary>
        /// The Int16 fields hold scaled integers. The XML writer divides most of them by 10, 100 or
        /// 1000 before writing. Constants.UndefInt marks a value as unset and is the default, and
        /// the XML writer leaves out any element whose field still holds it.
        /// </summary>
        private short _StimulusWarbleModulation;
        private short _MaskingWarbleModulation;
        private short _StimulusWarbleModulationSize;
        private short _MaskingWarbleModulationSize;
        private TAUXParm _StimulusAuxiliary;
        private TAUXParm _MaskingAuxiliary;
        private TSignalOutput _StimulusSignalOutput;
        private TSignalOutput _MaskingSignalOutput;
        private TPresentType _StimulusPresentationType;
        private TPresentType _MaskingPresentationType;

        /// <summary>
        /// The XML writer scales these as follows: pulse modulation and amplitude modulation in
        /// tenths, pulse cycle and frequency modulation in hundredths, on and off times in
        /// thousandths, and the SiSi parameters in tenths. For example, a stored 1500 in an on time
        /// becomes 1.5 in XML.
        /// </summary>
        private short _StimulusPulseModulation;
        private short _MaskingPulseModulation;
        private short _StimulusPulseCycle;
        private short _MaskingPulseCycle;
        private short _StimulusAmplitudeModulation;
        private short _MaskingAmplitudeModulation;
        private short _StimulusFrequencyModulation;
        private short _MaskingFrequencyModulation;
        private short _StimulusOnTime;
        private short _MaskingOnTime;
        private short _StimulusOffTime;
        private short _MaskingOffTime;
        private short _StimulusSiSiParameter;
        private short _MaskingSiSiParameter;
        private TTransType _StimulusTransducerType;
        private TTransType _MaskingTransducerType;
        private TTransCalStand _StimulusTransducerCalibrationStandard;
        private TTransCalStand _MaskingTransducerCalibrationStandard;
        private TdBWeighting _StimulusdBWeighting;
        private TdBWeighting _MaskingdBWeighting;

        /// <summary>
        /// These three follow the 34 stimulus and masking values in the full binary layout. The
        /// speech threshold type is the one field of the three that the shorter Decode100/Encode100
        /// layout leaves out.
        /// </summary>
        private THICondition _HearingInstrument_1_Condition;
        private THICondition _HearingInstrument_2_Condition;
        private TSpeechThresholdType _SpeechThresholdType;

        /// <summary>
        /// Each string is read and written in binary with a length argument of 16. The XML writer
        /// always emits them, even when empty. HasDefaultValuesOnly treats null, empty and
        /// whitespace-only strings the same.
        /// </summary>
        private string _TransducerDescription;
        private string _HearingInstrumentDescription;
        private string _AuxiliaryParameterDescription;
        private string _WordListName;

        /// <summary>
        /// Every property follows this pattern: the getter returns the backing field, and the
        /// setter passes the property's own name as a string literal to the base class Set together
        /// with a reference to the field. If a property is renamed, that literal has to be renamed
        /// too, because nothing ties the two together.
        /// </summary>
        public TSignalType StimulusSignalType
        {
            get
            {
                return _StimulusSignalType;
            }
            set
            {
                Set("StimulusSignalType", ref _StimulusSignalType, value);
            }
        }
        public TSignalType MaskingSignalType
        {
            get
            {
                return _MaskingSignalType;
            }
            set
            {
                Set("MaskingSignalType", ref _MaskingSignalType, value);
            }
        }
        /// <summary>
        /// The Int16 properties expose the raw scaled values, not the decimal figures written to
        /// XML. A caller who sets 1500 on StimulusOnTime therefore gets 1.5 in XML output. Setting
        /// Constants.UndefInt puts the field back into the unset state.
        /// </summary>
        public Int16 StimulusWarbleModulation
        {
            get
            {
                return _StimulusWarbleModulation;
            }
            set
            {
                Set("StimulusWarbleModulation", ref _StimulusWarbleModulation, value);
            }
        }
        public Int16 MaskingWarbleModulation
        {
            get
            {
                return _MaskingWarbleModulation;
            }
            set
            {
                Set("MaskingWarbleModulation", ref _MaskingWarbleModulation, value);
            }
        }
        public Int16 StimulusWarbleModulationSize
        {
            get
            {
                return _StimulusWarbleModulationSize;
            }
            set
            {
                Set("StimulusWarbleModulationSize", ref _StimulusWarbleModulationSize, value);
            }
        }
        public Int16 MaskingWarbleModulationSize
        {
            get
            {
                return _MaskingWarbleModulationSize;
            }
            set
            {
                Set("MaskingWarbleModulationSize", ref _MaskingWarbleModulationSize, value);
            }
        }
        public TAUXParm StimulusAuxiliary
        {
            get
            {
                return _StimulusAuxiliary;
            }
            set
            {
                Set("StimulusAuxiliary", ref _StimulusAuxiliary, value);
            }
        }
        public TAUXParm MaskingAuxiliary
        {
            get
            {
                return _MaskingAuxiliary;
            }
            set
            {
                Set("MaskingAuxiliary", ref _MaskingAuxiliary, value);
            }
        }
        public TSignalOutput StimulusSignalOutput
        {
            get
            {
                return _StimulusSignalOutput;
            }
            set
            {
                Set("StimulusSignalOutput", ref _StimulusSignalOutput, value);
            }
        }
        public TSignalOutput MaskingSignalOutput
        {
            get
            {
                return _MaskingSignalOutput;
            }
            set
            {
                Set("MaskingSignalOutput", ref _MaskingSignalOutput, value);
            }
        }
        /// <summary>
        /// Presentation type is written to XML only when Utils.IsEmptyValue reports it as not
        /// empty, whereas signal type and signal output are always written.
        /// </summary>
        public TPresentType StimulusPresentationType
        {
            get
            {
                return _StimulusPresentationType;
            }
            set
            {
                Set("StimulusPresentationType", ref _StimulusPresentationType, value);
            }
        }
        public TPresentType MaskingPresentationType
        {
            get
            {
                return _MaskingPresentationType;
            }
            set
            {
                Set("MaskingPresentationType", ref _MaskingPresentationType, value);
            }
        }
        public Int16 StimulusPulseModulation
        {
            get
            {
                return _StimulusPulseModulation;
            }
            set
            {
                Set("StimulusPulseModulation", ref _StimulusPulseModulation, value);
            }
        }
        public Int16 MaskingPulseModulation
        {
            get
            {
                return _MaskingPulseModulation;
            }
            set
            {
                Set("MaskingPulseModulation", ref _MaskingPulseModulation, value);
            }
        }
        public Int16 StimulusPulseCycle
        {
            get
            {
                return _StimulusPulseCycle;
            }
            set
            {
                Set("StimulusPulseCycle", ref _StimulusPulseCycle, value);
            }
        }
        public Int16 MaskingPulseCycle
        {
            get
            {
                return _MaskingPulseCycle;
            }
            set
            {
                Set("MaskingPulseCycle", ref _MaskingPulseCycle, value);
            }
        }
        public Int16 StimulusAmplitudeModulation
        {
            get
            {
                return _StimulusAmplitudeModulation;
            }
            set
            {
                Set("StimulusAmplitudeModulation", ref _StimulusAmplitudeModulation, value);
            }
        }
        public Int16 MaskingAmplitudeModulation
        {
            get
            {
                return _MaskingAmplitudeModulation;
            }
            set
            {
                Set("MaskingAmplitudeModulation", ref _MaskingAmplitudeModulation, value);
            }
        }
        public Int16 StimulusFrequencyModulation
        {
            get
            {
                return _StimulusFrequencyModulation;
            }
            set
            {
                Set("StimulusFrequencyModulation", ref _StimulusFrequencyModulation, value);
            }
        }
        public Int16 MaskingFrequencyModulation
        {
            get
            {
                return _MaskingFrequencyModulation;
            }
            set
            {
                Set("MaskingFrequencyModulation", ref _MaskingFrequencyModulation, value);
            }
        }
        /// <summary>
        /// On and off times are kept as integer thousandths. Encode divides by 1000.0 with a
        /// trailing argument of 3, and the XML Decode passes 1000 to getShortElement, so 250 in
        /// memory appears as 0.25 in XML.
        /// </summary>
        public Int16 StimulusOnTime
        {
            get
            {
                return _StimulusOnTime;
            }
            set
            {
                Set("StimulusOnTime", ref _StimulusOnTime, value);
            }
        }
        public Int16 MaskingOnTime
        {
            get
            {
                return _MaskingOnTime;
            }
            set
            {
                Set("MaskingOnTime", ref _MaskingOnTime, value);
            }
        }
        public Int16 StimulusOffTime
        {
            get
            {
                return _StimulusOffTime;
            }
            set
            {
                Set("StimulusOffTime", ref _StimulusOffTime, value);
            }
        }
        public Int16 MaskingOffTime
        {
            get
            {
                return _MaskingOffTime;
            }
            set
            {
                Set("MaskingOffTime", ref _MaskingOffTime, value);
            }
        }
        /// <summary>
        /// The SiSi values are kept as tenths. Encode writes 25 as 2.5 with a trailing argument of
        /// 1, and the XML Decode passes a factor of 10 for these elements.
        /// </summary>
        public Int16 StimulusSiSiParameter
        {
            get
            {
                return _StimulusSiSiParameter;
            }
            set
            {
                Set("StimulusSiSiParameter", ref _StimulusSiSiParameter, value);
            }
        }
        public Int16 MaskingSiSiParameter
        {
            get
            {
                return _MaskingSiSiParameter;
            }
            set
            {
                Set("MaskingSiSiParameter", ref _MaskingSiSiParameter, value);
            }
        }
        public TTransType StimulusTransducerType
        {
            get
            {
                return _StimulusTransducerType;
            }
            set
            {
                Set("StimulusTransducerType", ref _StimulusTransducerType, value);
            }
        }
        public TTransType MaskingTransducerType
        {
            get
            {
                return _MaskingTransducerType;
            }
            set
            {
                Set("MaskingTransducerType", ref _MaskingTransducerType, value);
            }
        }
        /// <summary>
        /// This setter supplies the generic type argument explicitly, while the others let the
        /// compiler infer it from the field. Both forms call the same Set.
        /// </summary>
        public TTransCalStand StimulusTransducerCalibrationStandard
        {
            get
            {
                return _StimulusTransducerCalibrationStandard;
            }
            set
            {
                Set<TTransCalStand>("StimulusTransducerCalibrationStandard", ref _StimulusTransducerCalibrationStandard, value);
            }
        }
        public TTransCalStand MaskingTransducerCalibrationStandard
        {
            get
            {
                return _MaskingTransducerCalibrationStandard;
            }
            set
            {
                Set("MaskingTransducerCalibrationStandard", ref _MaskingTransducerCalibrationStandard, value);
            }
        }
        public TdBWeighting StimulusdBWeighting
        {
            get
            {
                return _StimulusdBWeighting;
            }
            set
            {
                Set("StimulusdBWeighting", ref _StimulusdBWeighting, value);
            }
        }
        public TdBWeighting MaskingdBWeighting
        {
            get
            {
                return _MaskingdBWeighting;
            }
            set
            {
                Set("MaskingdBWeighting", ref _MaskingdBWeighting, value);
            }
        }
        /// <summary>
        /// The two hearing instrument conditions are stored and serialized independently of each
        /// other. Each uses THICondition.NoCondition as its unset value in SetDefaultValues and in
        /// HasDefaultValuesOnly.
        /// </summary>
        public THICondition HearingInstrument_1_Condition
        {
            get
            {
                return _HearingInstrument_1_Condition;
            }
            set
            {
                Set("HearingInstrument_1_Condition", ref _HearingInstrument_1_Condition, value);
            }
        }
        public THICondition HearingInstrument_2_Condition
        {
            get
            {
                return _HearingInstrument_2_Condition;
            }
            set
            {
                Set("HearingInstrument_2_Condition", ref _HearingInstrument_2_Condition, value);
            }
        }
        /// <summary>
        /// Defaults to TSpeechThresholdType.Unknown. It is read and written only by the full binary
        /// layout and by XML, so an object filled by Decode100 keeps whatever value this held
        /// before that call.
        /// </summary>
        public TSpeechThresholdType SpeechThresholdType
        {
            get
            {
                return _SpeechThresholdType;
            }
            set
            {
                Set("SpeechThresholdType", ref _SpeechThresholdType, value);
            }
        }
        /// <summary>
        /// The string properties store what they are given, including null. The binary and XML
        /// writers then receive that value unchanged.
        /// </summary>
        public string TransducerDescription
        {
            get
            {
                return _TransducerDescription;
            }
            set
            {
                Set("TransducerDescription", ref _TransducerDescription, value);
            }
        }
        public string HearingInstrumentDescription
        {
            get
            {
                return _HearingInstrumentDescription;
            }
            set
            {
                Set("HearingInstrumentDescription", ref _HearingInstrumentDescription, value);
            }
        }
        public string AuxiliaryParameterDescription
        {
            get
            {
                return _AuxiliaryParameterDescription;
            }
            set
            {
                Set("AuxiliaryParameterDescription", ref _AuxiliaryParameterDescription, value);
            }
        }
        public string WordListName
        {
            get
            {
                return _WordListName;
            }
            set
            {
                Set("WordListName", ref _WordListName, value);
            }
        }

        /// <summary>
        /// The new modifier hides a base class member of the same name instead of overriding it. A
        /// call made through a NoahObjectsCommon reference therefore runs the base version, not
        /// this one. Fields are assigned directly, so no change event is raised here.
        /// </summary>
        new public void SetDefaultValues()
        {
            // Enum fields reset to their "none" members. These are the same members
            // HasDefaultValuesOnly compares against, so the two lists must change together.
            _StimulusSignalType = TSignalType.NoSignalApplied;
            _MaskingSignalType = TSignalType.NoSignalApplied;
            // Short fields reset to Constants.UndefInt. That value is also the fallback passed to
            // getShortElement and the marker the XML writer checks before emitting an element.
            _StimulusWarbleModulation = Constants.UndefInt;
            _MaskingWarbleModulation = Constants.UndefInt;
            _StimulusWarbleModulationSize = Constants.UndefInt;
            _MaskingWarbleModulationSize = Constants.UndefInt;
            _StimulusAuxiliary = TAUXParm.NoAuxiliaryParameter;
            _MaskingAuxiliary = TAUXParm.NoAuxiliaryParameter;
            _StimulusSignalOutput = TSignalOutput.NoSignalOutput;
            _MaskingSignalOutput = TSignalOutput.NoSignalOutput;
            _StimulusPresentationType = TPresentType.NoPresentationType;
            _MaskingPresentationType = TPresentType.NoPresentationType;
            _StimulusPulseModulation = Constants.UndefInt;
            _MaskingPulseModulation = Constants.UndefInt;
            _StimulusPulseCycle = Constants.UndefInt;
            _MaskingPulseCycle = Constants.UndefInt;
            _StimulusAmplitudeModulation = Constants.UndefInt;
            _MaskingAmplitudeModulation = Constants.UndefInt;
            _StimulusFrequencyModulation = Constants.UndefInt;
            _MaskingFrequencyModulation = Constants.UndefInt;
            _StimulusOnTime = Constants.UndefInt;
            _MaskingOnTime = Constants.UndefInt;
            _StimulusOffTime = Constants.UndefInt;
            _MaskingOffTime = Constants.UndefInt;
            _StimulusSiSiParameter = Constants.UndefInt;
            _MaskingSiSiParameter = Constants.UndefInt;
            _StimulusTransducerType = TTransType.NoTransducerType;
            _MaskingTransducerType = TTransType.NoTransducerType;
            _StimulusTransducerCalibrationStandard = TTransCalStand.NoTransducerCalibrationStandard;
            _MaskingTransducerCalibrationStandard = TTransCalStand.NoTransducerCalibrationStandard;
            _StimulusdBWeighting = TdBWeighting.NodBWeighting;
            _MaskingdBWeighting = TdBWeighting.NodBWeighting;
            _HearingInstrument_1_Condition = THICondition.NoCondition;
            _HearingInstrument_2_Condition = THICondition.NoCondition;
            _SpeechThresholdType = TSpeechThresholdType.Unknown;

            // Strings reset to empty rather than null, so writers that receive them after a reset
            // get "" and not null.
            _TransducerDescription = "";
            _HearingInstrumentDescription = "";
            _AuxiliaryParameterDescription = "";
            _WordListName = "";
        }
        /// <summary>
        /// InternalAssign copies the fields without going through the property setters. A single
        /// change event named "MeasCond" then tells listeners that the whole object changed,
        /// instead of one event per property.
        /// </summary>
        public void Assign(TMeasCond src)
        {
            InternalAssign(src);
            OnPropertyChanged(this, new PropertyChangedEventArgs("MeasCond"));
        }
        /// <summary>
        /// Copies every field of src into this object, with no change notification. A null src
        /// throws NullReferenceException at the first field read. Strings are shared by reference,
        /// which is harmless because .NET strings are immutable. A new field has to be added here,
        /// or a copy silently keeps the old value for it.
        /// </summary>
        internal void InternalAssign(TMeasCond src)
        {
            this._StimulusSignalType = src._StimulusSignalType;
            this._MaskingSignalType = src._MaskingSignalType;
            this._StimulusWarbleModulation = src._StimulusWarbleModulation;
            this._MaskingWarbleModulation = src._MaskingWarbleModulation;
            this._StimulusWarbleModulationSize = src._StimulusWarbleModulationSize;
            this._MaskingWarbleModulationSize = src._MaskingWarbleModulationSize;
            this._StimulusAuxiliary = src._StimulusAuxiliary;
            this._MaskingAuxiliary = src._MaskingAuxiliary;
            this._StimulusSignalOutput = src._StimulusSignalOutput;
            this._MaskingSignalOutput = src._MaskingSignalOutput;
            this._StimulusPresentationType = src._StimulusPresentationType;
            this._MaskingPresentationType = src._MaskingPresentationType;
            this._StimulusPulseModulation = src._StimulusPulseModulation;
            this._MaskingPulseModulation = src._MaskingPulseModulation;
            this._StimulusPulseCycle = src._StimulusPulseCycle;
            this._MaskingPulseCycle = src._MaskingPulseCycle;
            this._StimulusAmplitudeModulation = src._StimulusAmplitudeModulation;
            this._MaskingAmplitudeModulation = src._MaskingAmplitudeModulation;
            this._StimulusFrequencyModulation = src._StimulusFrequencyModulation;
            this._MaskingFrequencyModulation = src._MaskingFrequencyModulation;
            this._StimulusOnTime = src._StimulusOnTime;
            this._MaskingOnTime = src._MaskingOnTime;
            this._StimulusOffTime = src._StimulusOffTime;
            this._MaskingOffTime = src._MaskingOffTime;
            this._StimulusSiSiParameter = src._StimulusSiSiParameter;
            this._MaskingSiSiParameter = src._MaskingSiSiParameter;
            this._StimulusTransducerType = src._StimulusTransducerType;
            this._MaskingTransducerType = src._MaskingTransducerType;
            this._StimulusTransducerCalibrationStandard = src._StimulusTransducerCalibrationStandard;
            this._MaskingTransducerCalibrationStandard = src._MaskingTransducerCalibrationStandard;
            this._StimulusdBWeighting = src._StimulusdBWeighting;
            this._MaskingdBWeighting = src._MaskingdBWeighting;
            this._HearingInstrument_1_Condition = src._HearingInstrument_1_Condition;
            this._HearingInstrument_2_Condition = src._HearingInstrument_2_Condition;
            this._SpeechThresholdType = src._SpeechThresholdType;
            this._TransducerDescription = src._TransducerDescription;
            this._HearingInstrumentDescription = src._HearingInstrumentDescription;
            this._AuxiliaryParameterDescription = src._AuxiliaryParameterDescription;
            this._WordListName = src._WordListName;
        }
        /// <summary>
        /// Returns true only when every field still matches the value SetDefaultValues gives it,
        /// and returns false at the first field that differs. The XML Encode uses it to write no
        /// element at all for an unset object.
        /// </summary>
        public bool HasDefaultValuesOnly()
        {
            // Utils.IsUndefined is given the "none" member for each enum: any other value ends the
            // check; the dB weighting fields compare directly instead.
            if (!Utils.IsUndefined(_StimulusSignalType, TSignalType.NoSignalApplied)) return false;
            if (!Utils.IsUndefined(_MaskingSignalType, TSignalType.NoSignalApplied)) return false;
            // Short fields are compared directly against Constants.UndefInt, so a value of 0
            // counts as set and makes the method return false.
            if (_StimulusWarbleModulation != Constants.UndefInt) return false;
            if (_MaskingWarbleModulation != Constants.UndefInt) return false;
            if (_StimulusWarbleModulationSize != Constants.UndefInt) return false;
            if (_MaskingWarbleModulationSize != Constants.UndefInt) return false;
            if (!Utils.IsUndefined(_StimulusAuxiliary, TAUXParm.NoAuxiliaryParameter)) return false;
            if (!Utils.IsUndefined(_MaskingAuxiliary, TAUXParm.NoAuxiliaryParameter)) return false;
            if (!Utils.IsUndefined(_StimulusSignalOutput, TSignalOutput.NoSignalOutput)) return false;
            if (!Utils.IsUndefined(_MaskingSignalOutput, TSignalOutput.NoSignalOutput)) return false;
            if (!Utils.IsUndefined(_StimulusPresentationType, TPresentType.NoPresentationType)) return false;
            if (!Utils.IsUndefined(_MaskingPresentationType, TPresentType.NoPresentationType)) return false;
            if (_StimulusPulseModulation != Constants.UndefInt) return false;
            if (_MaskingPulseModulation != Constants.UndefInt) return false;
            if (_StimulusPulseCycle != Constants.UndefInt) return false;
            if (_MaskingPulseCycle != Constants.UndefInt) return false;
            if (_StimulusAmplitudeModulation != Constants.UndefInt) return false;
            if (_MaskingAmplitudeModulation != Constants.UndefInt) return false;
            if (_StimulusFrequencyModulation != Constants.UndefInt) return false;
            if (_MaskingFrequencyModulation != Constants.UndefInt) return false;
            if (_StimulusOnTime != Constants.UndefInt) return false;
            if (_MaskingOnTime != Constants.UndefInt) return false;
            if (_StimulusOffTime != Constants.UndefInt) return false;
            if (_MaskingOffTime != Constants.UndefInt) return false;
            if (_StimulusSiSiParameter != Constants.UndefInt) return false;
            if (_MaskingSiSiParameter != Constants.UndefInt) return false;
            if (!Utils.IsUndefined(_StimulusTransducerType, TTransType.NoTransducerType)) return false;
            if (!Utils.IsUndefined(_MaskingTransducerType, TTransType.NoTransducerType)) return false;
            if (!Utils.IsUndefined(_StimulusTransducerCalibrationStandard, TTransCalStand.NoTransducerCalibrationStandard)) return false;
            if (!Utils.IsUndefined(_MaskingTransducerCalibrationStandard, TTransCalStand.NoTransducerCalibrationStandard)) return false;
            if (_StimulusdBWeighting != TdBWeighting.NodBWeighting) return false;
            if (_MaskingdBWeighting != TdBWeighting.NodBWeighting) return false;
            if (!Utils.IsUndefined(_HearingInstrument_1_Condition, THICondition.NoCondition)) return false;
            if (!Utils.IsUndefined(_HearingInstrument_2_Condition, THICondition.NoCondition)) return false;
            // The speech threshold type is checked even though the shorter binary layout never
            // touches it, so a stale non-Unknown value left here keeps the object from counting as
            // default.
            if (!Utils.IsUndefined(_SpeechThresholdType, TSpeechThresholdType.Unknown)) return false;
            // IsNullOrWhiteSpace treats null, "" and strings of only spaces as default. For
            // example, a description of "   " still lets the method return true, even though it
            // differs from the "" that SetDefaultValues stores.
            if (!String.IsNullOrWhiteSpace(_TransducerDescription)) return false;
            if (!String.IsNullOrWhiteSpace(_HearingInstrumentDescription)) return false;
            if (!String.IsNullOrWhiteSpace(_AuxiliaryParameterDescription)) return false;
            if (!String.IsNullOrWhiteSpace(_WordListName)) return false;

            // Reached only when all 39 fields have passed their checks.
            return true;
        }

        /// <summary>
        /// Reads the full binary layout: 35 Int16 values in field declaration order, then four
        /// strings each read with a length argument of 16. The order has to match Encode exactly,
        /// because nothing in the data marks which value belongs to which field. Fields are written
        /// directly, so no change events are raised.
        /// </summary>
        public override void Decode(BlobReader br)
        {
            // Each enum is read as an Int16 and converted through Utils.TryParseEnum into the
            // field passed as out. The out argument means the field is assigned by that call
            // whatever the value read was.
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusSignalType);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingSignalType);
            // Plain short fields take the value read as is, with no scaling or range check. A
            // stored Constants.UndefInt therefore comes back as unset.
            _StimulusWarbleModulation = br.ReadInt16();
            _MaskingWarbleModulation = br.ReadInt16();
            _StimulusWarbleModulationSize = br.ReadInt16();
            _MaskingWarbleModulationSize = br.ReadInt16();
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusAuxiliary);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingAuxiliary);
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusSignalOutput);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingSignalOutput);
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusPresentationType);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingPresentationType);
            _StimulusPulseModulation = br.ReadInt16();
            _MaskingPulseModulation = br.ReadInt16();
            _StimulusPulseCycle = br.ReadInt16();
            _MaskingPulseCycle = br.ReadInt16();
            _StimulusAmplitudeModulation = br.ReadInt16();
            _MaskingAmplitudeModulation = br.ReadInt16();
            _StimulusFrequencyModulation = br.ReadInt16();
            _MaskingFrequencyModulation = br.ReadInt16();
            _StimulusOnTime = br.ReadInt16();
            _MaskingOnTime = br.ReadInt16();
            _StimulusOffTime = br.ReadInt16();
            _MaskingOffTime = br.ReadInt16();
            _StimulusSiSiParameter = br.ReadInt16();
            _MaskingSiSiParameter = br.ReadInt16();
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusTransducerType);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingTransducerType);
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusTransducerCalibrationStandard);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingTransducerCalibrationStandard);
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusdBWeighting);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingdBWeighting);
            Utils.TryParseEnum(br.ReadInt16(), out _HearingInstrument_1_Condition);
            Utils.TryParseEnum(br.ReadInt16(), out _HearingInstrument_2_Condition);
            // This is the 35th Int16 and the last numeric value in the full layout. Decode100
            // stops one value earlier.
            Utils.TryParseEnum(br.ReadInt16(), out _SpeechThresholdType);
            // The four strings come last, in the order transducer, hearing instrument, auxiliary
            // parameter, word list, matching the order in Encode.
            _TransducerDescription = br.ReadStringWCharsWithLen(16);
            _HearingInstrumentDescription = br.ReadStringWCharsWithLen(16);
            _AuxiliaryParameterDescription = br.ReadStringWCharsWithLen(16);
            _WordListName = br.ReadStringWCharsWithLen(16);
        }

        /// <summary>
        /// Writes the full binary layout in the same order Decode reads it: 35 Int16 values
        /// followed by four strings. Enums are cast to Int16, so an enum member whose value does
        /// not fit in 16 bits would change in the cast.
        /// </summary>
        public override void Encode(BlobWriter bw)
        {
            // The cast writes the enum's numeric value, not its name. Reordering or renumbering
            // enum members therefore changes what earlier binary data decodes to.
            bw.Write((Int16)_StimulusSignalType);
            bw.Write((Int16)_MaskingSignalType);
            bw.Write(_StimulusWarbleModulation);
            bw.Write(_MaskingWarbleModulation);
            bw.Write(_StimulusWarbleModulationSize);
            bw.Write(_MaskingWarbleModulationSize);
            bw.Write((Int16)_StimulusAuxiliary);
            bw.Write((Int16)_MaskingAuxiliary);
            bw.Write((Int16)_StimulusSignalOutput);
            bw.Write((Int16)_MaskingSignalOutput);
            bw.Write((Int16)_StimulusPresentationType);
            bw.Write((Int16)_MaskingPresentationType);
            bw.Write(_StimulusPulseModulation);
            bw.Write(_MaskingPulseModulation);
            bw.Write(_StimulusPulseCycle);
            bw.Write(_MaskingPulseCycle);
            bw.Write(_StimulusAmplitudeModulation);
            bw.Write(_MaskingAmplitudeModulation);
            bw.Write(_StimulusFrequencyModulation);
            bw.Write(_MaskingFrequencyModulation);
            bw.Write(_StimulusOnTime);
            bw.Write(_MaskingOnTime);
            bw.Write(_StimulusOffTime);
            bw.Write(_MaskingOffTime);
            bw.Write(_StimulusSiSiParameter);
            bw.Write(_MaskingSiSiParameter);
            bw.Write((Int16)_StimulusTransducerType);
            bw.Write((Int16)_MaskingTransducerType);
            bw.Write((Int16)_StimulusTransducerCalibrationStandard);
            bw.Write((Int16)_MaskingTransducerCalibrationStandard);
            bw.Write((Int16)_StimulusdBWeighting);
            bw.Write((Int16)_MaskingdBWeighting);
            bw.Write((Int16)_HearingInstrument_1_Condition);
            bw.Write((Int16)_HearingInstrument_2_Condition);
            bw.Write((Int16)_SpeechThresholdType);
            // The length argument 16 matches the one used in Decode. Changing it on only one side
            // shifts every later read.
            bw.WriteStringWCharsWithLen(_TransducerDescription, 16);
            bw.WriteStringWCharsWithLen(_HearingInstrumentDescription, 16);
            bw.WriteStringWCharsWithLen(_AuxiliaryParameterDescription, 16);
            bw.WriteStringWCharsWithLen(_WordListName, 16);
        }

        /// <summary>
        /// Reads the shorter layout: the same first 34 Int16 values as Decode, ending with the
        /// second hearing instrument condition. The speech threshold type and the four strings are
        /// not read, so they keep the values they had before the call. After construction those are
        /// Unknown and empty strings.
        /// </summary>
        public override void Decode100(BlobReader br)
        {
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusSignalType);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingSignalType);
            _StimulusWarbleModulation = br.ReadInt16();
            _MaskingWarbleModulation = br.ReadInt16();
            _StimulusWarbleModulationSize = br.ReadInt16();
            _MaskingWarbleModulationSize = br.ReadInt16();
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusAuxiliary);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingAuxiliary);
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusSignalOutput);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingSignalOutput);
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusPresentationType);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingPresentationType);
            _StimulusPulseModulation = br.ReadInt16();
            _MaskingPulseModulation = br.ReadInt16();
            _StimulusPulseCycle = br.ReadInt16();
            _MaskingPulseCycle = br.ReadInt16();
            _StimulusAmplitudeModulation = br.ReadInt16();
            _MaskingAmplitudeModulation = br.ReadInt16();
            _StimulusFrequencyModulation = br.ReadInt16();
            _MaskingFrequencyModulation = br.ReadInt16();
            _StimulusOnTime = br.ReadInt16();
            _MaskingOnTime = br.ReadInt16();
            _StimulusOffTime = br.ReadInt16();
            _MaskingOffTime = br.ReadInt16();
            _StimulusSiSiParameter = br.ReadInt16();
            _MaskingSiSiParameter = br.ReadInt16();
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusTransducerType);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingTransducerType);
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusTransducerCalibrationStandard);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingTransducerCalibrationStandard);
            Utils.TryParseEnum(br.ReadInt16(), out _StimulusdBWeighting);
            Utils.TryParseEnum(br.ReadInt16(), out _MaskingdBWeighting);
            Utils.TryParseEnum(br.ReadInt16(), out _HearingInstrument_1_Condition);
            // This is the last value of the shorter layout. Anything after it in the reader is
            // left for the caller.
            Utils.TryParseEnum(br.ReadInt16(), out _HearingInstrument_2_Condition);
        }
        /// <summary>
        /// Writes the same 34 Int16 values that Decode100 reads, in the same order. The speech
        /// threshold type and the strings are not written, so a round trip through this pair loses
        /// them.
        /// </summary>
        public override void Encode100(BlobWriter bw)
        {
            bw.Write((Int16)_StimulusSignalType);
            bw.Write((Int16)_MaskingSignalType);
            bw.Write(_StimulusWarbleModulation);
            bw.Write(_MaskingWarbleModulation);
            bw.Write(_StimulusWarbleModulationSize);
            bw.Write(_MaskingWarbleModulationSize);
            bw.Write((Int16)_StimulusAuxiliary);
            bw.Write((Int16)_MaskingAuxiliary);
            bw.Write((Int16)_StimulusSignalOutput);
            bw.Write((Int16)_MaskingSignalOutput);
            bw.Write((Int16)_StimulusPresentationType);
            bw.Write((Int16)_MaskingPresentationType);
            bw.Write(_StimulusPulseModulation);
            bw.Write(_MaskingPulseModulation);
            bw.Write(_StimulusPulseCycle);
            bw.Write(_MaskingPulseCycle);
            bw.Write(_StimulusAmplitudeModulation);
            bw.Write(_MaskingAmplitudeModulation);
            bw.Write(_StimulusFrequencyModulation);
            bw.Write(_MaskingFrequencyModulation);
            bw.Write(_StimulusOnTime);
            bw.Write(_MaskingOnTime);
            bw.Write(_StimulusOffTime);
            bw.Write(_MaskingOffTime);
            bw.Write(_StimulusSiSiParameter);
            bw.Write(_MaskingSiSiParameter);
            bw.Write((Int16)_StimulusTransducerType);
            bw.Write((Int16)_MaskingTransducerType);
            bw.Write((Int16)_StimulusTransducerCalibrationStandard);
            bw.Write((Int16)_MaskingTransducerCalibrationStandard);
            bw.Write((Int16)_StimulusdBWeighting);
            bw.Write((Int16)_MaskingdBWeighting);
            bw.Write((Int16)_HearingInstrument_1_Condition);
            // The shorter layout ends here, with no strings written.
            bw.Write((Int16)_HearingInstrument_2_Condition);
        }

        /// <summary>
        /// Writes one measurement-conditions element and returns true, or writes nothing and
        /// returns false when HasDefaultValuesOnly holds. The element order here differs from the
        /// binary order. The XML Decode finds elements by name, so it does not depend on this
        /// order.
        /// </summary>
        public override bool Encode(NoahXmlWriter stream)
        {
            // The early return happens before WriteStartElement, so an unset object leaves no
            // empty element behind. The return value lets the caller know whether anything was
            // written.
            if (HasDefaultValuesOnly()) return false;
            stream.WriteStartElement("AudMeasurementConditions");
            // Signal type, signal output and dB weighting pairs are written unconditionally, even
            // when they hold their "none" members.
            stream.WriteElementString("StimulusSignalType", _StimulusSignalType.ToString(), false);
            stream.WriteElementString("MaskingSignalType", _MaskingSignalType.ToString(), false);
            stream.WriteElementString("StimulusSignalOutput", _StimulusSignalOutput.ToString(), false);
            stream.WriteElementString("MaskingSignalOutput", _MaskingSignalOutput.ToString(), false);
            stream.WriteElementString("StimulusdBWeighting", _StimulusdBWeighting.ToString(), false);
            stream.WriteElementString("MaskingdBWeighting", _MaskingdBWeighting.ToString(), false);
            // The remaining enums are written only when Utils.IsEmptyValue reports them as not
            // empty. Each is written by its member name through ToString, not by its number.
            if (!Utils.IsEmptyValue(_StimulusPresentationType)) stream.WriteElementString("StimulusPresentationType", _StimulusPresentationType.ToString(), false);
            if (!Utils.IsEmptyValue(_MaskingPresentationType)) stream.WriteElementString("MaskingPresentationType", _MaskingPresentationType.ToString(), false);
            if (!Utils.IsEmptyValue(_StimulusTransducerType)) stream.WriteElementString("StimulusTransducerType", _StimulusTransducerType.ToString(), false);
            if (!Utils.IsEmptyValue(_MaskingTransducerType)) stream.WriteElementString("MaskingTransducerType", _MaskingTransducerType.ToString(), false);
            // Strings are always written, even when empty, and they are placed between the enum
            // groups rather than grouped together.
            stream.WriteElementString("TransducerDescription", _TransducerDescription, false);
            if (!Utils.IsEmptyValue(_StimulusTransducerCalibrationStandard)) stream.WriteElementString("StimulusTransducerCalibrationStandard", _StimulusTransducerCalibrationStandard.ToString(), false);
            if (!Utils.IsEmptyValue(_MaskingTransducerCalibrationStandard)) stream.WriteElementString("MaskingTransducerCalibrationStandard", _MaskingTransducerCalibrationStandard.ToString(), false);
            if (!Utils.IsEmptyValue(_HearingInstrument_1_Condition)) stream.WriteElementString("HearingInstrument_1_Condition", _HearingInstrument_1_Condition.ToString(), false);
            if (!Utils.IsEmptyValue(_HearingInstrument_2_Condition)) stream.WriteElementString("HearingInstrument_2_Condition", _HearingInstrument_2_Condition.ToString(), false);
            stream.WriteElementString("HearingInstrumentDescription", _HearingInstrumentDescription, false);
            if (!Utils.IsEmptyValue(_StimulusAuxiliary)) stream.WriteElementString("StimulusAuxiliary", _StimulusAuxiliary.ToString(), false);
            if (!Utils.IsEmptyValue(_MaskingAuxiliary)) stream.WriteElementString("MaskingAuxiliary", _MaskingAuxiliary.ToString(), false);
            stream.WriteElementString("WordListName", _WordListName, false);
            stream.WriteElementString("AuxiliaryParameterDescription", _AuxiliaryParameterDescription, false);
            if (!Utils.IsEmptyValue(_SpeechThresholdType)) stream.WriteElementString("SpeechThresholdType", _SpeechThresholdType.ToString(), false);
            // Short fields are written only when they differ from Constants.UndefInt. On and off
            // times are divided by 1000.0 and passed 3, for example 1500 becomes 1.5. The trailing
            // argument follows the divisor: 1000 with 3, 100 with 2, 10 with 1.
            if (_StimulusOnTime != Constants.UndefInt) stream.WriteElementString("StimulusOnTime", _StimulusOnTime / 1000.0, 3);
            if (_MaskingOnTime != Constants.UndefInt) stream.WriteElementString("MaskingOnTime", _MaskingOnTime / 1000.0, 3);
            if (_StimulusOffTime != Constants.UndefInt) stream.WriteElementString("StimulusOffTime", _StimulusOffTime / 1000.0, 3);
            if (_MaskingOffTime != Constants.UndefInt) stream.WriteElementString("MaskingOffTime", _MaskingOffTime / 1000.0, 3);
            // SiSi values are divided by 10.0, so 25 is written as 2.5. The XML Decode reads these
            // back with a factor of 10.
            if (_StimulusSiSiParameter != Constants.UndefInt) stream.WriteElementString("StimulusSiSiParameter", _StimulusSiSiParameter / 10.0, 1);
            if (_MaskingSiSiParameter != Constants.UndefInt) stream.WriteElementString("MaskingSiSiParameter", _MaskingSiSiParameter / 10.0, 1);
            // Warble modulation is the one short field written unscaled, through the overload with
            // a bool argument. Its XML Decode factor is 1.
            if (_StimulusWarbleModulation != Constants.UndefInt) stream.WriteElementString("StimulusWarbleModulation", _StimulusWarbleModulation, false);
            if (_MaskingWarbleModulation != Constants.UndefInt) stream.WriteElementString("MaskingWarbleModulation", _MaskingWarbleModulation, false);
            // Warble modulation size is divided by 100.0, so 250 becomes 2.5. Frequency modulation
            // below uses the same scale.
            if (_StimulusWarbleModulationSize != Constants.UndefInt) stream.WriteElementString("StimulusWarbleModulationSize", _StimulusWarbleModulationSize / 100.0, 2);
            if (_MaskingWarbleModulationSize != Constants.UndefInt) stream.WriteElementString("MaskingWarbleModulationSize", _MaskingWarbleModulationSize / 100.0, 2);
            if (_StimulusFrequencyModulation != Constants.UndefInt) stream.WriteElementString("StimulusFrequencyModulation", _StimulusFrequencyModulation / 100.0, 2);
            if (_MaskingFrequencyModulation != Constants.UndefInt) stream.WriteElementString("MaskingFrequencyModulation", _MaskingFrequencyModulation / 100.0, 2);
            // Amplitude modulation and pulse modulation are both in tenths, so 35 is written as
            // 3.5.
            if (_StimulusAmplitudeModulation != Constants.UndefInt) stream.WriteElementString("StimulusAmplitudeModulation", _StimulusAmplitudeModulation / 10.0, 1);
            if (_MaskingAmplitudeModulation != Constants.UndefInt) stream.WriteElementString("MaskingAmplitudeModulation", _MaskingAmplitudeModulation / 10.0, 1);
            if (_StimulusPulseModulation != Constants.UndefInt) stream.WriteElementString("StimulusPulseModulation", _StimulusPulseModulation / 10.0, 1);
            if (_MaskingPulseModulation != Constants.UndefInt) stream.WriteElementString("MaskingPulseModulation", _MaskingPulseModulation / 10.0, 1);
            // Pulse cycle is in hundredths, so 50 is written as 0.5.
            if (_StimulusPulseCycle != Constants.UndefInt) stream.WriteElementString("StimulusPulseCycle", _StimulusPulseCycle / 100.0, 2);
            if (_MaskingPulseCycle  != Constants.UndefInt) stream.WriteElementString("MaskingPulseCycle", _MaskingPulseCycle / 100.0, 2);
            // Closes the element opened after the default check. The write path has no branch that
            // skips it.
            stream.WriteEndElement();
            return true;
        }

        /// <summary>
        /// Fills the object from an XML node, looking up each child by its "noah:" prefixed name
        /// through nsmgr, so element order in the source does not matter. Every one of the 39
        /// fields is assigned, directly and without change events.
        /// </summary>
        public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
        {
            // A null node leaves every field as it was, whether that is the defaults or values
            // from an earlier decode.
            if (srcnode == null) return;

            // Try2Parse receives the field's current value together with the element text, and
            // writes its result back into the same field through out.
            Utils.Try2Parse(_StimulusSignalType, NoahXmlReader.getElementData(srcnode, "noah:StimulusSignalType", nsmgr), out _StimulusSignalType);
            Utils.Try2Parse(_MaskingSignalType, NoahXmlReader.getElementData(srcnode, "noah:MaskingSignalType", nsmgr), out _MaskingSignalType);
            Utils.Try2Parse(_StimulusSignalOutput, NoahXmlReader.getElementData(srcnode, "noah:StimulusSignalOutput", nsmgr), out _StimulusSignalOutput);
            Utils.Try2Parse(_MaskingSignalOutput, NoahXmlReader.getElementData(srcnode, "noah:MaskingSignalOutput", nsmgr), out _MaskingSignalOutput);
            Utils.Try2Parse(_StimulusdBWeighting, NoahXmlReader.getElementData(srcnode, "noah:StimulusdBWeighting", nsmgr), out _StimulusdBWeighting);
            Utils.Try2Parse(_MaskingdBWeighting, NoahXmlReader.getElementData(srcnode, "noah:MaskingdBWeighting", nsmgr), out _MaskingdBWeighting);
            Utils.Try2Parse(_StimulusPresentationType, NoahXmlReader.getElementData(srcnode, "noah:StimulusPresentationType", nsmgr), out _StimulusPresentationType);
            Utils.Try2Parse(_MaskingPresentationType, NoahXmlReader.getElementData(srcnode, "noah:MaskingPresentationType", nsmgr), out _MaskingPresentationType);
            Utils.Try2Parse(_StimulusTransducerType, NoahXmlReader.getElementData(srcnode, "noah:StimulusTransducerType", nsmgr), out _StimulusTransducerType);
            Utils.Try2Parse(_MaskingTransducerType, NoahXmlReader.getElementData(srcnode, "noah:MaskingTransducerType", nsmgr), out _MaskingTransducerType);
            // Strings take whatever getElementData returns for that element, with no trimming or
            // length limit. The 16 used in the binary layout is not applied here.
            _TransducerDescription = NoahXmlReader.getElementData(srcnode, "noah:TransducerDescription", nsmgr);
            Utils.Try2Parse(_StimulusTransducerCalibrationStandard, NoahXmlReader.getElementData(srcnode, "noah:StimulusTransducerCalibrationStandard", nsmgr), out _StimulusTransducerCalibrationStandard);
            Utils.Try2Parse(_MaskingTransducerCalibrationStandard, NoahXmlReader.getElementData(srcnode, "noah:MaskingTransducerCalibrationStandard", nsmgr), out _MaskingTransducerCalibrationStandard);
            Utils.Try2Parse(_HearingInstrument_1_Condition, NoahXmlReader.getElementData(srcnode, "noah:HearingInstrument_1_Condition", nsmgr), out _HearingInstrument_1_Condition);
            Utils.Try2Parse(_HearingInstrument_2_Condition, NoahXmlReader.getElementData(srcnode, "noah:HearingInstrument_2_Condition", nsmgr), out _HearingInstrument_2_Condition);
            _HearingInstrumentDescription = NoahXmlReader.getElementData(srcnode, "noah:HearingInstrumentDescription", nsmgr);
            Utils.Try2Parse(_StimulusAuxiliary, NoahXmlReader.getElementData(srcnode, "noah:StimulusAuxiliary", nsmgr), out _StimulusAuxiliary);
            Utils.Try2Parse(_MaskingAuxiliary, NoahXmlReader.getElementData(srcnode, "noah:MaskingAuxiliary", nsmgr), out _MaskingAuxiliary);
            _WordListName = NoahXmlReader.getElementData(srcnode, "noah:WordListName", nsmgr);
            _AuxiliaryParameterDescription = NoahXmlReader.getElementData(srcnode, "noah:AuxiliaryParameterDescription", nsmgr);
            Utils.Try2Parse(_SpeechThresholdType, NoahXmlReader.getElementData(srcnode, "noah:SpeechThresholdType", nsmgr), out _SpeechThresholdType);
            // getShortElement gets Constants.UndefInt as its fallback and 1000 as its factor, the
            // same number Encode divides by for these elements. An on time written as 1.5
            // therefore corresponds to a stored 1500.
            _StimulusOnTime = NoahXmlReader.getShortElement(srcnode, "noah:StimulusOnTime", nsmgr, Constants.UndefInt, 1000);
            _MaskingOnTime = NoahXmlReader.getShortElement(srcnode, "noah:MaskingOnTime", nsmgr, Constants.UndefInt, 1000);
            _StimulusOffTime = NoahXmlReader.getShortElement(srcnode, "noah:StimulusOffTime", nsmgr, Constants.UndefInt, 1000);
            _MaskingOffTime = NoahXmlReader.getShortElement(srcnode, "noah:MaskingOffTime", nsmgr, Constants.UndefInt, 1000);
            _StimulusSiSiParameter = NoahXmlReader.getShortElement(srcnode, "noah:StimulusSiSiParameter", nsmgr, Constants.UndefInt, 10);
            _MaskingSiSiParameter = NoahXmlReader.getShortElement(srcnode, "noah:MaskingSiSiParameter", nsmgr, Constants.UndefInt, 10);
            // Warble modulation uses a factor of 1, matching the unscaled write in Encode.
            _StimulusWarbleModulation = NoahXmlReader.getShortElement(srcnode, "noah:StimulusWarbleModulation", nsmgr, Constants.UndefInt, 1);
            _MaskingWarbleModulation = NoahXmlReader.getShortElement(srcnode, "noah:MaskingWarbleModulation", nsmgr, Constants.UndefInt, 1);
            // Warble modulation size, frequency modulation and pulse cycle use 100. SiSi,
            // amplitude modulation and pulse modulation use 10. Each factor matches the divisor in
            // Encode, and a change on one side must be mirrored on the other.
            _StimulusWarbleModulationSize = NoahXmlReader.getShortElement(srcnode, "noah:StimulusWarbleModulationSize", nsmgr, Constants.UndefInt, 100);
            _MaskingWarbleModulationSize = NoahXmlReader.getShortElement(srcnode, "noah:MaskingWarbleModulationSize", nsmgr, Constants.UndefInt, 100);
            _StimulusFrequencyModulation = NoahXmlReader.getShortElement(srcnode, "noah:StimulusFrequencyModulation", nsmgr, Constants.UndefInt, 100);
            _MaskingFrequencyModulation = NoahXmlReader.getShortElement(srcnode, "noah:MaskingFrequencyModulation", nsmgr, Constants.UndefInt, 100);
            _StimulusAmplitudeModulation = NoahXmlReader.getShortElement(srcnode, "noah:StimulusAmplitudeModulation", nsmgr, Constants.UndefInt, 10);
            _MaskingAmplitudeModulation = NoahXmlReader.getShortElement(srcnode, "noah:MaskingAmplitudeModulation", nsmgr, Constants.UndefInt, 10);
            _StimulusPulseModulation = NoahXmlReader.getShortElement(srcnode, "noah:StimulusPulseModulation", nsmgr, Constants.UndefInt, 10);
            _MaskingPulseModulation = NoahXmlReader.getShortElement(srcnode, "noah:MaskingPulseModulation", nsmgr, Constants.UndefInt, 10);
            _StimulusPulseCycle = NoahXmlReader.getShortElement(srcnode, "noah:StimulusPulseCycle", nsmgr, Constants.UndefInt, 100);
            _MaskingPulseCycle = NoahXmlReader.getShortElement(srcnode, "noah:MaskingPulseCycle", nsmgr, Constants.UndefInt, 100);
        }
    }
}
