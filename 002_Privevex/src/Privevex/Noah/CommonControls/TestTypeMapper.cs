/*
 * Builds the option lists, as SettingsValueModel collections, that UI controls bind to for test
 * types, transducer actions, phones, words, aided conditions and line styles. The test-type lists
 * are built once, in the constructor, and held in a dictionary keyed by category string. Every
 * getter for those lists returns the same shared collection instance, so a change one caller makes
 * is seen by all the others. The remaining getters build a new collection on each call. Most
 * display names come from Translator, so the visible text depends on the current translation
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Privevex.Noah.CommonControls
{
    public class TestTypeMapper
    {
        /// <summary>
        /// Used only by GetWordsList, to pick which language's table of contents is scanned.
        /// </summary>
        readonly int _languageID;
        /// <summary>
        /// Filled once by InitTestDictionary, keyed by the five TESTTYPE_ strings; its collections
        /// are handed out directly rather than copied.
        /// </summary>
        Dictionary<string, ObservableCollection<SettingsValueModel>> _testDictionary;

        public TestTypeMapper(int languageID)
        {
            _languageID = languageID;
            // Must run in the constructor: every test-type getter indexes _testDictionary, which
            // stays null until this call.
            InitTestDictionary();
        }

        void InitTestDictionary()
        {
            ObservableCollection<SettingsValueModel> tests_pta = new ObservableCollection<SettingsValueModel>();
            ObservableCollection<SettingsValueModel> tests_ha = new ObservableCollection<SettingsValueModel>();
            ObservableCollection<SettingsValueModel> tests_thresh = new ObservableCollection<SettingsValueModel>();
            ObservableCollection<SettingsValueModel> tests_speech = new ObservableCollection<SettingsValueModel>();
            ObservableCollection<SettingsValueModel> tests_tone = new ObservableCollection<SettingsValueModel>();

            // Each entry pairs a resource ID string with a settings-value instance. GetTestType
            // throws if the instance's class is not known to BasicTestType, so a single unmapped
            // class makes the whole constructor fail.
            tests_pta.Add(GetTestType("450", new Freq_BoneThreshold()));
            tests_pta.Add(GetTestType("451", new Freq_BoneThresholdMaskedTo2()));
            tests_pta.Add(GetTestType("452", new Freq_BoneThresholdMaskedTo1()));
            tests_pta.Add(GetTestType("453", new Freq_BoneThresholdMaskedFrom1()));

            tests_ha.Add(GetTestType("454", new Freq_VBoneThreshold()));
            tests_ha.Add(GetTestType("455", new Freq_BoneThresholdMaskedFrom2()));
            tests_ha.Add(GetTestType("456", new Freq_BoneMCLAt1000Hz()));
            tests_ha.Add(GetTestType("738", new Dual_BoneThreshold2Ch()));
            tests_ha.Add(GetTestType("448", new Freq_FreeFieldThreshold()));

            tests_tone.Add(GetTestType("0", new UCL_Binaural()));
            tests_tone.Add(GetTestType("1", new UCL_Left()));
            tests_tone.Add(GetTestType("2", new UCL_Right()));
            tests_tone.Add(GetTestType("129", new DyAd_Binaural()));
            tests_tone.Add(GetTestType("130", new DyAd_Left()));
            tests_tone.Add(GetTestType("131", new DyAd_Right()));
            tests_tone.Add(GetTestType("132", new LineBalance()));
            tests_tone.Add(GetTestType("133", new Loudness()));
            tests_tone.Add(GetTestType("134", new ReactionTime()));
            tests_tone.Add(GetTestType("135", new AbbreviatedProfileOfHearing()));
            tests_tone.Add(GetTestType("136", new ProfileOfHearing()));
            tests_tone.Add(GetTestType("578", new MinimalMasking()));
            tests_tone.Add(GetTestType("591", new MCL_UCLTimeIntensity()));
            tests_tone.Add(GetTestType("592", new MLLTimeIntensity()));
            // Lists keep insertion order, so ID 594 is shown before 593.
            tests_tone.Add(GetTestType("594", new XWA()));
            tests_tone.Add(GetTestType("593", new MCL_UCL_XWA_MLL()));
            tests_tone.Add(GetTestType("596", new TemporalIntegration_PK()));

            tests_thresh.Add(GetTestType("10", new Thresh_Binaural()));
            tests_thresh.Add(GetTestType("11", new Thresh_Left()));
            tests_thresh.Add(GetTestType("12", new Thresh_Right()));
            tests_thresh.Add(GetTestType("125", new Thresh_Free_Field()));
            tests_thresh.Add(GetTestType("587", new Thresh_AidedBinaural()));
            tests_thresh.Add(GetTestType("589", new Thresh_AidedBinaural_MultiChannel()));
            tests_thresh.Add(GetTestType("590", new Thresh_AidedBinaural_MultiChannel_23()));

            tests_speech.Add(GetTestType("15", new SL_TESTTYPE_SPEECHRECOGNITIONAWAREBINAURAL()));
            tests_speech.Add(GetTestType("17", new SL_TESTTYPE_SPEECHRECOGNITIONAWARELEFT()));
            tests_speech.Add(GetTestType("19", new SL_TESTTYPE_SPEECHRECOGNITIONAWARERIGHT()));
            tests_speech.Add(GetTestType("124", new SL_TESTTYPE_SPEECHRECOGNITION()));
            tests_speech.Add(GetTestType("126", new SL_TESTTYPE_FREE_FIELD_SPEECHRECOGNITION()));
            tests_speech.Add(GetTestType("137", new SL_TESTTYPE_FREE_FIELD_SPEECHRECOGNITION()));

            // These keys are the only values GetTransducerTypes accepts; any other string fails
            // there.
            _testDictionary = new Dictionary<string, ObservableCollection<SettingsValueModel>>
            {
                {"TESTTYPE_PTA", tests_pta },
                {"TESTTYPE_HA", tests_ha },
                {"TESTTYPE_THRESH", tests_thresh },
                {"TESTTYPE_SPEECH", tests_speech },
                {"TESTTYPE_TONE", tests_tone },
            };
        }

        /// <summary>
        /// The display name is found in three steps: the runtime class name is looked up in
        /// BasicTestType.AllTestNames, the resulting test name is parsed as a
        /// BasicFunctionAreaType, and that enum name is translated in the General category. If
        /// either the lookup or the parse fails, NotImplementedException is thrown, carrying the
        /// class name.
        /// </summary>
        SettingsValueModel GetTestType(string resourceID, ISettingsValue settingsValue)
        {
            if (BasicTestType.AllTestNames.TryGetValue(settingsValue.GetType().Name, out var testName))
            {
                if (Enum.TryParse<BasicTestType.BasicFunctionAreaType>(testName, out var bType))
                {
                    var translatedName = Translator.GetTranslation(bType.ToString(), Translator.Category.General);
                    SettingsValueModel svm = new SettingsValueModel(resourceID, settingsValue, translatedName);

                    return svm;
                }
            }

            throw new NotImplementedException(settingsValue.GetType().Name);
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown key; a known key returns the
        /// shared collection itself.
        /// </summary>
        public ObservableCollection<SettingsValueModel> GetTransducerTypes(string testType)
        {
            return _testDictionary[testType];
        }

        public ObservableCollection<SettingsValueModel> GetActionTypes()
        {
            ObservableCollection<SettingsValueModel> actionTypes = new ObservableCollection<SettingsValueModel>();

            // A Tone is cast to TransducerManipulatorType only to read its Action map, whose Key
            // is a name and whose Value is a keyword code.
            var tmType = (TransducerManipulatorType)new Tone();

            foreach (var x in tmType.Action)
            {
                string translatedName;
                try
                {
                    // The code is turned into its keyword_Code enum name and the prefix is
                    // stripped, so a name of the form keyword_Code_TransducerAction_Foo becomes
                    // Foo before translation. If the value has no enum name, GetName returns null
                    // and Replace throws, and the catch then falls back to the map key. Any
                    // exception from Translator falls back the same way.
                    var enumStr = Enum.GetName(typeof(Common.Keys.keyword_Code), x.Value)
                        .Replace("keyword_Code_TransducerAction_", "");
                    translatedName = Translator.GetTranslation(enumStr,
                        Translator.Category.TransducerVoice);
                }
                catch (Exception)
                {
                    translatedName = x.Key;
                }

                // The ID is the numeric code as text, and every action entry gets its own new
                // Freq_ResultValue.
                SettingsValueModel actionType = new SettingsValueModel(x.Value.ToString(),new Freq_ResultValue(), translatedName);
                actionTypes.Add(actionType);
            }

            return actionTypes;
        }

        public ObservableCollection<SettingsValueModel> GetPhones()
        {
            ObservableCollection<SettingsValueModel> dPhones = new ObservableCollection<SettingsValueModel>();

            // One aFreq_Tone instance is shared by every phone entry; the cast exposes its
            // ToneType values, each of which supplies an ID and a Name.
            ISettingsValue dPhone = new aFreq_Tone();

            foreach (var x in (SettingEnum<aFreq_Tone.ToneType>)dPhone)
            {
                var translatedName = Translator.GetTranslation(x.Name, Translator.Category.General);
                SettingsValueModel ttType = new SettingsValueModel(x.ID, dPhone, translatedName);
                dPhones.Add(ttType);
            }

            return dPhones;
        }

        /// <summary>
        /// Returns all words in selected language that are of the type "Word"
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<SettingsValueModel> GetWordsList()
        {
            ObservableCollection<SettingsValueModel> words = new ObservableCollection<SettingsValueModel>();

            var wd = new Freq_WordCreationState();

            // The callback runs once for each TOC entry of _languageID. Only entries whose type
            // name, upper-cased, equals WORD are kept, and their group name becomes the display
            // text.
            wd.IterateTocByID(_languageID, wd, new Callback_Function_Toc((n, t) => {
                if (t.Type.GetName().ToUpper() == "WORD")
                {
                    words.Add(new SettingsValueModel(n.ToKey(), n, t.GetGroupName()));
                }
                return new Callback_Status();
            }));

            //remove phoneme(dummy) info from list as there is no transducer recording for those words
            var phonemes = words.Where(w => w.GroupName.Contains(Constants.TYPE_PHONEME)).ToList();
            foreach (var dummy in phonemes)
            {
                // Remove drops the matched items, taken from words itself, one at a time.
                words.Remove(dummy);
            }
            return words;
        }

        public ObservableCollection<SettingsValueModel> GetToneTestTypes()
        {
            // The same instance that GetTransducerTypes returns for TESTTYPE_TONE.
            return _testDictionary["TESTTYPE_TONE"];
        }

        public ObservableCollection<SettingsValueModel> GetSpeechTestTypes()
        {
            // The same instance that GetTransducerTypes returns for TESTTYPE_SPEECH.
            return _testDictionary["TESTTYPE_SPEECH"];
        }

        public ObservableCollection<SettingsValueModel> GetAidedConditions()
        {
            ObservableCollection<SettingsValueModel> aidedConditions = new ObservableCollection<SettingsValueModel>();

            // One Freq_TransducerAidedCondition instance is shared by all 32 entries.
            var aa = new Freq_TransducerAidedCondition();
            // Always yields exactly 32 entries with IDs "0" to "31". Only IDs 0 to 5 get a name,
            // and those names are not passed through Translator; IDs 6 to 31 all get the same
            // placeholder text.
            for (int i = 0; i < 32; i++)
            {
                SettingsValueModel svm;

                switch (i)
                {
                    case 0: svm = new SettingsValueModel("0", aa, "HearingAid"); break;
                    case 1: svm = new SettingsValueModel("1", aa, "FM"); break;
                    case 2: svm = new SettingsValueModel("2", aa, "BCHearingAid"); break;
                    case 3: svm = new SettingsValueModel("3", aa, "Transmitter"); break;
                    case 4: svm = new SettingsValueModel("4", aa, "LVA"); break;
                    case 5: svm = new SettingsValueModel("5", aa, "ChannelJoin2"); break;
                    default: svm = new SettingsValueModel(i.ToString(), aa, "NotImplemented!RandomText"); break;
                }

                aidedConditions.Add(svm);
            }

            return aidedConditions;
        }

        public ObservableCollection<TestLineStyle> GetLines()
        {
            ObservableCollection<TestLineStyle> lineStyles = new ObservableCollection<TestLineStyle>();

            // Values go to StrokeDashArray, in units of the stroke thickness. The first entry has
            // thickness 0 with "3 0", so it draws no visible line. "0 0" gives a solid stroke at
            // thickness 1, 5 and 8.
            lineStyles.Add(GetLine(0, DoubleCollection.Parse("3 0")));
            lineStyles.Add(GetLine(1, DoubleCollection.Parse("2 2")));
            lineStyles.Add(GetLine(1, DoubleCollection.Parse("0 0")));
            lineStyles.Add(GetLine(1, DoubleCollection.Parse("1 1")));
            lineStyles.Add(GetLine(1, DoubleCollection.Parse("2 3")));
            lineStyles.Add(GetLine(5, DoubleCollection.Parse("0 0")));
            lineStyles.Add(GetLine(8, DoubleCollection.Parse("0 0")));

            return lineStyles;
        }

        /// <summary>
        /// Thickness is stored as given, and the dash values are scaled by it when the line is
        /// drawn, as WPF does for StrokeDashArray.
        /// </summary>
        TestLineStyle GetLine(int thickness, DoubleCollection dashArray)
        {
            return new TestLineStyle() { StrokeThickness = thickness, StrokeDashArray = dashArray };
        }

        /// <summary>
        /// Maps a test type that uses its own settingsvalue type and makes the corresponding basic test type
        /// </summary>
        /// <param name="testType">Test type</param>
        /// <returns>Basic test type with empty description, which is acceptable for a code comparison</returns>
        public aBasicTestType GetBasicTestTypeOfMappedTest(aBasicTestType testType)
        {
            // A CustomSettingsTypeTest is asked for its basic type and is given this mapper to
            // work with. The result is cast back to aBasicTestType, which throws
            // InvalidCastException if the returned object is of another type. Every other test
            // type is returned unchanged.
            if (testType is CustomSettingsTypeTest bdfType)
            {
                return (aBasicTestType)bdfType.GetBasicTestTypeOfMappedTest(this);
            }

            return testType;
        }
    }
}
