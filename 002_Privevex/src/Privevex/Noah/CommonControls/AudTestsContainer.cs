using System.Collections.Generic;
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// The test conditions a stored curve point is matched against, one list per audiogram kind. AudiogramCurves
    /// takes the first entry whose Validate accepts a point, so masked entries come before unmasked ones (an
    /// unmasked entry with no masking signal list also accepts masked points).
    /// </summary>
    public class AudTestsContainer
    {
        private static readonly Ear[] Ears = { Ear.Right, Ear.Left, Ear.BinAural };
        private static readonly bool[] MaskedFirst = { true, false };
        // Created after the arrays above, which its constructor reads.
        private static readonly AudTestsContainer instance = new AudTestsContainer();

        public static AudTestsContainer Instance
        {
            get { return instance; }
        }

        public readonly List<AudTests> audtestsToneTHRAudiogram = new List<AudTests>();
        public readonly List<AudTests> audtestsToneUCLAudiogram = new List<AudTests>();
        public readonly List<AudTests> audtestsToneMCLAudiogram = new List<AudTests>();
        public readonly List<AudTests> audtests_SpeechDLAudiogram = new List<AudTests>();
        public readonly List<AudTests> audtests_SpeechSRTAudiogram = new List<AudTests>();
        public readonly List<AudTests> audtests_SpeechMCLAudiogram = new List<AudTests>();
        public readonly List<AudTests> audtests_SpeechUCLAudiogram = new List<AudTests>();

        private AudTestsContainer()
        {
            AddToneTests(audtestsToneTHRAudiogram, SimpleTestType.AC);
            AddToneTests(audtestsToneTHRAudiogram, SimpleTestType.IP);
            AddToneTests(audtestsToneTHRAudiogram, SimpleTestType.BC);
            AddToneTests(audtestsToneUCLAudiogram, SimpleTestType.UCL);
            AddToneTests(audtestsToneMCLAudiogram, SimpleTestType.MCL);
            AddSpeechTests(audtests_SpeechDLAudiogram, SimpleTestType.SD);
            AddSpeechTests(audtests_SpeechSRTAudiogram, SimpleTestType.SRT);
            AddSpeechTests(audtests_SpeechMCLAudiogram, SimpleTestType.MCL);
            AddSpeechTests(audtests_SpeechUCLAudiogram, SimpleTestType.UCL);
        }

        /// <summary>
        /// A point's status tells response, no response and unmeasurable apart; its masking values tell masked
        /// from unmasked; the stimulus output tells the ear.
        /// </summary>
        private static void AddToneTests(List<AudTests> tests, SimpleTestType testType)
        {
            foreach (Ear ear in Ears)
                foreach (bool masking in MaskedFirst)
                {
                    Add(tests, testType.BuildComplexToneTestType(ear, masking, false, false), TPointStatus.psRegular, masking, Outputs(testType, ear));
                    Add(tests, testType.BuildComplexToneTestType(ear, masking, true, false), TPointStatus.psNotReachable, masking, Outputs(testType, ear));
                    Add(tests, testType.BuildComplexToneTestType(ear, masking, false, true), TPointStatus.psUnmeasurable, masking, Outputs(testType, ear));
                }
        }

        private static void Add(List<AudTests> tests, ComplexTestType tt, TPointStatus status, bool masking, int[] outputs)
        {
            if (tt == ComplexTestType.None || outputs == null)
                return;
            tests.Add(new AudTests
            {
                tt = tt,
                ear = tt.EarValue(),
                tpointstatus = new[] { (int)status },
                tStimulusSignalOutput = outputs,
                maskingtest = masking ? TMaskingFunc.HasMaskingValues : TMaskingFunc.HasNoMaskingValues
            });
        }

        /// <summary>
        /// Speech points are told apart by output (ear), hearing-instrument condition (aided) and masking level.
        /// MCL and UCL have no masked variant and accept any masking.
        /// </summary>
        private static void AddSpeechTests(List<AudTests> tests, SimpleTestType testType)
        {
            foreach (Ear ear in new[] { Ear.Right, Ear.Left })
                foreach (bool aided in new[] { true, false })
                    foreach (bool masking in MaskedFirst)
                    {
                        ComplexTestType tt = testType.BuildComplexSpeechTestType(ear, masking, false, false, aided);
                        if (tt == ComplexTestType.None || tests.Exists(t => t.tt == tt))
                            continue;
                        bool maskable = testType == SimpleTestType.SD || testType == SimpleTestType.SRT;
                        tests.Add(new AudTests
                        {
                            tt = tt,
                            ear = ear,
                            tStimulusSignalOutput = Outputs(SimpleTestType.AC, ear),
                            thiconditions1 = maskable ? (aided ? new[] { (int)THICondition.Aided } : new[] { (int)THICondition.Unaided, (int)THICondition.NoCondition }) : null,
                            maskingtest = !maskable ? TMaskingFunc.None : masking ? TMaskingFunc.HasSpeechMaskingValues : TMaskingFunc.HasNoSpeechMaskingValues
                        });
                    }
        }

        /// <summary>
        /// The stimulus outputs of a test on an ear; null where the data standard has no output for it (bone
        /// conduction on an unspecified ear), so that test is not matched.
        /// </summary>
        private static int[] Outputs(SimpleTestType testType, Ear ear)
        {
            switch (testType)
            {
                case SimpleTestType.IP:
                    return Codes(ear == Ear.Left ? TSignalOutput.LeftInsertPhone : TSignalOutput.RightInsertPhone);
                case SimpleTestType.BC:
                    return ear == Ear.BinAural ? null : Codes(ear == Ear.Left ? TSignalOutput.LeftBone : TSignalOutput.RightBone);
                case SimpleTestType.AC:
                    return Codes(ear == Ear.Left ? TSignalOutput.LeftPhone : ear == Ear.Right ? TSignalOutput.RightPhone : TSignalOutput.SoundField);
                default:
                    return ear == Ear.Left ? Codes(TSignalOutput.LeftPhone, TSignalOutput.LeftInsertPhone)
                        : ear == Ear.Right ? Codes(TSignalOutput.RightPhone, TSignalOutput.RightInsertPhone)
                        : Codes(TSignalOutput.SoundField);
            }
        }

        private static int[] Codes(params TSignalOutput[] outputs)
        {
            return System.Array.ConvertAll(outputs, o => (int)o);
        }
    }
}
