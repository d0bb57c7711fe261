/*
 * Unit tests of the audiogram controls library build tone and speech curves in a fresh in-memory
 * session and check what the library makes of them. They cover locale marker and legend lookup,
 * sorting points into test types, the test data grid's text values and its round trip back to
 * stored points, pure-tone averages, profiles and localized texts. ToneCurve is the shared helper
 * that fills a curve point by point and adds it to the session.
 */
using System;
using System.Linq;
using System.Reflection;
using AudiogramModuleControlsLibrary.Model;
using Privevex.Noah.CommonControls;
using Privevex.Noah.NoahObjects4DataStandards;
using Xunit;

namespace Audiogram.Tests
{
    public class AudiogramTests
    {
        /// <summary>
        /// Fills the first points of a new curve in tuple order and adds it to the session. A
        /// negative maskLevel leaves the point's masking fields as the new curve has them; any
        /// other value sets Freq2 to 0 and Intensity2 to that level.
        /// </summary>
        private static TToneTHRAudiogram ToneCurve(TAudioSession200 session, TSignalOutput output, params (short freq, short level, TPointStatus status, short maskLevel)[] points)
        {
            var curve = new TToneTHRAudiogram();
            curve.MeasCond.StimulusSignalOutput = output;
            for (int i = 0; i < points.Length; i++)
            {
                curve.Curve[i].Freq1 = points[i].freq;
                curve.Curve[i].Intensity1 = points[i].level;
                curve.Curve[i].Status = points[i].status;
                if (points[i].maskLevel >= 0)
                {
                    curve.Curve[i].Freq2 = 0;
                    curve.Curve[i].Intensity2 = points[i].maskLevel;
                }
            }
            session.ToneTHRAudiogram.Add(curve);
            return curve;
        }

        [Fact]
        public void LocaleMapperGivesMarkerAndLegendPerLocaleAndRefusesUndefinedTest()
        {
            var mapper = LocaleMapper.Instance;
            Assert.Equal(CurveMarkers.AC_Right_Unmasked_200, mapper.LookupActualMarkerForLocale(ComplexTestType.AC_Right_Unmasked_Response, 1033));
            Assert.Equal(CurveMarkers.Symbol083, mapper.LookupActualMarkerForLocale(ComplexTestType.AC_Right_Unmasked_Response, 1031));
            Assert.Equal(TestTypeText.AC_Response, mapper.LookupActualLegendTextForLocale(ComplexTestType.AC_Right_Unmasked_Response, 1031));
            // 2057 is mapped to set 0, and a locale without a set uses set 0 as well.
            Assert.Equal(CurveMarkers.AC_Right_Masked_Response_126, mapper.LookupActualMarkerForLocale(ComplexTestType.BC_Left_Unmasked_Response, 2057));
            Assert.Equal(CurveMarkers.AC_Right_Masked_Response_126, mapper.LookupActualMarkerForLocale(ComplexTestType.BC_Left_Unmasked_Response, 9999));

            // A test type can be defined for one locale and not for another; for an undefined one,
            // both lookups are expected to give the None values rather than throw.
            Assert.True(mapper.IsTestDefinedForLocale(ComplexTestType.AC_Bin_Unmasked_Response, 1033));
            Assert.False(mapper.IsTestDefinedForLocale(ComplexTestType.AC_Bin_Unmasked_Response, 1031));
            Assert.Equal(CurveMarkers.None, mapper.LookupActualMarkerForLocale(ComplexTestType.AC_Bin_Unmasked_Response, 1031));
            Assert.Equal(TestTypeText.None, mapper.LookupActualLegendTextForLocale(ComplexTestType.AC_Bin_Unmasked_Response, 1031));
        }

        [Fact]
        public void AudiogramCurvesSortsSessionPointsIntoTestTypes()
        {
            var session = new TAudioSession200();
            ToneCurve(session, TSignalOutput.RightPhone,
                (1000, 350, TPointStatus.psRegular, -1),
                (2000, 600, TPointStatus.psNotReachable, 400),
                (12000, 1250, TPointStatus.psRegular, -1));
            ToneCurve(session, TSignalOutput.LeftBone, (500, 200, TPointStatus.psUnmeasurable, -1));
            // This curve has an Unknown output and is expected to be left out, so only two tone
            // sets result: right air and left bone.
            ToneCurve(session, TSignalOutput.Unknown, (500, 200, TPointStatus.psRegular, -1));
            var speech = new TSpeechDLAudiogram();
            speech.MeasCond.StimulusSignalOutput = TSignalOutput.LeftPhone;
            speech.MeasCond.HearingInstrument_1_Condition = THICondition.Aided;
            speech.Curve[0].Intensity1 = 500;
            speech.Curve[0].ScorePct = 8000;
            session.SpeechDLAudiogram.Add(speech);

            // The constructor does all the sorting from the session, so the fields read below are
            // already filled.
            var curves = new AudiogramCurves(session);

            Assert.Equal(2, curves.meassurements.Count);
            var right = curves.meassurements[0];
            Assert.Equal(Ear.Right, right.ear);
            Assert.Equal(new[] { 1000, 2000, 12000 }, right.Meassurements.Keys.ToArray());
            // The stored level 350 is read back as 35, one tenth of it.
            Assert.Equal(35, right.Meassurements[1000].Key);
            Assert.Equal(ComplexTestType.AC_Right_Unmasked_Response, right.Meassurements[1000].Value);
            // A not-reachable point that carries a mask level becomes the masked no-response type
            // for that ear.
            Assert.Equal(ComplexTestType.AC_Right_Masked_Noresponse, right.Meassurements[2000].Value);
            Assert.Equal(ComplexTestType.BC_Left_Unmasked_Unmeasureable, curves.meassurements[1].Meassurements[500].Value);
            // Both flags come from the 12000 Hz point: its frequency is above 8 kHz and its level
            // 1250, read as 125, is above 120 dB.
            Assert.True(curves.bHasMeassuremtsAbove8K);
            Assert.True(curves.bHasMeassuremtsAbove120Db);

            // A left-phone speech curve with an aided first instrument becomes the left aided
            // speech type, keyed by level 50 from its intensity 500.
            var words = Assert.Single(curves.speechmeassurements);
            Assert.Equal(Ear.Left, words.ear);
            Assert.Equal(20, words.Meassurements[50].Key);
            Assert.Equal(ComplexTestType.Speech_Left_SDa_Response, words.Meassurements[50].Value);
        }

        [Fact]
        public void TestDataGridTurnsStoredPointsIntoValuesAndBack()
        {
            var session = new TAudioSession200();
            ToneCurve(session, TSignalOutput.RightPhone,
                (1000, 350, TPointStatus.psRegular, -1),
                (2000, 600, TPointStatus.psNotReachable, -1),
                (3000, 700, TPointStatus.psUnmeasurable, -1));
            var grid = new AudiogramModuleTestDataControlViewModel(session, session.ToneTHRAudiogram[0].MeasCond, TestDataTypeEnum.StimulusRight, ComplexTestType.AC_Right_Unmasked_Response);
            // Each point's status picks the text: regular gives the level, not-reachable gives NR
            // and unmeasurable gives UNM.
            Assert.Equal("35", grid.Value1000);
            Assert.Equal("NR", grid.Value2000);
            Assert.Equal("UNM", grid.Value3000);
            grid.SetValueFromChart(4000, 45);

            TTonePoint[] points = grid.GetPropertiesAsTTonePoints(TestDataTypeEnum.StimulusRight);

            // The grid always hands back 24 points. After the four filled slots, the next carries
            // Freq1 -32767, and the chart value 45 at 4000 Hz comes back as 450 with regular
            // status.
            Assert.Equal(24, points.Length);
            Assert.Equal(new short[] { 1000, 2000, 3000, 4000, -32767 }, points.Take(5).Select(p => p.Freq1).ToArray());
            Assert.Equal(new short[] { 350, 600, 700, 450 }, points.Take(4).Select(p => p.Intensity1).ToArray());
            Assert.Equal(new[] { TPointStatus.psRegular, TPointStatus.psNotReachable, TPointStatus.psUnmeasurable, TPointStatus.psRegular },
                points.Take(4).Select(p => p.Status).ToArray());
        }

        [Fact]
        public void TestDataGridRejectsValueThatIsNoNumber()
        {
            var grid = new AudiogramModuleTestDataControlViewModel();
            grid.Value500 = "abc";
            // The text is parsed only when the points are built, so the bad value surfaces there
            // as a FormatException, even for a type other than the one typed into.
            Assert.Throws<FormatException>(() => grid.GetPropertiesAsTTonePoints(TestDataTypeEnum.MaskingLeft));
        }

        [Fact]
        public void PureToneAverageCountsZeroAsPresentAndNullAsAbsent()
        {
            var pta = new PureToneAverageModel();
            pta.FrequenciesUsedForRightEar = "500,1000,2000";
            // Frequencies alone don't make a PTA. An average of 0 does, so ContainsPTA checks for
            // a missing value, not for a zero one.
            Assert.False(pta.ContainsPTA());
            pta.SFAverageBothEar = 0;
            Assert.True(pta.ContainsPTA());
        }

        [Fact]
        public void ProfileManagerListsTheSevenProfilesWithNames()
        {
            var profiles = new ProfileManager(1033).GetAllProfiles();
            // The IDs are expected as exactly 1 to 7 in this order, each profile with a name for
            // locale 1033.
            Assert.Equal(Enumerable.Range(1, 7), profiles.Select(p => p.CountryID));
            Assert.All(profiles, p => Assert.False(string.IsNullOrEmpty(p.Name)));
        }

        [Fact]
        public void LocaleResourceReaderFallsBackToEnglishForLocaleWithoutFile()
        {
            Assembly library = typeof(LocaleMapper).Assembly;
            Assert.Equal("Error loading User Config file!", LocaleResourceReader.GetEmbeddedResource("ptErrorLoadCFG", 1033, library));
            // Locale 1031 has no text file of its own here, so the English text is expected; a key
            // found nowhere gives an empty string, not null or an exception.
            Assert.Equal("Male", LocaleResourceReader.GetEmbeddedResource("Male", 1031, library));
            Assert.Equal("", LocaleResourceReader.GetEmbeddedResource("NoSuchText", 1033, library));
        }
    }
}
