/*
 * Answers per-locale questions about audiogram test types: whether a ComplexTestType is defined,
 * which curve marker and curve style to draw, and which legend text to show. One shared instance
 * reads its tables from LocaleMapperConfig.Instance, which the private constructor captures once.
 * Each lookup method first replaces the LCID through the config's localemapping table. It then
 * falls back to the table stored under LCID 0 when audiogramsymbols has no entry for the result,
 * and finally looks up the test type in that locale's symbol dictionary. Legend text comes from a
 * fixed in-class map that is the same for every locale, so left and right variants get the same
 * text.
 */
using System.IO;
using System.Collections.Generic;

namespace Privevex.Noah.CommonControls
{
    public class LocaleMapper
    {
        private static LocaleMapper instance;                       //Singleton instance of LocaleMapper
        public static LocaleMapper Instance                         //Returns the Singleton instance of LocaleMapper
        {
            get
            {
                // The null check and the creation both run inside one lock, so callers racing on
                // first access get the same instance; every later read also takes this lock.
                lock (typeof(LocaleMapper))
                {
                    if (instance == null)
                    {
                        instance = new LocaleMapper();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Captured once at construction; the lookup methods read localemapping and
        /// audiogramsymbols through this reference on every call.
        /// </summary>
        private LocaleMapperConfig localemapperconfig;              //Config object for managing locale mappings

        /// <summary>
        /// Private, so instances come only through Instance; the config singleton is fetched here
        /// rather than on each lookup.
        /// </summary>
        private LocaleMapper()
        {
            localemapperconfig = LocaleMapperConfig.Instance;
        }

        
        //key = test type, value = text of Legend
        private readonly Dictionary<ComplexTestType, TestTypeText> legendTexts = new Dictionary<ComplexTestType, TestTypeText>() {
            {ComplexTestType.None                               , TestTypeText.None},
            {ComplexTestType.AC_Left_Unmasked_Noresponse       , TestTypeText.AC_Noresponse},
            {ComplexTestType.AC_Left_Unmasked_Response         , TestTypeText.AC_Response},
            {ComplexTestType.AC_Left_Masked_Noresponse         , TestTypeText.AC_Masked_Noresponse},
            {ComplexTestType.AC_Left_Masked_Response           , TestTypeText.AC_Masked_Response},
            {ComplexTestType.AC_Left_Unmasked_Unmeasureable    , TestTypeText.AC_Unmeasureable},
            {ComplexTestType.AC_Left_Masked_Unmeasureable      , TestTypeText.AC_Masked_Unmeasureable},
            {ComplexTestType.AC_Right_Unmasked_Noresponse      , TestTypeText.AC_Noresponse},
            {ComplexTestType.AC_Right_Unmasked_Response        , TestTypeText.AC_Response},
            {ComplexTestType.AC_Right_Masked_Noresponse        , TestTypeText.AC_Masked_Noresponse},
            {ComplexTestType.AC_Right_Masked_Response          , TestTypeText.AC_Masked_Response},
            {ComplexTestType.AC_Right_Unmasked_Unmeasureable   , TestTypeText.AC_Unmeasureable},
            {ComplexTestType.AC_Right_Masked_Unmeasureable     , TestTypeText.AC_Masked_Unmeasureable},
            {ComplexTestType.BC_Left_Unmasked_Noresponse       , TestTypeText.BC_Noresponse},
            {ComplexTestType.BC_Left_Unmasked_Response         , TestTypeText.BC_Response},
            {ComplexTestType.BC_Left_Masked_Noresponse         , TestTypeText.BC_Masked_Noresponse},
            {ComplexTestType.BC_Left_Masked_Response           , TestTypeText.BC_Masked_Response},
            {ComplexTestType.BC_Left_Unmasked_Unmeasureable    , TestTypeText.BC_Unmeasureable},
            {ComplexTestType.BC_Left_Masked_Unmeasureable      , TestTypeText.BC_Masked_Unmeasureable},
            {ComplexTestType.BC_Right_Unmasked_Noresponse      , TestTypeText.BC_Noresponse},
            {ComplexTestType.BC_Right_Unmasked_Response        , TestTypeText.BC_Response},
            {ComplexTestType.BC_Right_Masked_Noresponse        , TestTypeText.BC_Masked_Noresponse},
            {ComplexTestType.BC_Right_Masked_Response          , TestTypeText.BC_Masked_Response},
            {ComplexTestType.BC_Right_Unmasked_Unmeasureable   , TestTypeText.BC_Unmeasureable},
            {ComplexTestType.BC_Right_Masked_Unmeasureable     , TestTypeText.BC_Masked_Unmeasureable},
            {ComplexTestType.UCL_Right_Unmasked_Response       , TestTypeText.UCL_Response},
            {ComplexTestType.UCL_Right_Masked_Response         , TestTypeText.UCL_Masked_Response},
            {ComplexTestType.UCL_Left_Unmasked_Response        , TestTypeText.UCL_Response},
            {ComplexTestType.UCL_Left_Masked_Response          , TestTypeText.UCL_Masked_Response},
            {ComplexTestType.UCL_Right_Masked_Noresponse       , TestTypeText.UCL_Masked_Noresponse},
            {ComplexTestType.UCL_Left_Masked_Noresponse        , TestTypeText.UCL_Masked_Noresponse},
            {ComplexTestType.UCL_Right_Unmasked_Unmeasureable  , TestTypeText.UCL_Unmeasureable},
            {ComplexTestType.UCL_Right_Masked_Unmeasureable    , TestTypeText.UCL_Masked_Unmeasureable},
            {ComplexTestType.UCL_Left_Unmasked_Unmeasureable   , TestTypeText.UCL_Unmeasureable},
            {ComplexTestType.UCL_Left_Masked_Unmeasureable     , TestTypeText.UCL_Masked_Unmeasureable},
            {ComplexTestType.MCL_Right_Unmasked_Response       , TestTypeText.MCL_Response},
            {ComplexTestType.MCL_Right_Masked_Response         , TestTypeText.MCL_Masked_Response},
            {ComplexTestType.MCL_Left_Unmasked_Response        , TestTypeText.MCL_Response},
            {ComplexTestType.MCL_Left_Masked_Response          , TestTypeText.MCL_Masked_Response},
            {ComplexTestType.MCL_Right_Masked_Noresponse       , TestTypeText.MCL_Masked_Noresponse},
            {ComplexTestType.MCL_Left_Masked_Noresponse        , TestTypeText.MCL_Masked_Noresponse},
            {ComplexTestType.MCL_Right_Unmasked_Unmeasureable  , TestTypeText.MCL_Unmeasureable},
            {ComplexTestType.MCL_Right_Masked_Unmeasureable    , TestTypeText.MCL_Masked_Unmeasureable},
            {ComplexTestType.MCL_Left_Unmasked_Unmeasureable   , TestTypeText.MCL_Unmeasureable},
            {ComplexTestType.MCL_Left_Masked_Unmeasureable     , TestTypeText.MCL_Masked_Unmeasureable},
            {ComplexTestType.IP_Left_Unmasked_Noresponse       , TestTypeText.IP_Noresponse},
            {ComplexTestType.IP_Left_Unmasked_Response         , TestTypeText.IP_Response},
            {ComplexTestType.IP_Left_Masked_Noresponse         , TestTypeText.IP_Masked_Noresponse},
            {ComplexTestType.IP_Left_Masked_Response           , TestTypeText.IP_Masked_Response},
            {ComplexTestType.IP_Left_Unmasked_Unmeasureable    , TestTypeText.IP_Unmeasureable},
            {ComplexTestType.IP_Left_Masked_Unmeasureable      , TestTypeText.IP_Masked_Unmeasureable},
            {ComplexTestType.IP_Right_Unmasked_Noresponse      , TestTypeText.IP_Noresponse},
            {ComplexTestType.IP_Right_Unmasked_Response        , TestTypeText.IP_Response},
            {ComplexTestType.IP_Right_Masked_Noresponse        , TestTypeText.IP_Masked_Noresponse},
            {ComplexTestType.IP_Right_Masked_Response          , TestTypeText.IP_Masked_Response},
            {ComplexTestType.IP_Right_Unmasked_Unmeasureable   , TestTypeText.IP_Unmeasureable},
            {ComplexTestType.IP_Right_Masked_Unmeasureable     , TestTypeText.IP_Masked_Unmeasureable},
            {ComplexTestType.Speech_Left_SDu_Response    , TestTypeText.Speech_SDu_Response},
            {ComplexTestType.Speech_Left_SDu_Masked_Response    , TestTypeText.Speech_SDu_Masked_Response},
            {ComplexTestType.Speech_Right_SDu_Response   , TestTypeText.Speech_SDu_Response},
            {ComplexTestType.Speech_Right_SDu_Masked_Response   , TestTypeText.Speech_SDu_Masked_Response},
            {ComplexTestType.Speech_Left_SDa_Response    , TestTypeText.Speech_SDa_Response},
            {ComplexTestType.Speech_Left_SDa_Masked_Response    , TestTypeText.Speech_SDa_Masked_Response},
            {ComplexTestType.Speech_Right_SDa_Response   , TestTypeText.Speech_SDa_Response},
            {ComplexTestType.Speech_Right_SDa_Masked_Response   , TestTypeText.Speech_SDa_Masked_Response},
            {ComplexTestType.Speech_Left_SRT_Response    , TestTypeText.Speech_SRT_Response},
            {ComplexTestType.Speech_Left_SRT_Masked_Response    , TestTypeText.Speech_SRT_Masked_Response},
            {ComplexTestType.Speech_Right_SRT_Response   , TestTypeText.Speech_SRT_Response},
            {ComplexTestType.Speech_Right_SRT_Masked_Response   , TestTypeText.Speech_SRT_Masked_Response},
            {ComplexTestType.Speech_Left_SRTa_Response    , TestTypeText.Speech_SRTa_Response},
            {ComplexTestType.Speech_Left_SRTa_Masked_Response    , TestTypeText.Speech_SRTa_Masked_Response},
            {ComplexTestType.Speech_Right_SRTa_Response   , TestTypeText.Speech_SRTa_Response},
            {ComplexTestType.Speech_Right_SRTa_Masked_Response   , TestTypeText.Speech_SRTa_Masked_Response},
            {ComplexTestType.Speech_Left_DL_DV_Response  , TestTypeText.Speech_DL_DV_Response},
            {ComplexTestType.Speech_Left_DL_DV_Masked_Response  , TestTypeText.Speech_DL_DV_Masked_Response},
            {ComplexTestType.Speech_Right_DL_DV_Response , TestTypeText.Speech_DL_DV_Response},
            {ComplexTestType.Speech_Right_DL_DV_Masked_Response , TestTypeText.Speech_DL_DV_Masked_Response},
            {ComplexTestType.Speech_Left_UCL_Response  , TestTypeText.Speech_UCL_Response},
            {ComplexTestType.Speech_Right_UCL_Response  , TestTypeText.Speech_UCL_Response},
            {ComplexTestType.Speech_Left_MCL_Response  , TestTypeText.Speech_MCL_Response},
            {ComplexTestType.Speech_Right_MCL_Response  , TestTypeText.Speech_MCL_Response},
        }; 

        /// <summary>
        /// Returns true when the resolved locale table has an entry for tt. Example: if lcid is
        /// neither a key of localemapping nor a key of audiogramsymbols, the check runs against
        /// table 0, so a test defined only in the default table still reports true.
        /// </summary>
        public bool IsTestDefinedForLocale(ComplexTestType tt, int lcid) {
            // Only one remapping step is applied: if localemapping sends A to B and B to C, lcid
            // becomes B, not C.
            if (localemapperconfig.localemapping.ContainsKey(lcid)) {
                lcid = localemapperconfig.localemapping[lcid];

            }
            // Falls back to the default table; the indexer below requires audiogramsymbols to hold
            // key 0 and throws KeyNotFoundException otherwise.
            if (!localemapperconfig.audiogramsymbols.ContainsKey(lcid)) {
                lcid = 0;
            }

            Dictionary<ComplexTestType, CurveCurveMarkerInfo> locsyms = localemapperconfig.audiogramsymbols[lcid];
            if (locsyms.ContainsKey(tt)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same locale resolution as IsTestDefinedForLocale, then returns the marker
        /// stored for tt in the resolved table.
        /// </summary>
        public CurveMarkers LookupActualMarkerForLocale(ComplexTestType tt, int lcid)
        {
            if (localemapperconfig.localemapping.ContainsKey(lcid)) {
                lcid = localemapperconfig.localemapping[lcid];

            }
            if (!localemapperconfig.audiogramsymbols.ContainsKey(lcid))
            {
                lcid = 0;
            }

            Dictionary<ComplexTestType, CurveCurveMarkerInfo> locsyms = localemapperconfig.audiogramsymbols[lcid];
            if (locsyms.ContainsKey(tt)) {
                return locsyms[tt].marker;
            }

            // An unknown test type yields a no-marker result rather than an exception.
            return CurveMarkers.None;
        }

        /// <summary>
        /// Returns the curve style for tt from the resolved locale table, or CurveType.Line when
        /// the table lacks tt. The out value stays null unless the entry's ForcedRightCurveLineSame
        /// flag is set, in which case it equals the returned curve type, so callers can tell a
        /// forced style from an ordinary one.
        /// </summary>
        public CurveType LookupDrawCurveForLocale(ComplexTestType tt, int lcid, out CurveType? ForcedRightPointCurveType) {
            // Assigned first so the out parameter is set on every return path, including the
            // default Line result.
            ForcedRightPointCurveType = null;

            if (localemapperconfig.localemapping.ContainsKey(lcid))
            {
                lcid = localemapperconfig.localemapping[lcid];

            }
            if (!localemapperconfig.audiogramsymbols.ContainsKey(lcid))
            {
                lcid = 0;
            }

            Dictionary<ComplexTestType, CurveCurveMarkerInfo> locsyms = localemapperconfig.audiogramsymbols[lcid];
            if (locsyms.ContainsKey(tt)) {
                if (locsyms[tt].ForcedRightCurveLineSame) {
                    ForcedRightPointCurveType = locsyms[tt].DrawCurve;
                }
                // When tt is present, its DrawCurve is returned whether or not the flag is set;
                // the flag only affects the out value.
                return locsyms[tt].DrawCurve;
            }

            return CurveType.Line;
        }

        /// <summary>
        /// Uses the locale table only as a presence test; the text itself comes from legendTexts,
        /// which does not vary by locale. Example: AC_Left_Masked_Response and
        /// AC_Right_Masked_Response both give TestTypeText.AC_Masked_Response. A type present in
        /// the locale table but absent from legendTexts makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public TestTypeText LookupActualLegendTextForLocale(ComplexTestType tt, int lcid)
        {
            if (localemapperconfig.localemapping.ContainsKey(lcid))
            {
                lcid = localemapperconfig.localemapping[lcid];

            }
            if (!localemapperconfig.audiogramsymbols.ContainsKey(lcid))
            {
                lcid = 0;
            }

            Dictionary<ComplexTestType, CurveCurveMarkerInfo> locsyms = localemapperconfig.audiogramsymbols[lcid];
            if (locsyms.ContainsKey(tt))
            {
                return legendTexts[tt];
            }

            // Reached when the resolved locale does not define tt, even if legendTexts has an
            // entry for it.
            return TestTypeText.None;
        }



        /// <summary>
        /// Static, so it can run without creating the singleton; it passes the writer unchanged to
        /// LocaleMapperConfig.CreateXML.
        /// </summary>
        internal static void CreateXML(StreamWriter output)
        {
            LocaleMapperConfig.CreateXML(output);
        }

        
    }
}
