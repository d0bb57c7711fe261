/*
 * Holds one row of audiogram threshold values, one string per test frequency from 125 Hz to 16
 * kHz, for a grid bound to this view model. The session constructor walks the tone-threshold
 * audiograms whose measurement condition matches the given one. For each curve point it records
 * the status and raw text in _StatusList, then writes the point's intensity divided by 10 through
 * that frequency's property setter. The setters read the list back, so not-reachable and
 * unmeasurable points show as "NR" or "UNM". GetPropertiesAsTTonePoints reverses the mapping: it
 * multiplies by 10 and packs the filled frequencies into a fixed 24-slot TTonePoint array, while
 * SetValueFromChart sends chart edits through the same setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Privevex.Noah.NoahObjects4DataStandards;
using System.Reflection;

namespace Privevex.Noah.CommonControls
{
	/// <summary>
	/// The property names such as "Value500" also key the _StatusList entries, and the grid reads
	/// their DisplayName headers. Adding a frequency therefore needs a backing field, a property, a
	/// seed entry in GetNewStatusList, and cases in every frequency switch and in the export
	/// method.
	/// </summary>
	public class AudiogramModuleTestDataControlViewModel : ViewModelBase
	{
		#region Members

		public string _ValueType;
		public ComplexTestType _complexTestType;

		/// <summary>
		/// Each backing field holds display text: the stored intensity divided by 10, "NR", "UNM",
		/// or empty when nothing is set.
		/// </summary>
		private string _Value125 = string.Empty;
		private string _Value250 = string.Empty;
		private string _Value500 = string.Empty;
		private string _Value750 = string.Empty;
		private string _Value1000 = string.Empty;
		private string _Value1500 = string.Empty;
		private string _Value2000 = string.Empty;
		private string _Value3000 = string.Empty;
		private string _Value4000 = string.Empty;
		private string _Value6000 = string.Empty;
		private string _Value8000 = string.Empty;
		private string _Value12000 = string.Empty;
		private string _Value16000 = string.Empty;

		private const string _Init = "-";
		/// <summary>
		/// Display markers. GetPointStatus maps them to psNotReachable and psUnmeasurable, and both
		/// FormatValue overloads produce them.
		/// </summary>
		private const string _NR = "NR";
		private const string _UNM = "UNM";

		private TMeasCond _measCond;
		/// <summary>
		/// Holds one entry per frequency property: its name, the point status and the raw value
		/// text. Both constructors reseed it with all 13 names, and the AddStatusToList overloads
		/// depend on every name being present.
		/// </summary>
		private List<Tuple<string, TPointStatus,string>> _StatusList = new List<Tuple<string, TPointStatus, string>>(13);

		/// <summary>
		/// Sentinel text. A setter given exactly this string clears its field to empty instead of
		/// formatting it, and GetPropertiesAsTTonePoints skips any property equal to it.
		/// </summary>
		private string NoMessure = "-3276";

		#endregion

		#region Constructors
		
		public AudiogramModuleTestDataControlViewModel()
		{
			// Seeds the 13 status entries so that later lookups by property name find a slot. All
			// values stay empty.
			_StatusList = GetNewStatusList();
		}
			
		/// <summary>
		/// Constructor for setting the ViewModel from a TAudioSession200 instance.
		/// </summary>
		public AudiogramModuleTestDataControlViewModel (TAudioSession200 tSession200, TMeasCond measCond, TestDataTypeEnum testDataType, ComplexTestType complexTestType)
		{
			_complexTestType = complexTestType;

			// The list must be seeded before any value is written, because the setters called
			// during loading look up each frequency's status in it.
			_StatusList = GetNewStatusList();

			_measCond = measCond;

			// A null session or a null audiogram collection leaves every value empty. Each
			// matching audiogram is applied in turn, so when two match, the later one overwrites
			// the frequencies they share and leaves the rest from the earlier one.
			if (tSession200 != null && (tSession200.ToneTHRAudiogram != null))
			{
				foreach (TToneTHRAudiogram tToneThr in tSession200.ToneTHRAudiogram)
				{
					// Only audiograms measured under exactly the same condition as measCond
					// contribute values.
					if (IsMeasCondEqual(measCond, tToneThr.MeasCond))
					{
						// Right and left variants are handled alike here. A testDataType outside
						// these four loads nothing, although the status list is still seeded.
						if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
						{
							// Stimulus rows take each point's Intensity1.
							SetAudiogramModuleTestDataControlViewModel(tToneThr, AudiogramTestDataTypeIntern.StimuliData);
						}

						if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
						{
							// Masking rows take each point's Intensity2.
							SetAudiogramModuleTestDataControlViewModel(tToneThr, AudiogramTestDataTypeIntern.MaskingData);
						}
					}
				}
			}		
		}
		#endregion Constructors

	#region METHODS
	/// <summary>
	/// Loads one audiogram curve into the properties. Each point's Int16 intensity is divided by 10
	/// with integer division, so a stored 255 becomes "25" and a stored 250 becomes "25" as well.
	/// Points whose Freq1 is not one of the 13 listed frequencies are ignored, and a later point at
	/// the same frequency overwrites an earlier one.
	/// </summary>
	public void SetAudiogramModuleTestDataControlViewModel(TToneTHRAudiogram ttoneThr, AudiogramTestDataTypeIntern audiogramTestDataType)
		{
			if (audiogramTestDataType == AudiogramTestDataTypeIntern.StimuliData)
			{
                foreach (TTonePoint tToneThrPoint in ttoneThr.Curve)
				{
                    string value = string.Empty;

					if (audiogramTestDataType == AudiogramTestDataTypeIntern.MaskingData)
					{
						 value = Convert.ToString(tToneThrPoint.Intensity2 / 10);
					}
					else
					{
						// Int16 divided by the int literal 10 gives an int, so any remainder is
						// dropped before the text is built.
						value = Convert.ToString(tToneThrPoint.Intensity1 / 10);
					}

				
					// Freq1 must match one of the listed frequencies exactly. Nearby values such
					// as 1250 fall through to default and are skipped.
					switch (tToneThrPoint.Freq1)
					{
						case 125:
							// The status entry is written before the property on purpose. The
							// setter's FormatValue reads that entry to turn the number into "NR"
							// or "UNM", and in the other order the previous status would apply.
							AddStatusToList("Value125", tToneThrPoint.Status, value);	
							this.Value125 = value;					
							break;
						case 250:
							this.AddStatusToList("Value250", tToneThrPoint.Status, value);
							this.Value250 = value;			
							break;
						case 500:
							this.AddStatusToList("Value500", tToneThrPoint.Status, value);
							this.Value500 = value;
							break;
						case 750:
							this.AddStatusToList("Value750", tToneThrPoint.Status, value);
							this.Value750 = value;
							break;
						case 1000:
							this.AddStatusToList("Value1000", tToneThrPoint.Status, value);
							this.Value1000 = value;
							break;
						case 1500:
							this.AddStatusToList("Value1500", tToneThrPoint.Status, value);
							this.Value1500 = value;
							break;
						case 2000:
							this.AddStatusToList("Value2000", tToneThrPoint.Status, value);
							this.Value2000 = value;
							break;
						case 3000:
							this.AddStatusToList("Value3000", tToneThrPoint.Status, value);
							this.Value3000 = value;
							break;
						case 4000:
							this.AddStatusToList("Value4000", tToneThrPoint.Status, value);
							this.Value4000 = value;
							break;
						case 6000:
							this.AddStatusToList("Value6000", tToneThrPoint.Status, value);
							this.Value6000 = value;
							break;
						case 8000:
							this.AddStatusToList("Value8000", tToneThrPoint.Status, value);
							this.Value8000 = value;
							break;
						case 12000:
							this.AddStatusToList("Value12000", tToneThrPoint.Status, value);
							this.Value12000 = value;
							break;
						case 16000:
							this.AddStatusToList("Value16000", tToneThrPoint.Status, value);
							this.Value16000 = value;
							break;
						default:
							break;
					}
				}
			}
			else
			{
				// Masking branch. It uses the same frequency mapping and the same
				// status-then-property order, but the value comes from Intensity2 divided by 10.
				foreach (TTonePoint tToneThrPoint in ttoneThr.Curve)
				{
                    string value = string.Empty;
                    if (audiogramTestDataType == AudiogramTestDataTypeIntern.MaskingData)
                    {
                        value = Convert.ToString(tToneThrPoint.Intensity2 / 10);
                    }
                    else
                    {
                        value = Convert.ToString(tToneThrPoint.Intensity1 / 10);
                    }

					// Same frequency dispatch as the stimulus branch. A change to one switch must
					// be repeated in the other.
					switch (tToneThrPoint.Freq1)
					{
						case 125:
							AddStatusToList("Value125", tToneThrPoint.Status, value);
							this.Value125 = value;
							break;
						case 250:
							this.AddStatusToList("Value250", tToneThrPoint.Status, value);
							this.Value250 = value;
							break;
						case 500:
							this.AddStatusToList("Value500", tToneThrPoint.Status, value);
							this.Value500 = value;
							break;
						case 750:
							this.AddStatusToList("Value750", tToneThrPoint.Status, value);
							this.Value750 = value;
							break;
						case 1000:
							this.AddStatusToList("Value1000", tToneThrPoint.Status, value);
							this.Value1000 = value;
							break;
						case 1500:
							this.AddStatusToList("Value1500", tToneThrPoint.Status, value);
							this.Value1500 = value;
							break;
						case 2000:
							this.AddStatusToList("Value2000", tToneThrPoint.Status, value);
							this.Value2000 = value;
							break;
						case 3000:
							this.AddStatusToList("Value3000", tToneThrPoint.Status, value);
							this.Value3000 = value;
							break;
						case 4000:
							this.AddStatusToList("Value4000", tToneThrPoint.Status, value);
							this.Value4000 = value;
							break;
						case 6000:
							this.AddStatusToList("Value6000", tToneThrPoint.Status, value);
							this.Value6000 = value;
							break;
						case 8000:
							this.AddStatusToList("Value8000", tToneThrPoint.Status, value);
							this.Value8000 = value;
							break;
						case 12000:
							this.AddStatusToList("Value12000", tToneThrPoint.Status, value);
							this.Value12000 = value;
							break;
						case 16000:
							this.AddStatusToList("Value16000", tToneThrPoint.Status, value);
							this.Value16000 = value;
							break;
						default:
							break;
					}
				}
			}
		}


		/// <summary>
		/// Compares two measurement conditions field by field and returns false at the first
		/// difference. It returns true only when every stimulus and masking parameter, both
		/// hearing-instrument conditions, the speech threshold type, the descriptions and the word
		/// list name all match. Any TMeasCond field not named here has no effect on the match.
		/// </summary>
		private bool IsMeasCondEqual(TMeasCond measCond, TMeasCond activeAudiogramMeasurementCondition)
		{
			if (measCond.StimulusSignalType != activeAudiogramMeasurementCondition.StimulusSignalType)
			{
				return false;
			}
			if (measCond.MaskingSignalType != activeAudiogramMeasurementCondition.MaskingSignalType)
			{
				return false;
			}
			if (measCond.StimulusWarbleModulation != activeAudiogramMeasurementCondition.StimulusWarbleModulation)
			{
				return false;
			}
			if (measCond.MaskingWarbleModulation != activeAudiogramMeasurementCondition.MaskingWarbleModulation)
			{
				return false;
			}
			if (measCond.StimulusWarbleModulationSize != activeAudiogramMeasurementCondition.StimulusWarbleModulationSize)
			{
				return false;
			}
			if (measCond.MaskingWarbleModulationSize != activeAudiogramMeasurementCondition.MaskingWarbleModulationSize)
			{
				return false;
			}
			if (measCond.StimulusAuxiliary != activeAudiogramMeasurementCondition.StimulusAuxiliary)
			{
				return false;
			}
			if (measCond.MaskingAuxiliary != activeAudiogramMeasurementCondition.MaskingAuxiliary)
			{
				return false;
			}
			if (measCond.StimulusSignalOutput != activeAudiogramMeasurementCondition.StimulusSignalOutput)
			{
				return false;
			}
			if (measCond.MaskingSignalOutput != activeAudiogramMeasurementCondition.MaskingSignalOutput)
			{
				return false;
			}
			if (measCond.StimulusPresentationType != activeAudiogramMeasurementCondition.StimulusPresentationType)
			{
				return false;
			}
			if (measCond.MaskingPresentationType != activeAudiogramMeasurementCondition.MaskingPresentationType)
			{
				return false;
			}
			if (measCond.StimulusPulseModulation != activeAudiogramMeasurementCondition.StimulusPulseModulation)
			{
				return false;
			}
			if (measCond.MaskingPulseModulation != activeAudiogramMeasurementCondition.MaskingPulseModulation)
			{
				return false;
			}
			if (measCond.StimulusPulseCycle != activeAudiogramMeasurementCondition.StimulusPulseCycle)
			{
				return false;
			}
			if (measCond.MaskingPulseCycle != activeAudiogramMeasurementCondition.MaskingPulseCycle)
			{
				return false;
			}
			if (measCond.StimulusAmplitudeModulation != activeAudiogramMeasurementCondition.StimulusAmplitudeModulation)
			{
				return false;
			}
			if (measCond.MaskingAmplitudeModulation != activeAudiogramMeasurementCondition.MaskingAmplitudeModulation)
			{
				return false;
			}
			if (measCond.StimulusFrequencyModulation != activeAudiogramMeasurementCondition.StimulusFrequencyModulation)
			{
				return false;
			}
			if (measCond.MaskingFrequencyModulation != activeAudiogramMeasurementCondition.MaskingFrequencyModulation)
			{
				return false;
			}
			if (measCond.StimulusOnTime != activeAudiogramMeasurementCondition.StimulusOnTime)
			{
				return false;
			}
			if (measCond.MaskingOnTime != activeAudiogramMeasurementCondition.MaskingOnTime)
			{
				return false;
			}
			if (measCond.StimulusOffTime != activeAudiogramMeasurementCondition.StimulusOffTime)
			{
				return false;
			}
			if (measCond.MaskingOffTime != activeAudiogramMeasurementCondition.MaskingOffTime)
			{
				return false;
			}
			if (measCond.StimulusSiSiParameter != activeAudiogramMeasurementCondition.StimulusSiSiParameter)
			{
				return false;
			}
			if (measCond.MaskingSiSiParameter != activeAudiogramMeasurementCondition.MaskingSiSiParameter)
			{
				return false;
			}
			if (measCond.StimulusTransducerType != activeAudiogramMeasurementCondition.StimulusTransducerType)
			{
				return false;
			}
			if (measCond.MaskingTransducerType != activeAudiogramMeasurementCondition.MaskingTransducerType)
			{
				return false;
			}
			if (measCond.StimulusTransducerCalibrationStandard != activeAudiogramMeasurementCondition.StimulusTransducerCalibrationStandard)
			{
				return false;
			}
			if (measCond.MaskingTransducerCalibrationStandard != activeAudiogramMeasurementCondition.MaskingTransducerCalibrationStandard)
			{
				return false;
			}
			if (measCond.StimulusdBWeighting != activeAudiogramMeasurementCondition.StimulusdBWeighting)
			{
				return false;
			}
			if (measCond.MaskingdBWeighting != activeAudiogramMeasurementCondition.MaskingdBWeighting)
			{
				return false;
			}
			if (measCond.HearingInstrument_1_Condition != activeAudiogramMeasurementCondition.HearingInstrument_1_Condition)
			{
				return false;
			}
			if (measCond.HearingInstrument_2_Condition != activeAudiogramMeasurementCondition.HearingInstrument_2_Condition)
			{
				return false;
			}
			if (measCond.SpeechThresholdType != activeAudiogramMeasurementCondition.SpeechThresholdType)
			{
				return false;
			}
			if (measCond.TransducerDescription != activeAudiogramMeasurementCondition.TransducerDescription)
			{
				return false;
			}
			if (measCond.HearingInstrumentDescription != activeAudiogramMeasurementCondition.HearingInstrumentDescription)
			{
				return false;
			}
			if (measCond.AuxiliaryParameterDescription != activeAudiogramMeasurementCondition.AuxiliaryParameterDescription)
			{
				return false;
			}
			if (measCond.WordListName != activeAudiogramMeasurementCondition.WordListName)
			{
				return false;
			}
			// Reached only when none of the comparisons above found a difference.
			return true;
		}


		/// <summary>
		/// Builds a fresh 13-entry list in property order, with every status psRegular and every
		/// raw value empty. The names must equal the property names exactly, since every lookup
		/// compares them with ==.
		/// </summary>
		private List<Tuple<string, TPointStatus, string>> GetNewStatusList()
		{
			return	new List<Tuple<string, TPointStatus, string>>(13)
				 {   new Tuple<string, TPointStatus, string>("Value125", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value250", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value500", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value750", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value1000", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value1500", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value2000", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value3000", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value4000", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value6000", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value8000", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value12000", TPointStatus.psRegular, string.Empty),
					 new Tuple<string, TPointStatus, string>("Value16000", TPointStatus.psRegular, string.Empty)
					};

		}

		
		/// <summary>
		/// Replaces the entry whose name matches with a new tuple holding the given status and the
		/// raw value text. Tuples are immutable, so the whole entry is swapped. Any status other
		/// than not-reachable or unmeasurable is stored as psRegular.
		/// </summary>
		private void AddStatusToList(string valueName, TPointStatus tStatus, string value)
		{
			// Placeholder only; it is overwritten by each entry the loop visits before the final
			// write.
			Tuple<string, TPointStatus, string> tuple = new Tuple<string, TPointStatus, string>(valueName, TPointStatus.psRegular, value);
			int nIndex = 0;
			// nIndex counts the entries passed before the match. If the name is missing, nIndex
			// ends equal to the list count and the indexed write below throws
			// ArgumentOutOfRangeException.
			foreach (Tuple<string, TPointStatus, string> tupel in _StatusList)
			{
				tuple = tupel;
				if (tuple.Item1 == valueName)
				{
					if (tStatus == TPointStatus.psNotReachable)
					{
						tuple = new Tuple<string, TPointStatus, string>(valueName, TPointStatus.psNotReachable, value);
					}
					else
					{
						if (tStatus == TPointStatus.psUnmeasurable)
						{
							tuple = new Tuple<string, TPointStatus, string>(valueName, TPointStatus.psUnmeasurable, value);
						}
						else
						{
							tuple = new Tuple<string, TPointStatus, string>(valueName, TPointStatus.psRegular, value);
						}
					}
					// Stops at the first match so that nIndex still points at that entry.
					break;
				}
				++nIndex;
			}

			// The list cannot be changed inside the foreach, so the replacement happens here after
			// the loop.
			_StatusList[nIndex] = tuple;
		}

		/// <summary>
		/// Returns the raw value stored for a property, scaled by 10 back to the stored intensity
		/// unit: "25" gives 250. An unknown name returns 0.
		/// </summary>
		private Int16 GetValueFromStatusList(string valueName)
		{
			Tuple<string, TPointStatus, string> tuple = new Tuple<string, TPointStatus, string>(valueName, TPointStatus.psRegular, string.Empty);
			Int16 nValue = 0;

			foreach (Tuple<string, TPointStatus, string> tupel in _StatusList)
			{
				tuple = tupel;
				if (tuple.Item1 == valueName)
				{
					int resultInt = 0;
					// Text that fails to parse, such as an empty raw value, leaves resultInt at 0,
					// which TryParse sets on failure. The result is then 0.
					if (int.TryParse(tuple.Item3, out resultInt))
					{
						resultInt = resultInt * 10;
					}
					// Results outside the Int16 range do not survive this cast intact, for example
					// a raw "4000" giving 40000.
					nValue = (Int16)resultInt;
					break;
				}
			}
			return nValue;
		}
		
		/// <summary>
		/// Overload that takes the status from the text itself through GetPointStatus instead of
		/// from a curve point. It stores the status with the value in the matching entry and
		/// returns it. The same missing-name rule as the other overload applies.
		/// </summary>
		private TPointStatus AddStatusToList(string valueName, string value)
		{
			TPointStatus tPointStatus = TPointStatus.psRegular;

			Tuple<string, TPointStatus, string> tuple = new Tuple<string, TPointStatus, string>(valueName, TPointStatus.psRegular, string.Empty);
			int nIndex = 0;
			foreach (Tuple<string, TPointStatus, string> tupel in _StatusList)
			{
				tuple = tupel;
				if (tuple.Item1 == valueName)
				{
					// "NR" stores psNotReachable and "UNM" stores psUnmeasurable. Numbers, empty
					// text and "-" all store psRegular.
					if (GetPointStatus(value) == TPointStatus.psNotReachable)
					{
						tuple = new Tuple<string, TPointStatus, string>(valueName, TPointStatus.psNotReachable, value);
						tPointStatus = tuple.Item2;
					}
					else
					{
						if (GetPointStatus(value) == TPointStatus.psUnmeasurable)
						{
							tuple = new Tuple<string, TPointStatus, string>(valueName, TPointStatus.psUnmeasurable, value);
							tPointStatus = tuple.Item2;
						}
						else
						{
							tuple = new Tuple<string, TPointStatus, string>(valueName, TPointStatus.psRegular, value);
							tPointStatus = tuple.Item2;
						}
					}
					break;
				}
				++nIndex;
			}

			// Written after the loop for the same reason as in the other overload.
			_StatusList[nIndex] = tuple;

			return tPointStatus;
		}
		

		/// <summary>
		/// Only the exact, case-sensitive markers "NR" and "UNM" are special. Any other text,
		/// including empty, "-" or a number, counts as psRegular.
		/// </summary>
		private TPointStatus GetPointStatus(string value)
		{
			switch(value)
			{
				case _NR:
					return TPointStatus.psNotReachable;
				case _UNM:
					return TPointStatus.psUnmeasurable;
				default:
					return TPointStatus.psRegular;
			}

		}

		/// <summary>
		/// Formats from a known status: not-reachable and unmeasurable replace the text with their
		/// marker, and any other status passes the text through unchanged.
		/// </summary>
		private string FormatValue(string value, TPointStatus tPointStatus)
		{
			ValidateValue(value);

			if (tPointStatus == TPointStatus.psNotReachable)
			{
				return _NR;
			}
			else
			{
				if (tPointStatus == TPointStatus.psUnmeasurable)
				{
					return _UNM;
				}
			}
			return value;
		}

		/// <summary>
		/// Called by every setter. The literal "NR" becomes empty. Otherwise the status entry for
		/// valueName decides: psNotReachable shows "NR", psUnmeasurable shows "UNM", and psRegular
		/// keeps the text. For example, after AddStatusToList("Value500", psNotReachable, "80"),
		/// assigning "80" to Value500 stores "NR", while "80" stays in the list for export.
		/// </summary>
		private string FormatValue(string value, string valueName)
		{
			ValidateValue(value);

			if (value == _NR)
			{
				return string.Empty;
			}
			
			Tuple<string, TPointStatus, string> tuple = null;
			// The loop does not break on a match. Since each name occurs once, at most one entry
			// can return early.
			foreach (Tuple<string, TPointStatus, string> tupel in _StatusList)
			{
				tuple = tupel;
				if (tuple.Item1 == valueName)
				{
					if (tuple.Item2 == TPointStatus.psNotReachable)
					{
						return _NR;
					}
					else
					{
						if (tuple.Item2 == TPointStatus.psUnmeasurable)
						{
							return _UNM;
						}
					}
				}
			}
			// Reached for psRegular entries, or when no entry carries valueName.
			return value;
		}
		#endregion METHODS

		#region Properties

		/// <summary>
		/// DisplayName supplies the column header that GetPropertyDisplayName returns.
		/// </summary>
		[DisplayName("125")]
		public string Value125 
		{ 
			get { return _Value125; } 
			set
			{
				// Only this setter skips an unchanged assignment. The other setters reformat and
				// raise PropertyChanged on every assignment.
				if (_Value125 != value)
				{
					// The sentinel clears the cell. Any other text goes through FormatValue, so
					// the stored text can differ from the assigned text.
					if (value != NoMessure)
					{
						_Value125 = FormatValue(value, "Value125");
					}
					else
					{
						_Value125 = string.Empty;
					}
					OnPropertyChanged("Value125");
				}
			}
		 }

		[DisplayName("250")]
		public string Value250 
		{
			get { return _Value250; }
			set
			{
				// Same sentinel and FormatValue handling as Value125, without the equality check.
				if (value != NoMessure)
				{
					_Value250 = FormatValue(value, "Value250");
				}
				else
				{
					_Value250 = string.Empty;
				}
				// Raised even when the stored text did not change.
				OnPropertyChanged("Value250");
			}
		 }

		[DisplayName("500")]
		public string Value500 
		{
			get { return _Value500; }
			set
			{
				if (value != NoMessure)
				{
					_Value500 = FormatValue(value, "Value500");
				}
				else
				{
					_Value500 = string.Empty;
				}
				OnPropertyChanged("Value500");
			}
		 }

		[DisplayName("750")]
		public string Value750 
		{
			get { return _Value750; }
			set
			{
				if (value != NoMessure)
				{
					_Value750 = FormatValue(value, "Value750");
				}
				else
				{
					_Value750 = string.Empty;
				}
				OnPropertyChanged("Value750");
			}
		 }


		/// <summary>
		/// Headers abbreviate thousands as K. The property name still spells out the full
		/// frequency, and it is the key into the status list.
		/// </summary>
		[DisplayName("1K")]
		public string Value1000 
		{
			get { return _Value1000; }
			set
			{
				if (value != NoMessure)
				{
					_Value1000 = FormatValue(value, "Value1000");
				}
				else
				{
					_Value1000 = string.Empty;
				}
				OnPropertyChanged("Value1000");
			}
		 }


		[DisplayName("1.5K")]
		public string Value1500 
		{
			get { return _Value1500; }
			set
			{
				if (value != NoMessure)
				{
					_Value1500 = FormatValue(value, "Value1500");
				}
				else
				{
					_Value1500 = string.Empty;
				}
				OnPropertyChanged("Value1500");
			}
		 }
		
		[DisplayName("2K")]
		public string Value2000 
		{
			get { return _Value2000; }
			set
			{
				if (value != NoMessure)
				{
					_Value2000 = FormatValue(value, "Value2000");
				}
				else
				{
					_Value2000 = string.Empty;
				}
				OnPropertyChanged("Value2000");
			}
		 }

		[DisplayName("3K")]
		public string Value3000 
		{
			get { return _Value3000; }
			set
			{
				if (value != NoMessure)
				{
					_Value3000 = FormatValue(value, "Value3000");
				}
				else
				{
					_Value3000 = string.Empty;
				}
				OnPropertyChanged("Value3000");
			}
		 }

		[DisplayName("4K")]
		public string Value4000 
		{
			get { return _Value4000; }
			set
			{
				if (value != NoMessure)
				{
					_Value4000 = FormatValue(value, "Value4000");
				}
				else
				{
					_Value4000 = string.Empty;
				}
				OnPropertyChanged("Value4000");
			}
		 }


		[DisplayName("6K")]
		public string Value6000 
		{
			get { return _Value6000; }
			set
			{
				if (value != NoMessure)
				{
					_Value6000 = FormatValue(value, "Value6000");
				}
				else
				{
					_Value6000 = string.Empty;
				}
				OnPropertyChanged("Value6000");
			}
		 }


		[DisplayName("8K")]
		public string Value8000 
		{
			get { return _Value8000; }
			set
			{
				if (value != NoMessure)
				{
					_Value8000 = FormatValue(value, "Value8000");
				}
				else
				{
					_Value8000 = string.Empty;
				}
				OnPropertyChanged("Value8000");
			}
		 }

		[DisplayName("12K")]
		public string Value12000 
		{ 
			get { return _Value12000; }
			set
			{
				if (value != NoMessure)
				{
					_Value12000 = FormatValue(value, "Value12000");
				}
				else
				{
					_Value12000 = string.Empty;
				}
				OnPropertyChanged("Value12000");
			}
		 }

		[DisplayName("16K")]
		public string Value16000 
		{
			get { return _Value16000; }
			set
			{
				if (value != NoMessure)
				{
					_Value16000 = FormatValue(value, "Value16000");
				}
				else
				{
					_Value16000 = string.Empty;
				}
				OnPropertyChanged("Value16000");
			}
		 }

		#endregion Properties

		
		#region Methods
		
		/// <summary>
		/// Returns a TTonePoint array containing the values which were set in the EditDataControl.
		/// </summary>
		public TTonePoint[] GetPropertiesAsTTonePoints(TestDataTypeEnum testDataType)
		{
            // Fixed length of 24. At most 13 slots receive measured points, packed from index 0 in
            // ascending frequency order, and the rest are padded at the end.
            TTonePoint[] retVal = new TTonePoint[24];
            TTonePoint point = new TTonePoint();
            point.SetDefault();

            // nIndex advances only for exported frequencies, so a slot's position does not
            // identify its frequency; Freq1 does.
            int nIndex = 0;

			//125Hz
			if (Value125 != NoMessure &&  Value125 !=  string.Empty && Value125 != "-")
			{
                // A frequency is exported only when its text is not the sentinel, not empty and
                // not "-".
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                // Freq1 starts at 0 and gets the real frequency on the regular path only for one
                // of the four recognised test data types, so any other type yields regular points
                // with frequency 0.
                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;

                // The status comes from the displayed text: "NR" or "UNM" mark the point, and a
                // number marks it regular.
                retVal[nIndex].Status = GetPointStatus(Value125);
                // Not-reachable and unmeasurable points show "NR" and "UNM", so their intensity comes
                // from the raw value kept in _StatusList rather than from the displayed text.
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					// Parsing the display text and scaling by 10 restores the stored unit, so "25"
					// becomes 250. Non-numeric text other than the two markers makes Int32.Parse
					// throw FormatException.
					value = Int32.Parse(Value125) * 10;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 125;
                        // Stimulus data goes to Intensity1 and masking data to Intensity2. The
                        // other intensity keeps whatever SetDefault gave it.
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 125;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
                    // Not-reachable and unmeasurable points get their frequency whatever the test
                    // data type.
                    retVal[nIndex].Freq1 = 125;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        // Returns the raw intensity recorded for this frequency, already
                        // multiplied by 10. It is 0 when the entry holds no parseable value.
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value125");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value125");
					}
				}
                ++nIndex;
            }

            //250 Hz
			if (Value250 != NoMessure && Value250 != string.Empty && (Value250 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;

                // Each following block repeats the 125 Hz steps with its own frequency and status
                // key, so a change to one block must be made in all 13.
                retVal[nIndex].Status = GetPointStatus(Value250);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value250) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 250;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
						retVal[nIndex].Freq1 = 250;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
                    retVal[nIndex].Freq1 = 250;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value250");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value250");
					}
				}
                ++nIndex;
            }

            //500 Hz
			if (Value500 != NoMessure && Value500 != string.Empty && (Value500 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;
				
                retVal[nIndex].Status = GetPointStatus(Value500);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value500) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 500;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 500;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 500;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value500");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value500");
					}
				}
                ++nIndex;
            }

            //750 Hz
			if (Value750 != NoMessure && Value750 != string.Empty && (Value750 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;

				retVal[nIndex].Status = GetPointStatus(Value750);
				if (retVal[nIndex].Status  == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value750) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 750;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 750;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 750;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
						retVal[nIndex].Intensity1 = GetValueFromStatusList("Value750");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
						retVal[nIndex].Intensity2 = GetValueFromStatusList("Value750");
					}
				}
                ++nIndex;
            }

            //1000 Hz
			if (Value1000 != NoMessure && Value1000 != string.Empty && (Value1000 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;
				
                retVal[nIndex].Status = GetPointStatus(Value1000);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value1000) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
						retVal[nIndex].Freq1 = 1000;
						retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 1000;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 1000;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value1000");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value1000");
					}
				}
                ++nIndex;
            }

            //1500 Hz
			if (Value1500 != NoMessure && Value1500 != string.Empty && (Value1500 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;
				
                retVal[nIndex].Status = GetPointStatus(Value1500);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value1500) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 1500;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 1500;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 1500;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value1500");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value1500");
					}
				}
                ++nIndex;
            }

            //2000 Hz
			if (Value2000 != NoMessure && Value2000 != string.Empty && (Value2000 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;
				
                retVal[nIndex].Status = GetPointStatus(Value2000);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value2000) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 2000;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 2000;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 2000;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value2000");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value2000");
					}
				}
                ++nIndex;
            }

            //3000 Hz
			if (Value3000 != NoMessure && Value3000 != string.Empty && (Value3000 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;

                retVal[nIndex].Status = GetPointStatus(Value3000);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value3000) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 3000;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 3000;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 3000;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value3000");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value3000");
					}
				}
                ++nIndex;
            }

            //4000 Hz
			if (Value4000 !=NoMessure &&  Value4000 !=  string.Empty && (Value4000 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;

                retVal[nIndex].Status = GetPointStatus(Value4000);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value4000) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 4000;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 4000;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 4000;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value4000");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value4000");
					}
				}
                ++nIndex;
            }

            //6000 Hz
			if (Value6000 != NoMessure && Value6000 != string.Empty && (Value6000 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;
				
                retVal[nIndex].Status = GetPointStatus(Value6000);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value6000) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 6000;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 6000;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 6000;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value6000");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value6000");
					}
				}
                ++nIndex;
            }

            //8000 Hz
			if (Value8000 != NoMessure && Value8000 != string.Empty && (Value8000 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;

                retVal[nIndex].Status = GetPointStatus(Value8000);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value8000) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 8000;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 8000;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 8000;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value8000");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value8000");
					}
				}
                ++nIndex;
            }

            //12000 Hz
			if (Value12000 != NoMessure && Value12000 != string.Empty && (Value12000 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;
				
                retVal[nIndex].Status = GetPointStatus(Value12000);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value12000) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 12000;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 12000;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 12000;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value12000");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value12000");
					}
				}
                ++nIndex;
            }

            //16000 Hz
			if (Value16000 != NoMessure && Value16000 != string.Empty && (Value16000 != "-"))
			{
                retVal[nIndex] = new TTonePoint();
                retVal[nIndex].SetDefault();

                retVal[nIndex].Freq1 = 0;
                retVal[nIndex].Freq2 = 0;

                retVal[nIndex].Status = GetPointStatus(Value16000);
                if (retVal[nIndex].Status == TPointStatus.psRegular)
				{
					int value = 0;
					value = Int32.Parse(Value16000) * 10;

					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Freq1 = 16000;
                        retVal[nIndex].Intensity1 = (Int16)value;
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Freq1 = 16000;
                        retVal[nIndex].Intensity2 = (Int16)value;
					}
				}
				else
				{
					retVal[nIndex].Freq1 = 16000;
					if ((testDataType == TestDataTypeEnum.StimulusRight) || (testDataType == TestDataTypeEnum.StimulusLeft))
					{
                        retVal[nIndex].Intensity1 = GetValueFromStatusList("Value16000");
					}
					if ((testDataType == TestDataTypeEnum.MaskingRight) || (testDataType == TestDataTypeEnum.MaskingLeft))
					{
                        retVal[nIndex].Intensity2 = GetValueFromStatusList("Value16000");
					}
				}
                ++nIndex;
            }

			// Pads every unused slot with audconstants.UndefInt for both frequencies and both
			// intensities, with psRegular status, so no slot of the returned array is null.
			for (int i = nIndex; i < retVal.Length; ++i)
			{
                retVal[i] = new TTonePoint();
                retVal[i].Freq1 = audconstants.UndefInt;
                retVal[i].Freq2 = audconstants.UndefInt;
                retVal[i].Status = TPointStatus.psRegular;
			
                retVal[i].Intensity1 = audconstants.UndefInt;
                retVal[i].Intensity2 = audconstants.UndefInt;
                
			}

            // For example, with only 500 Hz and 2 kHz filled, slots 0 and 1 carry those points and
            // slots 2 to 23 are padding.
            return retVal;

		}

		/// <summary>
		/// Resolves the DisplayName attribute for a grid column from either a PropertyDescriptor or
		/// a PropertyInfo, returning "1K" for Value1000, for example. It returns null for any other
		/// object, or when the property has no non-default DisplayName. Being static, it needs no
		/// view model instance.
		/// </summary>
		public static string GetPropertyDisplayName(object descriptor)
		{
			PropertyDescriptor pd = descriptor as PropertyDescriptor;

			if (pd != null)
			{
				// Check for DisplayName attribute and set the column header accordingly
				DisplayNameAttribute displayName = pd.Attributes[typeof(DisplayNameAttribute)] as DisplayNameAttribute;

				// Skips the DisplayNameAttribute.Default instance, which carries no header text.
				if (displayName != null && displayName != DisplayNameAttribute.Default)
				{
					return displayName.DisplayName;
				}

			}
			else
			{
				PropertyInfo pi = descriptor as PropertyInfo;

				if (pi != null)
				{
					// Check for DisplayName attribute and set the column header accordingly
					foreach (Object attribute in pi.GetCustomAttributes(typeof(DisplayNameAttribute), true))
					{
						// The inherit flag passed above also lets an attribute declared on an
						// overridden base property count. The first usable attribute wins.
						DisplayNameAttribute displayName = attribute as DisplayNameAttribute;

						if (displayName != null && displayName != DisplayNameAttribute.Default)
						{
							return displayName.DisplayName;
						}
					}
				}
			}
			// If no attribute was found, there is no display name.
			return null;
		}


        /// <summary>
        /// Pushes a value picked on the chart into that frequency's property, where it is formatted
        /// and PropertyChanged is raised. i is in display units, so 35 becomes "35" and later
        /// exports as 350. A key that is not one of the 13 frequencies is ignored.
        /// </summary>
        public void SetValueFromChart(int key, int i)
		{
            String value = Convert.ToString(i);

			// If the status entry for that frequency is not-reachable or unmeasurable, FormatValue
			// keeps showing the marker instead of the new number, because this path does not
			// update _StatusList.
			switch(key)
			{
				case 125:
					Value125 = value;
					break;
                case 250:
					Value250 = value;
					break;
                case 500:
					Value500 = value;
					break;
                case 750:
					Value750 = value;
					break;
                case 1000:
					Value1000 = value;
					break;
                case 1500:
					Value1500 = value;
					break;
                case 2000:
					Value2000 = value;
					break;
                case 3000:
					Value3000 = value;
					break;
                case 4000:
					Value4000 = value;
					break;
                case 6000:
					Value6000 = value;
					break;
                case 8000:
					Value8000 = value;
					break;
                case 12000:
					Value12000 = value;
					break;
                case 16000:
					Value16000 = value;
					break;
			}
		}

		public static void ValidateValue(string valueText)
		{
			
		}

		#endregion Methods
	}
}
