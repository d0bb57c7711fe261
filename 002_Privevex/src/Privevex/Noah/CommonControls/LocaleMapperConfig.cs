/*
 * Builds the default symbol tables for drawing audiogram results. Each table maps a
 * ComplexTestType to a CurveCurveMarkerInfo, which is built from a CurveCurveMarkers symbol, a
 * CurveType and a boolean. InitializeDefault fills one new Dictionary at a time through the local
 * tempDictionarysymbols and hands it to audiogramsymbols under an integer key, 21 tables in all.
 * Keys 2057 and 2068 get no table of their own; localemapping pairs them with 0 and 1044, which
 * do. The tables cover different sets of test types, so a reader of audiogramsymbols cannot count
 * on every key holding every ComplexTestType.
 */
using System.Collections.Generic;

namespace Privevex.Noah.CommonControls
{
    public partial class LocaleMapperConfig
    {
        /// <summary>
        /// Runs straight through with no branch or loop, and every argument is a constant, so each
        /// call produces the same tables. It only adds entries and never clears audiogramsymbols or
        /// localemapping, so it relies on those members not already holding the keys used here.
        /// Within one table, a ComplexTestType added twice makes Dictionary.Add throw
        /// ArgumentException. That ends the method at that point, and no table after the failing
        /// one is registered.
        /// </summary>
        private void InitializeDefault()
        {
            // One local serves all 21 tables and always refers to the table being filled. After
            // each audiogramsymbols.Add it is pointed at a new Dictionary, so the entries that
            // follow go into a separate instance and not into the one just handed over. Reusing
            // one instance and clearing it between tables would instead leave every registered key
            // referring to the same object.
            Dictionary<ComplexTestType, CurveCurveMarkerInfo> tempDictionarysymbols;
            // First table, stored under 1033, and the widest one here. Besides per-ear AC, BC, UCL
            // and IP groups, it holds binaural AC, BC, UCL and MCL entries, a per-ear MCL group,
            // and speech entries. It is one of only two tables, the other being the 1030 table, in
            // which the third CurveCurveMarkerInfo argument is ever true. In every other table
            // that argument is false on every entry.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            // In the AC and IP groups of this table, a response gets a Line curve and false, while
            // no-response and unmeasureable results get CurveType.None and true. For example,
            // AC_Left_Unmasked_Noresponse gives marker AC_Left_Noresponse_024 with None and true.
            // The next key gives AC_Left_Response_013 with a Line and false. Keeping that pairing
            // matters when entries are added, because the curve type and the flag are set per
            // entry and are never derived from the key.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            // Masking changes the marker but not the curve type or the flag. The masked left
            // no-response uses AC_Left_Masked_Noresponse_116 where the unmasked one used
            // AC_Left_Noresponse_024. The masked response below swaps 013 for
            // AC_Left_Masked_Response_115 in the same way, still with a Line and false.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            // Unmeasureable left-ear AC results have their own markers:
            // AC_Left_Unmasked_Unmeasureable_057 unmasked and AC_Masked_Unmeasureable_119 masked.
            // They are set up like no-responses, with CurveType.None and true.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, true));
            // AC_Masked_Unmeasureable_119 carries no ear in its name. The IP left block below
            // reuses it for IP_Left_Masked_Unmeasureable. The 1031, 1036, 4105, 1045 and 2070
            // tables use it for both the AC and the IP masked left unmeasureable keys, and the
            // 1041 table uses it for the AC key only.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, true));


            // The right-ear AC block follows the left block key for key: no-response 124, response
            // 200, masked no-response 128, masked response 126, unmasked unmeasureable 135, then
            // the masked unmeasureable key. Only the two responses get a Line and false; the other
            // four get None and true.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, true));

            // Binaural AC keys occur only in this table and in the 1030 table. Here all three use
            // CurveMarkers.NoSymbol, so only the curve type and flag tell them apart. The response
            // gets a Line and false, while the no-response and unmeasureable keys get None and
            // true.
            tempDictionarysymbols.Add(ComplexTestType.AC_Bin_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Bin_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Bin_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));



            // In this table the bone-conduction response keys get CurveType.None, unlike the AC
            // responses above, which get a Line. The flag still follows the result type: false for
            // responses, true for no-response and unmeasureable. So BC_Left_Unmasked_Response
            // gives BC_Left_Unmasked_166 with None and false, and the key before it gives
            // BC_Left_Unmasked_Noresponse_169 with None and true.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.None, false));
            // Both unmeasureable left bone keys, masked and unmasked, get NoSymbol with None and
            // true. The right-ear block below does the same, so no unmeasureable bone key in this
            // table has a named marker.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));


            // The right-ear bone block repeats the left-ear layout with the right-ear markers: 153
            // for the unmasked no-response, 152 for the unmasked response, l182 for the masked
            // no-response and 181 for the masked response. Every response there has
            // CurveType.None.
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));


            // Binaural bone keys occur only in this table. Symbol173 and the
            // BC_Unspecified_Ear_Mastoid_Placement marker are used nowhere else in the method. The
            // response key on the next line carries the flag true, the same value as its
            // no-response and unmeasureable neighbours; it is the only response entry in this
            // table with true.
            tempDictionarysymbols.Add(ComplexTestType.BC_Bin_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol173, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Bin_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Unspecified_Ear_Mastoid_Placement_Response_Unmasked_171, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Bin_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));

            // UCL keys here give a real marker only to unmasked entries. Both ears' unmasked
            // responses use UCL_Left_016 with a Line, and each masked response uses NoSymbol but
            // still keeps a Line and false. So UCL_Right_Masked_Response resolves to NoSymbol,
            // Line, false, and the curve type alone separates it from a masked no-response.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.Line, false));

            // Unmasked UCL no-responses share UCL_Right_Or_Left_Noresponse_018 for both ears, with
            // None and true. The masked ones get NoSymbol with the same curve type and flag. For
            // example, UCL_Left_Unmasked_Noresponse gives 018, None, true.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));

            // All four per-ear unmeasureable UCL keys get NoSymbol, None and true, whatever the
            // ear or masking.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            // Binaural UCL keys reuse the per-ear unmasked markers: UCL_Left_016 with a Line for
            // the response, 018 for the no-response, and NoSymbol for the unmeasureable result.
            // Only unmasked binaural UCL keys are present, so a masked binaural UCL lookup finds
            // nothing in this table.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Bin_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Bin_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Bin_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));


            // The MCL group is found only in this table and has the same shape as the UCL group.
            // Both ears share MCL_Right_Or_Left_Response_023 for unmasked responses. Masked
            // responses get NoSymbol but keep a Line, and every MCL response has the flag false.
            tempDictionarysymbols.Add(ComplexTestType.MCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.Line, false));


            // Unmasked MCL no-responses, left and right, share MCL_Bianural_Noresponse_026 with
            // None and true. The masked ones get NoSymbol with the same curve type and flag.
            tempDictionarysymbols.Add(ComplexTestType.MCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.MCL_Bianural_Noresponse_026, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.MCL_Bianural_Noresponse_026, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));


            // Every unmeasureable MCL key, whichever ear and masking, gets NoSymbol, None and
            // true.
            tempDictionarysymbols.Add(ComplexTestType.MCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));


            // Binaural MCL keys reuse the per-ear markers: 026 for the no-response, 023 with a
            // Line for the response, and NoSymbol for the unmeasureable result. As with binaural
            // UCL, only unmasked keys are present.
            tempDictionarysymbols.Add(ComplexTestType.MCL_Bin_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.MCL_Bianural_Noresponse_026, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Bin_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.MCL_Bin_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));


            // The IP left block copies the AC left block entry for entry, with the same six
            // markers, curve types and flags. An IP_Left key and the matching AC_Left key
            // therefore resolve to the same triple. Editing one block without the other makes the
            // two kinds of result stop matching.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, true));
            // Worked example: IP_Left_Masked_Response gives AC_Left_Masked_Response_115, Line,
            // false, the same triple AC_Left_Masked_Response got above.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, true));


            // The IP right block repeats the AC right block in the same order: markers 124, 200,
            // 128, 126, 135 and the masked unmeasureable marker, with a Line and false only on the
            // two responses.
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, true));


            // Every speech entry in this table is a response with a Line and false. SDu reuses the
            // unmasked AC response markers, 013 for the left ear and 200 for the right. It gives
            // the masked SDu keys the same markers as the unmasked ones, so masking does not
            // change an SDu result here.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));

            // SRT differs from SDu in that its masked keys take the masked AC markers.
            // Speech_Left_SRT_Masked_Response gives AC_Left_Masked_Response_115, and
            // Speech_Right_SRT_Masked_Response gives AC_Right_Masked_Response_126.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            // Only unmasked SRTa keys are present, and they use the Speech_Left_Aided and
            // Speech_Right_Aided markers instead of any AC marker.
            // Speech_Left_SRTa_Masked_Response is not a key in this table.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Line, false));

            // Both speech MCL keys share marker 023. Speech UCL gives Speech_Right_UCL_Response
            // the marker UCL_Left_Response_109 and Speech_Left_UCL_Response the marker
            // UCL_Right_Response_110. The tables under 0, 1034, 1038, 1040 and 1049 repeat exactly
            // this key-to-marker pairing.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));

            // Registers the finished table under 1033. The following statement replaces the local
            // with a new Dictionary, so the Add calls after it fill the next table.
            audiogramsymbols.Add(1033, tempDictionarysymbols);


            // Second table, stored under 0. Like every table after it except the 1030 table, all
            // of its flags are false, so only the marker and curve type tell results apart. Its
            // AC, BC, UCL and IP entries are repeated entry for entry in the 1035, 1038, 1049 and
            // 4108 tables, and its IP block alone reappears in several others.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            // In this table masking does not change the AC marker. The masked left no-response and
            // masked response below reuse 024 and 013, and both unmeasureable keys reuse
            // AC_Left_Unmasked_Unmeasureable_057. So AC_Left_Masked_Response and
            // AC_Left_Unmasked_Response give the same triple, 013, Line, false.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));


            // The right ear follows the same rule with its own markers: AC_Right_Norepsonse_124
            // for both no-responses, Symbol083 for both responses, and
            // AC_Right_Unmasked_Unmeasurable_135 for both unmeasureable keys.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));


            // Bone responses get a Line curve in this table, unlike in the 1033 table.
            // Unmeasureable bone results get named markers instead of NoSymbol:
            // BC_Left_Unmeasurable_130 unmasked and BC_Left_Masked_Unmeasurable_177 masked on the
            // left.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Noresponse_l127, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmeasurable_130, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Unmeasurable_177, CurveType.None, false));


            // On the right, the masked bone results use BC_Right_Masked_Noresponse_l182 and
            // BC_Right_Masked_181 with a Line. The unmeasureable keys use 129 unmasked and 183
            // masked.
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Unmeasurable_183, CurveType.None, false));
            // UCL gives both right-ear responses, masked or not, UCL_Left_Response_109, and both
            // left-ear responses UCL_Right_Response_110. That is the same pairing as the speech
            // UCL keys at the end of this table. No masked UCL key falls back to NoSymbol here;
            // all four responses have a Line.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            // All four UCL no-response keys share UCL_Right_Or_Left__Noresponse_037 with None,
            // whatever the ear and masking. The four unmeasureable keys that follow all get
            // NoSymbol.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));



            // The IP blocks repeat this table's AC blocks exactly, including the rule that masking
            // leaves the marker unchanged. For example, IP_Right_Masked_Response gives Symbol083
            // with a Line, just as AC_Right_Masked_Response does.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));


            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));


            // The speech entries of this table match those of the 1033 table one for one. SDu
            // gives masked and unmasked keys the unmasked AC marker. SRT gives masked keys the
            // masked AC marker. The two unmasked SRTa keys use the aided markers, and the MCL and
            // UCL keys use 023, 109 and 110.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));

            // Registers the table under 0. Zero is used as an ordinary key; the localemapping
            // entry below names it as the target for 2057.
            audiogramsymbols.Add(0, tempDictionarysymbols);
            // Pairs 2057 with 0. No table is registered under 2057 in this method, so a reader
            // that resolves 2057 through localemapping ends at the key-0 table. For example,
            // AC_Right_Unmasked_Response there gives Symbol083 with a Line and false.
            localemapping.Add(2057, 0);

            // Table for 1031. Its AC markers differ from the key-0 table. The masked left results
            // use the masked markers 116 and 115. The right ear pairs Symbol083 for the unmasked
            // response with the named masked markers 128 and 126, so masking does change the
            // marker here.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            // Right-ear AC keys in this table: 124 unmasked no-response, Symbol083 unmasked
            // response, 128 and 126 masked, 135 for the unmasked unmeasureable key, and the masked
            // unmeasureable key after it.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));

            // Bone responses in this table get CurveType.None, as in the 1033 table. All four
            // unmeasureable bone keys get NoSymbol, so an unmeasureable bone result carries
            // neither a named marker nor a curve type other than None.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            // UCL masked responses here use CurveMarkers.Empty, while masked no-responses and all
            // unmeasureable keys use NoSymbol. Both keep the curve type of their result: a Line
            // for responses and None otherwise. Unmasked responses use UCL_Left_016 for both ears,
            // and unmasked no-responses use 018.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            // The IP block copies this table's AC block entry for entry, including Symbol083 for
            // the unmasked right response and the marker used for the masked right unmeasureable
            // key.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));

            // This table covers more speech tests than the first two: SRT, SRTa with masked keys,
            // DL_DV and SDu, four keys each, then MCL and UCL. SRT and SRTa give every key the
            // unmasked AC marker of its ear, 013 left and 200 right, whether masked or not.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));

            // SRTa here has all four keys, masked ones included, and uses the plain AC markers 013
            // and 200 rather than the aided markers of the first two tables.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));

            // DL_DV and SDu share a rule that SRT here does not follow: masked keys take the
            // masked AC markers. So Speech_Right_DL_DV_Masked_Response gives
            // AC_Right_Masked_Response_126, while the unmasked key gives AC_Right_Unmasked_200.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_DL_DV_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_DL_DV_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_DL_DV_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_DL_DV_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            // SDu applies the same masked-marker rule as DL_DV: 115 for the masked left key and
            // 126 for the masked right key. This differs from the first two tables, where masked
            // SDu keys kept 013 and 200.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            // Speech MCL still shares 023 for both ears. Speech UCL uses Symbol091 for both ears,
            // replacing the 109 and 110 pair of the first two tables. Only this table and the 1036
            // table use Symbol091.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol091, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol091, CurveType.Line, false));

            // Registers the table under 1031. No localemapping entry in this method refers to it.
            audiogramsymbols.Add(1031, tempDictionarysymbols);


            // Table for 1036. Its AC block differs from 1031's in a single entry, the masked right
            // unmeasureable key, which gets 135 here. Its speech block is identical to 1031's. Its
            // bone and UCL blocks differ.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            // Right-ear AC: 124 and Symbol083 unmasked, 128 and 126 masked, and 135 for both
            // unmeasureable keys.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Bone responses get CurveType.None here. The unmeasureable bone keys get numbered
            // markers instead of NoSymbol: Symbol151 and Symbol180 on the left, Symbol155 and
            // Symbol185 on the right. The 1044 table uses the same four.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol151, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol180, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol155, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol185, CurveType.None, false));

            // Every UCL key in this table has a non-placeholder marker. All four responses share
            // UCL_Left_016 with a Line, all four no-responses share 018, and all four
            // unmeasureable keys share UCL_Left_Unmeasureable_019. Ear and masking therefore make
            // no difference to a UCL entry here.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            // IP copies AC again. For example, IP_Right_Masked_Unmeasureable gives 135 here, just
            // as its AC counterpart does.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // The speech block repeats 1031's exactly: SRT and SRTa on unmasked markers, DL_DV and
            // SDu on masked markers for masked keys, MCL on 023, and UCL on Symbol091.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_DL_DV_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_DL_DV_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_DL_DV_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_DL_DV_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol091, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol091, CurveType.Line, false));

            // Registers the table under 1036.
            audiogramsymbols.Add(1036, tempDictionarysymbols);


            // Table for 1034. Its AC block relies on numbered Symbol members for most no-response
            // and unmeasureable results, and its IP block repeats that AC block. The 1046 table
            // later repeats these twelve IP entries exactly, while its own AC block differs.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            // Left AC no-response and unmeasureable keys each get their own numbered marker:
            // Symbol068 for the unmasked no-response, Symbol120 for the masked no-response, and
            // Symbol079 and Symbol121 for the two unmeasureable keys. The responses keep the named
            // 013 and 115 with a Line.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol068, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol120, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol079, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol121, CurveType.None, false));
            // Right AC uses Symbol112 and Symbol083 for the unmasked no-response and response,
            // AC_Right_Masked_Response_126 for the masked response, and Symbol146 for the unmasked
            // unmeasureable key. The masked no-response and masked unmeasureable keys use the
            // markers given on their own lines.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol112, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Noresponse_l127, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol146, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmeasurable_130, CurveType.None, false));

            // Bone responses get CurveType.None here. Each unmeasureable bone key reuses the
            // no-response marker of the same ear and masking. For example,
            // BC_Left_Unmasked_Unmeasureable gives 169, just as BC_Left_Unmasked_Noresponse does,
            // so the two results cannot be told apart by marker or curve type in this table.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));

            // UCL responses all use UCL_Left_016 with a Line, no-responses all use
            // UCL_Left_Noresponse_017, and unmeasureable keys all use 019, regardless of ear or
            // masking.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            // The IP entries match this table's AC entries one for one.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol068, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol120, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol079, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol121, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol112, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Noresponse_l127, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol146, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmeasurable_130, CurveType.None, false));

            // Speech keys here are grouped by ear: left SRT and SRTa first, then right. Dictionary
            // lookups do not depend on insertion order, so this grouping has no effect on results.
            // Masked keys get the masked AC markers, 115 left and 126 right; unmasked keys get 013
            // and 200.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            // Speech MCL and UCL match the 1033 table: 023 for both MCL keys, and 109 for the
            // right-ear and 110 for the left-ear UCL key.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));

            // SDu comes last and follows the masked-marker rule, with 115 for the masked left key
            // and 126 for the masked right key. This table has no DL_DV or SDa keys.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            // Registers the table under 1034.
            audiogramsymbols.Add(1034, tempDictionarysymbols);

            // Table for 1030, the second of the two tables that set the third argument to true.
            // Here every no-response and unmeasureable entry gets true and every response gets
            // false, with no exception. The table has no speech keys, so any speech lookup in it
            // finds nothing.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            // Left AC uses the named markers 024, 013, 116 and 115. The no-response and
            // unmeasureable keys get None and true, and the responses get a Line and false.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            // Unmeasureable AC keys reuse the no-response markers of the same ear and masking. For
            // example, AC_Left_Unmasked_Unmeasureable gives AC_Left_Noresponse_024, None, true,
            // which is identical to AC_Left_Unmasked_Noresponse.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, true));

            // Right-ear AC uses the named markers 124, 200, 128 and 126 and, as on the left,
            // repeats the no-response marker for each unmeasureable key: 124 unmasked and 128
            // masked.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, true));

            // Binaural AC keys use the same markers as the unmasked right-ear keys above: 124 with
            // None and true for the no-response and unmeasureable keys, and 200 with a Line and
            // false for the response.
            tempDictionarysymbols.Add(ComplexTestType.AC_Bin_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.AC_Bin_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Bin_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, true));

            // Bone responses get a Line here, with the named BC markers 166, 175, 152 and 181. All
            // four unmeasureable bone keys get NoSymbol with None and true.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));

            // UCL responses use UCL_Right_Or_Left_ForSpeech_Response_076 when unmasked and
            // NoSymbol when masked. All four have CurveType.None and false, so in this table a UCL
            // response is not given a Line.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            // UCL no-response and unmeasureable keys share UCL_Bin_Noresponse_DK when unmasked and
            // NoSymbol when masked, all with None and true. For example,
            // UCL_Left_Unmasked_Unmeasureable gives the DK marker. No other table uses
            // UCL_Bin_Noresponse_DK.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Bin_Noresponse_DK, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Bin_Noresponse_DK, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Bin_Noresponse_DK, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Bin_Noresponse_DK, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, true));


            // The IP entries here do not copy the AC entries. The left ear uses Symbol068,
            // AC_Left_Masked_Noresponse_DK and Symbol105. Each unmeasureable IP key reuses the
            // matching no-response marker, as the AC keys in this table do.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol068, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_DK, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol105, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol068, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_DK, CurveType.None, true));
            // Right IP: Symbol157 and Symbol050 for the no-response and unmeasureable keys.
            // AC_Right_Unmasked_200 is used for the unmasked response and
            // AC_Right_ShadowPoint_Unmasked_Response_049 for the masked one, both with a Line and
            // false.
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol157, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol050, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_ShadowPoint_Unmasked_Response_049, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol157, CurveType.None, true));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol050, CurveType.None, true));

            // Registers the table under 1030.
            audiogramsymbols.Add(1030, tempDictionarysymbols);


            // Table for 1044; localemapping below also pairs 2068 with it. Its AC block matches
            // the 1034 table except for the masked right no-response and masked right
            // unmeasureable keys, which get Symbol131 and Symbol132 here.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol068, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol120, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol079, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol121, CurveType.None, false));
            // Right AC: Symbol112 and Symbol083 unmasked, Symbol131 and 126 masked, and Symbol146
            // and Symbol132 for the two unmeasureable keys.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol112, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol131, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol146, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol132, CurveType.None, false));

            // Bone responses get a Line curve. Unmeasureable bone keys use Symbol151 and Symbol180
            // on the left and Symbol155 and Symbol185 on the right, the same four markers as the
            // 1036 table.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol151, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol180, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol155, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol185, CurveType.None, false));

            // Every UCL response uses the ForSpeech 076 marker with a Line, every no-response uses
            // UCL_Left_Noresponse_017, and every unmeasureable key uses 019. Ear and masking do
            // not change a UCL entry in this table.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));

            // The IP entries here do not follow this table's AC block; they repeat the IP block of
            // the key-0 table, where masking leaves the marker unchanged. That means 024 and 013
            // on the left, 124 and Symbol083 on the right, and 057 and 135 for the unmeasureable
            // keys.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Speech keys are grouped by ear, left SRT and SRTa first, then right. Masked keys
            // take the masked AC markers 115 and 126, and unmasked keys take 013 and 200.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            // SDu follows the same masked-marker rule as SRT and SRTa in this table. There are no
            // DL_DV keys here.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));

            // Both speech UCL keys use AC_Right_Masked_Response_126 with a Line. That is the same
            // marker the masked right SRT, SRTa and SDu keys use in this table.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            // Registers the table under 1044; the next statement names this key as the target for
            // 2068.
            audiogramsymbols.Add(1044, tempDictionarysymbols);
            // Pairs 2068 with 1044. The target table is registered just above, and 2068 gets no
            // table of its own. Following 2068 to 1044 gives, for example,
            // Speech_Left_MCL_Response the triple 023, Line, false.
            localemapping.Add(2068, 1044);

            // Table for 1053, with no speech keys. Each unmeasureable AC and bone key reuses the
            // no-response marker of the same ear and masking. For example,
            // AC_Right_Masked_Unmeasureable gives AC_Right_Masked_Noresponse_128, just as
            // AC_Right_Masked_Noresponse does.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            // The left unmeasureable keys repeat 024 unmasked and 116 masked, the same markers as
            // the left no-responses above.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));

            // Bone responses get a Line. The unmeasureable bone keys repeat the no-response
            // markers 169, 176, 153 and l182 of the same ear and masking.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));

            // UCL responses use UCL_Left_016 for every ear and masking, and in this table they get
            // CurveType.None rather than a Line. All eight no-response and unmeasureable UCL keys
            // share UCL_Left_Noresponse_017.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));

            // The IP entries repeat the IP block of the key-0 table rather than this table's AC
            // block. So masked and unmasked IP keys share a marker, for example
            // AC_Right_Norepsonse_124 for both right no-responses.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Registers the table under 1053.
            audiogramsymbols.Add(1053, tempDictionarysymbols);

            // Table for 3081. Several AC and bone entries use members suffixed _AUS or _Filled
            // that no earlier table uses. The masked right AC response uses the ShadowPoint 049
            // marker, which the 1030 table used only for IP.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            // Left AC: the unmasked no-response uses AC_Left_Noresponse_035 rather than the 024 of
            // most tables. The masked no-response and masked response use the _AUS markers, and
            // the masked unmeasureable key uses AC_Left_Masked_Unmeasureable.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_035, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_NoResponse_AUS, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_AUS, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Unmeasureable, CurveType.None, false));
            // Right AC uses Symbol112 and Symbol146 for the unmasked no-response and unmeasureable
            // keys, and their _Filled variants for the masked keys. Masking changes only the
            // marker; the curve type stays None and the flag false.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol112, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol112_Filled, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_ShadowPoint_Unmasked_Response_049, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol146, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol146_Filled, CurveType.None, false));

            // Unmasked bone no-responses use the _AUS markers, and masked ones use Symbol178 and
            // Symbol184. Unmeasureable keys use 151, 180, 155 and 185. All four bone responses get
            // a Line.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_NoResponse_AUS, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol178, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol151, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol180, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_NoResponse_AUS, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol184, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol155, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol185, CurveType.None, false));

            // Only unmasked UCL keys carry a marker here: 016 with a Line for responses, 017 for
            // no-responses and 019 for unmeasureable results. Every masked UCL key gets NoSymbol,
            // with the masked responses still keeping a Line.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // The IP entries repeat the IP block of the key-0 table, so each masked IP key shares
            // its marker with the unmasked key of the same ear and result.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // SDu, SRT and SRTa all apply one rule: unmasked keys get the unmasked AC markers 013
            // and 200, and masked keys get the masked AC markers 115 and 126. For example,
            // Speech_Right_SRTa_Masked_Response gives 126.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));

            // Both speech UCL keys use Symbol066, which no other table here uses.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol066, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol066, CurveType.Line, false));

            // Registers the table under 3081.
            audiogramsymbols.Add(3081, tempDictionarysymbols);

            // Table for 1046, with no speech keys. Every unmeasureable AC, bone and UCL key gets
            // NoSymbol, while its IP block, taken from the 1034 table, does give the unmeasureable
            // IP keys numbered markers.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            // Left AC uses Symbol068 for the unmasked no-response and Symbol045 and Symbol044 for
            // the masked no-response and masked response. Only the two responses get a Line.
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol068, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol045, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol044, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            // Right AC uses Symbol157 and Symbol050 for the two no-responses, Symbol083 for the
            // unmasked response, and the ShadowPoint 049 marker for the masked response.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol157, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol050, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_ShadowPoint_Unmasked_Response_049, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // Bone responses get CurveType.None here. The bone no-responses use the numbered
            // markers Symbol150, Symbol178, Symbol154 and Symbol184.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol150, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol178, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol154, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol184, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // Every UCL key in this table has CurveType.None, responses included. Unmasked
            // responses use 016 and unmasked no-responses use 018; every masked or unmeasureable
            // UCL key gets NoSymbol.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // The IP entries repeat the 1034 table's IP block exactly. So the unmeasureable IP
            // keys get Symbol079, Symbol121, Symbol146 and BC_Left_Unmeasurable_130, while their
            // AC counterparts in this table get NoSymbol.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol068, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol120, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol079, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol121, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol112, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Noresponse_l127, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol146, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmeasurable_130, CurveType.None, false));

            // Registers the table under 1046.
            audiogramsymbols.Add(1046, tempDictionarysymbols);

            // Table for 4105, with no speech keys. Its AC block uses named markers throughout,
            // including AC_Right_Unmasked_200 for the unmasked right response, and its IP block
            // repeats that AC block key for key.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Bone responses get CurveType.None, and all four unmeasureable bone keys get
            // NoSymbol. This matches the bone block of the 1031 table.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // UCL here matches the 1031 table: 016 with a Line for unmasked responses,
            // CurveMarkers.Empty with a Line for masked responses, 018 for unmasked no-responses,
            // and NoSymbol for the rest.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // The IP entries match this table's AC block exactly. For example,
            // IP_Right_Unmasked_Response gives 200 with a Line.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Registers the table under 4105.
            audiogramsymbols.Add(4105, tempDictionarysymbols);

            // Table for 1035. Its AC, bone, UCL and IP entries are identical to the key-0 table;
            // only the speech part is smaller, holding SDu alone.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // The bone block is the key-0 table's: responses have a Line, and the unmeasureable
            // keys use 130, 177, 129 and 183.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Noresponse_l127, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmeasurable_130, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Unmeasurable_177, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Unmeasurable_183, CurveType.None, false));

            // The UCL block is the key-0 table's: 109 for right-ear responses, 110 for left-ear
            // responses, 037 for every no-response, and NoSymbol for every unmeasureable key.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // The IP block is the key-0 table's, where masking leaves the marker unchanged.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Only the four SDu speech keys are present, with the unmasked AC marker of each ear
            // for masked and unmasked keys alike. SRT, SRTa, MCL and UCL speech keys are absent
            // from this table.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));

            // Registers the table under 1035.
            audiogramsymbols.Add(1035, tempDictionarysymbols);


            // Table for 1043, with no speech keys. Its AC block uses named markers for
            // no-responses and responses, but numbered ones for unmeasureable results: Symbol079,
            // Symbol121, Symbol168 and Symbol132. No other table uses Symbol168.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol079, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol121, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol168, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol132, CurveType.None, false));

            // Bone responses get a Line. Unmasked unmeasureable bone keys use Symbol151 and
            // Symbol155, and masked ones use the named 177 and 183.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol151, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Unmeasurable_177, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol155, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Unmeasurable_183, CurveType.None, false));

            // UCL responses all use Symbol062 with a Line, and no-responses all use Symbol065 with
            // None. Both markers appear only in this table. All four unmeasureable UCL keys get
            // NoSymbol.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol062, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol062, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol062, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol062, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol065, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol065, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol065, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol065, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // The IP entries repeat the key-0 table's IP block, so every IP unmeasureable key gets
            // 057 on the left or 135 on the right.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Registers the table under 1043.
            audiogramsymbols.Add(1043, tempDictionarysymbols);

            // Table for 1038. Its AC, bone, UCL and IP entries match the key-0 table exactly. The
            // speech part adds SDa keys and gives every SRTa key the aided markers.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Noresponse_l127, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmeasurable_130, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Unmeasurable_177, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Unmeasurable_183, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // SDu gives masked and unmasked keys the same unmasked AC marker for each ear: 013
            // left, 200 right.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));

            // SDa keys use the aided speech markers with CurveType.Dash, which appears only in
            // this table and the 1049 table. All four SDa keys, masked or not, get the Dash.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Dash, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Dash, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Dash, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Dash, false));

            // SRT here gives masked and unmasked keys the unmasked markers 013 and 200, unlike the
            // key-0 table, where masked SRT keys took 115 and 126. All four SRTa keys, masked ones
            // included, use the aided marker of their ear with a Line.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Line, false));

            // Speech MCL and UCL are as in the key-0 table: 023 for both MCL keys, and 109 and 110
            // for the right-ear and left-ear UCL keys.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));

            // Registers the table under 1038.
            audiogramsymbols.Add(1038, tempDictionarysymbols);

            // Table for 1040. Masked AC no-response and unmeasureable keys use the numbered
            // markers Symbol120, Symbol121, Symbol131 and Symbol132, while the unmasked ones keep
            // the named markers 024, 057, 124 and 135.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol120, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol121, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol131, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol132, CurveType.None, false));

            // Bone no-response and unmeasureable keys all use numbered markers in this table:
            // Symbol150, 151, 154, 155, 178, 180, 184 and 185. The four bone responses use named
            // BC markers with a Line.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol154, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol184, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol155, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol185, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol150, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol178, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol151, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol180, CurveType.None, false));

            // UCL responses share the ForSpeech 076 marker with a Line, no-responses share 037,
            // and unmeasureable keys share Symbol039, which no other table uses. Ear and masking
            // do not change a UCL entry.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_ForSpeech_Response_076, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol039, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol039, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol039, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol039, CurveType.None, false));

            // The IP entries repeat the key-0 table's IP block rather than this table's AC block.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // In the speech keys, masked SRT keys use the masked AC markers 115 and 126. Every
            // SRTa key, masked or not, uses the aided marker of its ear. No SDu, SDa or DL_DV keys
            // are present.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Line, false));

            // Speech MCL and UCL are as in the key-0 table.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));

            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));

            // Registers the table under 1040.
            audiogramsymbols.Add(1040, tempDictionarysymbols);

            // Table for 1041, with no speech keys. Its AC, bone and UCL blocks are identical to
            // the 1031 table. Only the IP block differs, because here it repeats the key-0 table's
            // IP block instead of this table's AC entries.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));

            // Bone responses get CurveType.None, and all four unmeasureable bone keys get
            // NoSymbol.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // UCL is as in the 1031 table: Empty with a Line for the masked responses, and
            // NoSymbol for the masked no-responses and all unmeasureable keys.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // The IP entries repeat the key-0 table's IP block. For example,
            // IP_Left_Masked_Unmeasureable gives 057 here, while its AC counterpart gives 119.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Registers the table under 1041.
            audiogramsymbols.Add(1041, tempDictionarysymbols);

            // Table for 5129, with no speech keys. It shares the _Filled right-ear AC markers and
            // the _AUS bone markers with the 3081 table. For the masked left AC keys it uses
            // AC_Left_Masked_Noresponse_DK and Symbol105 instead.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_035, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_DK, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol105, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_DK, CurveType.None, false));
            // Right AC matches the 3081 table except the unmasked response, which uses
            // AC_Right_Unmasked_200 here where 3081 used Symbol083.
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol112, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol112_Filled, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_ShadowPoint_Unmasked_Response_049, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol146, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol146_Filled, CurveType.None, false));

            // Bone entries match the 3081 table except the masked responses, which use Symbol084
            // on the left and Symbol085 on the right, both with a Line.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_NoResponse_AUS, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol178, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol084, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol151, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol180, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_NoResponse_AUS, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.Symbol184, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol085, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol155, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.Symbol185, CurveType.None, false));

            // UCL: unmasked keys use 016, 017 and 019. Masked responses use Empty with a Line. The
            // masked no-responses take the CurveMarkers member written on their own lines, and the
            // masked unmeasureable keys take NoSymbol.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.None, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Noresponse_017, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.None, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Unmeasureable_019, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // The IP entries repeat the key-0 table's IP block.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Registers the table under 5129.
            audiogramsymbols.Add(5129, tempDictionarysymbols);

            // Table for 1045, with no speech keys. It differs from the 4105 table in a single
            // entry, AC_Right_Masked_Unmeasureable, which uses 129 here and 135 there. The 2070
            // table that follows repeats this one entry for entry.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));

            // Bone responses get CurveType.None, and all four unmeasureable bone keys get
            // NoSymbol.
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // UCL is as in the 4105 table: 016 with a Line unmasked, Empty with a Line masked, 018
            // for unmasked no-responses, and NoSymbol for the rest.
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            // The IP entries repeat this table's AC block except the masked right unmeasureable
            // key, which gets 135 on the IP side and 129 on the AC side.
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Registers the table under 1045.
            audiogramsymbols.Add(1045, tempDictionarysymbols);

            // Table for 2070. Every entry equals the matching 1045 entry. It is built as its own
            // Dictionary, so changing either table later leaves the other as it is.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_Noresponse_169, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmasked_166, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Noresponse_153, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_152, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_016, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Empty, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left_Noresponse_018, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Noresponse_116, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Masked_Unmeasureable_119, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Registers the table under 2070.
            audiogramsymbols.Add(2070, tempDictionarysymbols);

            // Table for 1049. Its AC, bone, UCL and IP entries match the key-0 table. Its speech
            // part matches the 1033 table's speech keys, with SDa keys added.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Noresponse_l127, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmeasurable_130, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Unmeasurable_177, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Unmeasurable_183, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // SDu gives masked and unmasked keys the unmasked AC marker of their ear.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDu_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));

            // SDa uses the aided markers with a Dash for all four keys, as in the 1038 table.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Dash, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SDa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Dash, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Dash, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SDa_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Dash, false));

            // SRT masked keys take 115 and 126 here, whereas in the 1038 table they keep 013 and
            // 200.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Masked_Response_115, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_200, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRT_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));

            // Only the unmasked SRTa keys are present, on the aided markers with a Line. Masked
            // SRTa keys are absent from this table.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Left_Aided, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_SRTa_Response, new CurveCurveMarkerInfo(CurveMarkers.Speech_Right_Aided, CurveType.Line, false));

            // Speech MCL and UCL are as in the key-0 table.
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_MCL_Response, new CurveCurveMarkerInfo(CurveMarkers.MCL_Right_Or_Left_Response_023, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Right_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.Speech_Left_UCL_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));

            // Registers the table under 1049.
            audiogramsymbols.Add(1049, tempDictionarysymbols);

            // Last table, for 4108: the key-0 table without any speech keys, which makes it equal
            // to the 1035 table without its SDu keys.
            tempDictionarysymbols = new Dictionary<ComplexTestType, CurveCurveMarkerInfo>();
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.AC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Noresponse_l127, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Noresponse_176, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_175, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Unmeasurable_130, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Left_Masked_Unmeasurable_177, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Noresponse_128, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Masked_Response_126, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Noresponse_l182, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_181, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Unmasked_Unmeasurable_129, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.BC_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.BC_Right_Masked_Unmeasurable_183, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Left_Response_109, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Response_110, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.UCL_Right_Or_Left__Noresponse_037, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.UCL_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.NoSymbol, CurveType.None, false));

            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Noresponse_024, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Response_013, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Left_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Left_Unmasked_Unmeasureable_057, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Noresponse, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Norepsonse_124, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Response, new CurveCurveMarkerInfo(CurveMarkers.Symbol083, CurveType.Line, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Unmasked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));
            tempDictionarysymbols.Add(ComplexTestType.IP_Right_Masked_Unmeasureable, new CurveCurveMarkerInfo(CurveMarkers.AC_Right_Unmasked_Unmeasurable_135, CurveType.None, false));

            // Registers the final table. When the method completes, audiogramsymbols has gained 21
            // tables and localemapping two entries, for 2057 and 2068.
            audiogramsymbols.Add(4108, tempDictionarysymbols);

        }
    }
}
