/*
 * Turns one TAudioSession200 into two lists of lookup tables. Tone curves (the ToneTHR, ToneUCL
 * and ToneMCL arrays) become AudiogramMeassurements keyed by frequency. Speech curves (the
 * SpeechDL, SpeechSRT, SpeechMCL and SpeechUCL arrays) become AudiogramSpeechMeassurements keyed
 * by intensity. All the work happens in the constructor, which walks the arrays in a fixed order.
 * It classifies each point by the first matching test in the AudTestsContainer.Instance list for
 * that curve kind, and scales raw values by integer division. Two flags record whether any
 * accepted point lies above 8000 in frequency or above 120 after scaling. Any exception stops the
 * walk and is logged, leaving the lists as far as they got.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace Privevex.Noah.CommonControls
{
    class AudiogramCurves
    {
        /// <summary>
        /// Shared logger; the constructor's catch block is its only user, so a failed parse is
        /// reported there and nowhere else.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(AudiogramCurves));

        /// <summary>
        /// Starts false and is set to true by the constructor when any accepted tone point has
        /// Freq1 above 8000; speech points never set it, and nothing here resets it.
        /// </summary>
        internal bool bHasMeassuremtsAbove8K = false;
        /// <summary>
        /// Set to true when any accepted tone or speech point has Intensity1 / 10 above 120 under
        /// integer division, so a raw 1215 (121) sets it while 1209 (120) does not.
        /// </summary>
        internal bool bHasMeassuremtsAbove120Db = false;

        internal void InitializeAudTests()
        {



        }
        /// <summary>
        /// Holds one entry per tone curve that produced at least one accepted point: first the
        /// ToneTHR curves, then ToneUCL, then ToneMCL, each in array order.
        /// </summary>
        internal List<AudiogramMeassurements> meassurements = new List<AudiogramMeassurements>();
        /// <summary>
        /// Holds one entry per speech curve with at least one accepted point: first the SpeechDL
        /// curves, then SpeechSRT, SpeechMCL and SpeechUCL, each in array order.
        /// </summary>
        internal List<AudiogramSpeechMeassurements> speechmeassurements = new List<AudiogramSpeechMeassurements>();


        /// <summary>
        /// Parses every curve array of the session in one pass; the object is usable when this
        /// returns, even if parsing stopped early on an exception.
        /// </summary>
        internal AudiogramCurves(Privevex.Noah.NoahObjects4DataStandards.TAudioSession200 audiogram)
        {
            // Everything runs inside one try, so a null audiogram or any exception while reading a
            // curve ends up in the catch, and arrays after the failing point are not parsed.
            try
            {
                // A null array is simply skipped; the other arrays are still read.
                if (audiogram.ToneTHRAudiogram != null)
                {
                    foreach (Privevex.Noah.NoahObjects4DataStandards.TToneTHRAudiogram thr in audiogram.ToneTHRAudiogram)
                    {
                        // A fresh table for each curve, so points from different curves never
                        // merge even when they share a frequency.
                        AudiogramMeassurements am = new AudiogramMeassurements();
                        foreach (Privevex.Noah.NoahObjects4DataStandards.TTonePoint tp in thr.Curve)
                        {

                            // An UndefInt frequency ends the whole curve, not just this point: any
                            // later points, even valid ones, are ignored.
                            if (tp.Freq1 == audconstants.UndefInt)
                                break;
                            // Zero or negative frequencies are skipped one by one, unlike the
                            // UndefInt case above, which stops the curve.
                            if (tp.Freq1 > 0)
                            {
                                // Tests are tried in list order and only the first one whose
                                // Validate accepts the point is used; a point that no test accepts
                                // is dropped without any record.
                                foreach (AudTests at in AudTestsContainer.Instance.audtestsToneTHRAudiogram)
                                {

                                    // Validate is given the point's status, the curve's
                                    // measurement conditions, and the second frequency and
                                    // intensity pair, but not Freq1 or Intensity1.
                                    if (at.Validate(tp.Status, thr.MeasCond.StimulusSignalType, thr.MeasCond.StimulusSignalOutput, thr.MeasCond.StimulusPresentationType, thr.MeasCond.MaskingSignalType, tp.Freq2, tp.Intensity2))
                                    {
                                        // Overwritten by every accepted point, so if points in one
                                        // curve match tests for different ears, the table keeps
                                        // the ear of the last one.
                                        am.ear = at.ear;
                                        if (tp.Freq1 > 8000)
                                            this.bHasMeassuremtsAbove8K = true;
                                        // A repeated Freq1 within one curve replaces the earlier
                                        // value, so the last accepted point wins; for example,
                                        // points at 1000 with Intensity1 300 and then 450 leave
                                        // 1000 mapped to 45.
                                        if (!am.Meassurements.ContainsKey(tp.Freq1))
                                        {
                                            // Intensity1 is divided by 10 with integer division,
                                            // which truncates: 255 is stored as 25, and at.tt is
                                            // kept as the second item of the pair.
                                            am.Meassurements.Add(tp.Freq1, new KeyValuePair<int, ComplexTestType>(tp.Intensity1 / 10, at.tt));
                                        }
                                        else
                                        {
                                            am.Meassurements[tp.Freq1] = new KeyValuePair<int, ComplexTestType>(tp.Intensity1 / 10, at.tt);
                                        }
                                        // Checked for every accepted point, including those that
                                        // overwrite an earlier entry for the same frequency.
                                        if (tp.Intensity1 / 10 > 120)
                                            this.bHasMeassuremtsAbove120Db = true;
                                        // Leaves the test loop at the first match, so each point
                                        // is recorded at most once.
                                        break;
                                    }
                                }
                            }
                        }//foreach (Privevex.Noah.NoahObjects4DataStandards.TTonePoint tp in thr.Curve)

                        // A curve with no accepted points is left out, so this list can be shorter
                        // than the session's arrays.
                        if (am.Meassurements.Count > 0)
                            this.meassurements.Add(am);
                    }
                }//if (audiogram.ToneTHRAudiogram != null)

                // Uses the same steps as the ToneTHR block, but matches against
                // audtestsToneUCLAudiogram; the results go into the same meassurements list after
                // the ToneTHR entries.
                if (audiogram.ToneUCLAudiogram != null)
                {
                    foreach (Privevex.Noah.NoahObjects4DataStandards.TToneUCLAudiogram ucl in audiogram.ToneUCLAudiogram)
                    {
                        AudiogramMeassurements am = new AudiogramMeassurements();
                        foreach (Privevex.Noah.NoahObjects4DataStandards.TTonePoint tp in ucl.Curve)
                        {

                            if (tp.Freq1 == audconstants.UndefInt)
                                break;
                            if (tp.Freq1 > 0)
                            {
                                foreach (AudTests at in AudTestsContainer.Instance.audtestsToneUCLAudiogram)
                                {

                                    if (at.Validate(tp.Status, ucl.MeasCond.StimulusSignalType, ucl.MeasCond.StimulusSignalOutput, ucl.MeasCond.StimulusPresentationType, ucl.MeasCond.MaskingSignalType, tp.Freq2, tp.Intensity2))
                                    {
                                        am.ear = at.ear;
                                        if (tp.Freq1 > 8000)
                                            this.bHasMeassuremtsAbove8K = true;
                                        if (!am.Meassurements.ContainsKey(tp.Freq1))
                                        {
                                            am.Meassurements.Add(tp.Freq1, new KeyValuePair<int, ComplexTestType>(tp.Intensity1 / 10, at.tt));
                                        }
                                        else
                                        {
                                            am.Meassurements[tp.Freq1] = new KeyValuePair<int, ComplexTestType>(tp.Intensity1 / 10, at.tt);
                                        }
                                        if (tp.Intensity1 / 10 > 120)
                                            this.bHasMeassuremtsAbove120Db = true;
                                        break;
                                    }
                                }

                            }
                        }//foreach (Privevex.Noah.NoahObjects4DataStandards.TTonePoint tp in ucl.Curve)

                        if (am.Meassurements.Count > 0)
                            this.meassurements.Add(am);
                    }
                }//if (audiogram.ToneUCLAudiogram != null)

                // Uses the same steps again with audtestsToneMCLAudiogram; these are the last
                // entries added to meassurements.
                if (audiogram.ToneMCLAudiogram != null)
                {
                    foreach (Privevex.Noah.NoahObjects4DataStandards.TToneMCLAudiogram mcl in audiogram.ToneMCLAudiogram)
                    {
                        AudiogramMeassurements am = new AudiogramMeassurements();
                        foreach (Privevex.Noah.NoahObjects4DataStandards.TTonePoint tp in mcl.Curve)
                        {

                            if (tp.Freq1 == audconstants.UndefInt)
                                break;
                            if (tp.Freq1 > 0)
                            {
                                foreach (AudTests at in AudTestsContainer.Instance.audtestsToneMCLAudiogram)
                                {

                                    if (at.Validate(tp.Status, mcl.MeasCond.StimulusSignalType, mcl.MeasCond.StimulusSignalOutput, mcl.MeasCond.StimulusPresentationType, mcl.MeasCond.MaskingSignalType, tp.Freq2, tp.Intensity2))
                                    {
                                        am.ear = at.ear;
                                        if (tp.Freq1 > 8000)
                                            this.bHasMeassuremtsAbove8K = true;
                                        if (!am.Meassurements.ContainsKey(tp.Freq1))
                                        {
                                            am.Meassurements.Add(tp.Freq1, new KeyValuePair<int, ComplexTestType>(tp.Intensity1 / 10, at.tt));
                                        }
                                        else
                                        {
                                            am.Meassurements[tp.Freq1] = new KeyValuePair<int, ComplexTestType>(tp.Intensity1 / 10, at.tt);
                                        }
                                        if (tp.Intensity1 / 10 > 120)
                                            this.bHasMeassuremtsAbove120Db = true;
                                        break;
                                    }
                                }
                            }
                        }//foreach (Privevex.Noah.NoahObjects4DataStandards.TTonePoint tp in mcl.Curve)

                        if (am.Meassurements.Count > 0)
                            this.meassurements.Add(am);
                    }
                }//if (audiogram.ToneMCLAudiogram != null)

                // Speech curves are keyed by scaled intensity instead of frequency and hold a
                // converted score. The ear and overwrite rules are the same as in the tone blocks.
                if (audiogram.SpeechDLAudiogram != null)
                {
                    foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechDLAudiogram sdl in audiogram.SpeechDLAudiogram)
                    {
                        // A curve whose first point has an UndefInt Intensity1 is skipped whole,
                        // without looking at its later points.
                        if (sdl.Curve[0].Intensity1 != audconstants.UndefInt)
                        {
                            AudiogramSpeechMeassurements am = new AudiogramSpeechMeassurements();
                            foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechPoint tp in sdl.Curve)
                            {

                                // A point is used if any of its four fields is defined, and
                                // skipped only when all four are UndefInt; unlike the tone blocks,
                                // the loop goes on past a skipped point instead of stopping.
                                if (tp.Intensity1 != audconstants.UndefInt || tp.Intensity2 != audconstants.UndefInt || tp.ScorePct != audconstants.UndefInt || tp.Words != audconstants.UndefInt)
                                {
                                    foreach (AudTests at in AudTestsContainer.Instance.audtests_SpeechDLAudiogram)
                                    {

                                        // This Validate overload takes ScorePct first, then the
                                        // auxiliary and hearing-instrument conditions, then both
                                        // intensities.
                                        if (at.Validate(tp.ScorePct, sdl.MeasCond.StimulusSignalType, sdl.MeasCond.StimulusSignalOutput, sdl.MeasCond.StimulusAuxiliary, sdl.MeasCond.MaskingSignalType, sdl.MeasCond.HearingInstrument_1_Condition, tp.Intensity1, tp.Intensity2))
                                        {
                                            am.ear = at.ear;

                                            // The key is Intensity1 / 10 truncated, so raw values
                                            // of 600 and 605 both map to 60, and the later
                                            // accepted point replaces the earlier one.
                                            if (!am.Meassurements.ContainsKey(tp.Intensity1 / 10))
                                            {
                                                // The value is 100 - ScorePct / 100, with the
                                                // division done first: a ScorePct of 8000 gives 100
                                                // - 80 = 20, and 8050 also gives 20.
                                                am.Meassurements.Add(tp.Intensity1 / 10, new KeyValuePair<int, ComplexTestType>(100 - tp.ScorePct / 100, at.tt));
                                            }
                                            else
                                            {
                                                am.Meassurements[tp.Intensity1 / 10] = new KeyValuePair<int, ComplexTestType>(100 - tp.ScorePct / 100, at.tt);
                                            }
                                            // Speech points can set the 120 flag, but they never
                                            // touch the 8000 frequency flag.
                                            if (tp.Intensity1 / 10 > 120)
                                                this.bHasMeassuremtsAbove120Db = true;
                                            break;
                                        }
                                    }
                                }
                            }//foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechPoint tp in sdl.Curve)                    

                            // Only speech curves with at least one entry are kept.
                            if (am.Meassurements.Count > 0)
                                this.speechmeassurements.Add(am);
                        }

                    }
                }

                // Uses the same steps as the SpeechDL block, but matches against
                // audtests_SpeechSRTAudiogram; the loop variable keeps the name sdl.
                if (audiogram.SpeechSRTAudiogram != null)
                {
                    foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechSRTAudiogram sdl in audiogram.SpeechSRTAudiogram)
                    {
                        if (sdl.Curve[0].Intensity1 != audconstants.UndefInt)
                        {

                            AudiogramSpeechMeassurements am = new AudiogramSpeechMeassurements();
                            foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechPoint tp in sdl.Curve)
                            {

                                if (tp.Intensity1 != audconstants.UndefInt || tp.Intensity2 != audconstants.UndefInt || tp.ScorePct != audconstants.UndefInt || tp.Words != audconstants.UndefInt)
                                {
                                    foreach (AudTests at in AudTestsContainer.Instance.audtests_SpeechSRTAudiogram)
                                    {

                                        if (at.Validate(tp.ScorePct, sdl.MeasCond.StimulusSignalType, sdl.MeasCond.StimulusSignalOutput, sdl.MeasCond.StimulusAuxiliary, sdl.MeasCond.MaskingSignalType, sdl.MeasCond.HearingInstrument_1_Condition, tp.Intensity1, tp.Intensity2))
                                        {
                                            am.ear = at.ear;

                                            if (!am.Meassurements.ContainsKey(tp.Intensity1 / 10))
                                            {
                                                am.Meassurements.Add(tp.Intensity1 / 10, new KeyValuePair<int, ComplexTestType>(100 - tp.ScorePct / 100, at.tt));
                                            }
                                            else
                                            {
                                                am.Meassurements[tp.Intensity1 / 10] = new KeyValuePair<int, ComplexTestType>(100 - tp.ScorePct / 100, at.tt);
                                            }
                                            if (tp.Intensity1 / 10 > 120)
                                                this.bHasMeassuremtsAbove120Db = true;
                                            break;
                                        }
                                    }
                                }
                            }//foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechPoint tp in sdl.Curve)                    

                            if (am.Meassurements.Count > 0)
                                this.speechmeassurements.Add(am);
                        }
                    }
                }

                // Uses the same steps again with audtests_SpeechMCLAudiogram, adding to the shared
                // speechmeassurements list.
                if (audiogram.SpeechMCLAudiogram != null)
                {
                    foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechMCLAudiogram sdl in audiogram.SpeechMCLAudiogram)
                    {
                        if (sdl.Curve[0].Intensity1 != audconstants.UndefInt)
                        {
                            AudiogramSpeechMeassurements am = new AudiogramSpeechMeassurements();
                            foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechPoint tp in sdl.Curve)
                            {
                                if (tp.Intensity1 != audconstants.UndefInt || tp.Intensity2 != audconstants.UndefInt || tp.ScorePct != audconstants.UndefInt || tp.Words != audconstants.UndefInt)
                                {
                                    foreach (AudTests at in AudTestsContainer.Instance.audtests_SpeechMCLAudiogram)
                                    {

                                        if (at.Validate(tp.ScorePct, sdl.MeasCond.StimulusSignalType, sdl.MeasCond.StimulusSignalOutput, sdl.MeasCond.StimulusAuxiliary, sdl.MeasCond.MaskingSignalType, sdl.MeasCond.HearingInstrument_1_Condition, tp.Intensity1, tp.Intensity2))
                                        {
                                            am.ear = at.ear;

                                            if (!am.Meassurements.ContainsKey(tp.Intensity1 / 10))
                                            {
                                                am.Meassurements.Add(tp.Intensity1 / 10, new KeyValuePair<int, ComplexTestType>(100 - tp.ScorePct / 100, at.tt));
                                            }
                                            else
                                            {
                                                am.Meassurements[tp.Intensity1 / 10] = new KeyValuePair<int, ComplexTestType>(100 - tp.ScorePct / 100, at.tt);
                                            }
                                            if (tp.Intensity1 / 10 > 120)
                                                this.bHasMeassuremtsAbove120Db = true;
                                            break;
                                        }
                                    }
                                }
                            }//foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechPoint tp in sdl.Curve)                    

                            if (am.Meassurements.Count > 0)
                                this.speechmeassurements.Add(am);
                        }
                    }
                }

                // This is the last block; if it throws, the entries and flags from the earlier
                // blocks remain.
                if (audiogram.SpeechUCLAudiogram != null)
                {
                    foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechUCLAudiogram sdl in audiogram.SpeechUCLAudiogram)
                    {
                        if (sdl.Curve[0].Intensity1 != audconstants.UndefInt)
                        {
                            AudiogramSpeechMeassurements am = new AudiogramSpeechMeassurements();
                            foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechPoint tp in sdl.Curve)
                            {

                                if (tp.Intensity1 != audconstants.UndefInt || tp.Intensity2 != audconstants.UndefInt || tp.ScorePct != audconstants.UndefInt || tp.Words != audconstants.UndefInt)
                                {
                                    foreach (AudTests at in AudTestsContainer.Instance.audtests_SpeechUCLAudiogram)
                                    {

                                        if (at.Validate(tp.ScorePct, sdl.MeasCond.StimulusSignalType, sdl.MeasCond.StimulusSignalOutput, sdl.MeasCond.StimulusAuxiliary, sdl.MeasCond.MaskingSignalType, sdl.MeasCond.HearingInstrument_1_Condition, tp.Intensity1, tp.Intensity2))
                                        {
                                            am.ear = at.ear;

                                            if (!am.Meassurements.ContainsKey(tp.Intensity1 / 10))
                                            {
                                                am.Meassurements.Add(tp.Intensity1 / 10, new KeyValuePair<int, ComplexTestType>(100 - tp.ScorePct / 100, at.tt));
                                            }
                                            else
                                            {
                                                am.Meassurements[tp.Intensity1 / 10] = new KeyValuePair<int, ComplexTestType>(100 - tp.ScorePct / 100, at.tt);
                                            }
                                            if (tp.Intensity1 / 10 > 120)
                                                this.bHasMeassuremtsAbove120Db = true;
                                            break;
                                        }
                                    }
                                }
                            }//foreach (Privevex.Noah.NoahObjects4DataStandards.TSpeechPoint tp in sdl.Curve)                    

                            if (am.Meassurements.Count > 0)
                                this.speechmeassurements.Add(am);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Logs the exception and does not rethrow it, so the constructor still completes
                // and keeps whatever entries and flags were set before the fault.
                AudiogramCurves._log.Error(ex);
            }
        }
        private void DumpMeassurementConditions(Privevex.Noah.NoahObjects4DataStandards.TMeasCond mc)
        {
        }
    }
}
