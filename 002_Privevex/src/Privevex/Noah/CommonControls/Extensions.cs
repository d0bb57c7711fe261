/*
 * Turns a ComplexTestType value into its separate parts (test family, ear, masking, no-response,
 * unmeasurable), rebuilds a ComplexTestType from such parts, and finds the WPF Path drawn as its
 * audiogram marker. Each decoding method is a switch over listed enum members, and anything not
 * listed falls back to a neutral result (None or false). The two Build methods go the other way:
 * they assemble an enum member name from the parts, check it with Enum.IsDefined and parse it,
 * giving None when the name does not exist. InvertedEarValue uses both directions, decoding a
 * value and rebuilding it for the opposite ear. No state is kept between calls; Marker also relies
 * on the LocaleMapper.Instance singleton and on the resource dictionary the caller passes in.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Resources;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Holds only static extension methods and keeps no fields, so calls do not depend on each
    /// other and their order does not matter.
    /// </summary>
    public static class Extensions
    {
        #region ComplexTestType

        /// <summary>
        /// Gives the test family of a ComplexTestType, dropping ear, masking and response status.
        /// Because several families collapse into one SimpleTestType, this mapping cannot be
        /// reversed exactly: SDu, SDa and DL_DV all give SD; SRT and SRTa both give SRT; speech MCL
        /// and UCL give the same result as their tone forms.
        /// </summary>
        public static SimpleTestType TestValue(this ComplexTestType self)
        {
            // Any member missing from the case lists below, including None itself, leaves this
            // default in place.
            SimpleTestType result = SimpleTestType.None;
            switch (self)
            {
                case ComplexTestType.AC_Left_Masked_Noresponse:
                case ComplexTestType.AC_Left_Unmasked_Noresponse:
                case ComplexTestType.AC_Left_Masked_Response:
                case ComplexTestType.AC_Left_Unmasked_Response:
                case ComplexTestType.AC_Left_Unmasked_Unmeasureable:
                case ComplexTestType.AC_Left_Masked_Unmeasureable:
                case ComplexTestType.AC_Right_Masked_Noresponse:
                case ComplexTestType.AC_Right_Unmasked_Noresponse:
                case ComplexTestType.AC_Right_Masked_Response:
                case ComplexTestType.AC_Right_Unmasked_Response:
                case ComplexTestType.AC_Right_Unmasked_Unmeasureable:
                case ComplexTestType.AC_Right_Masked_Unmeasureable:
                case ComplexTestType.AC_Bin_Unmasked_Noresponse:
                case ComplexTestType.AC_Bin_Unmasked_Response:
                case ComplexTestType.AC_Bin_Unmasked_Unmeasureable:
                    {
                        result = SimpleTestType.AC;
                        break;
                    }
                case ComplexTestType.BC_Left_Masked_Noresponse:
                case ComplexTestType.BC_Left_Unmasked_Noresponse:
                case ComplexTestType.BC_Left_Masked_Response:
                case ComplexTestType.BC_Left_Unmasked_Response:
                case ComplexTestType.BC_Left_Unmasked_Unmeasureable:
                case ComplexTestType.BC_Left_Masked_Unmeasureable:
                case ComplexTestType.BC_Right_Masked_Noresponse:
                case ComplexTestType.BC_Right_Unmasked_Noresponse:
                case ComplexTestType.BC_Right_Masked_Response:
                case ComplexTestType.BC_Right_Unmasked_Response:
                case ComplexTestType.BC_Right_Unmasked_Unmeasureable:
                case ComplexTestType.BC_Right_Masked_Unmeasureable:
                case ComplexTestType.BC_Bin_Unmasked_Noresponse:
                case ComplexTestType.BC_Bin_Unmasked_Response:
                case ComplexTestType.BC_Bin_Unmasked_Unmeasureable:
                    {
                        result = SimpleTestType.BC;
                        break;
                    }
                case ComplexTestType.UCL_Right_Masked_Noresponse:
                case ComplexTestType.UCL_Right_Unmasked_Noresponse:
                case ComplexTestType.UCL_Right_Masked_Response:
                case ComplexTestType.UCL_Right_Unmasked_Response:
                case ComplexTestType.UCL_Right_Unmasked_Unmeasureable:
                case ComplexTestType.UCL_Right_Masked_Unmeasureable:
                case ComplexTestType.UCL_Left_Masked_Noresponse:
                case ComplexTestType.UCL_Left_Unmasked_Noresponse:
                case ComplexTestType.UCL_Left_Masked_Response:
                case ComplexTestType.UCL_Left_Unmasked_Response:
                case ComplexTestType.UCL_Left_Unmasked_Unmeasureable:
                case ComplexTestType.UCL_Left_Masked_Unmeasureable:
                case ComplexTestType.UCL_Bin_Unmasked_Noresponse:
                case ComplexTestType.UCL_Bin_Unmasked_Response:
                case ComplexTestType.UCL_Bin_Unmasked_Unmeasureable:
                    {
                        result = SimpleTestType.UCL;
                        break;
                    }
                case ComplexTestType.MCL_Right_Masked_Noresponse:
                case ComplexTestType.MCL_Right_Unmasked_Noresponse:
                case ComplexTestType.MCL_Right_Masked_Response:
                case ComplexTestType.MCL_Right_Unmasked_Response:
                case ComplexTestType.MCL_Right_Unmasked_Unmeasureable:
                case ComplexTestType.MCL_Right_Masked_Unmeasureable:
                case ComplexTestType.MCL_Left_Masked_Noresponse:
                case ComplexTestType.MCL_Left_Unmasked_Noresponse:
                case ComplexTestType.MCL_Left_Masked_Response:
                case ComplexTestType.MCL_Left_Unmasked_Response:
                case ComplexTestType.MCL_Left_Unmasked_Unmeasureable:
                case ComplexTestType.MCL_Left_Masked_Unmeasureable:
                case ComplexTestType.MCL_Bin_Unmasked_Noresponse:
                case ComplexTestType.MCL_Bin_Unmasked_Response:
                case ComplexTestType.MCL_Bin_Unmasked_Unmeasureable:
                    {
                        result = SimpleTestType.MCL;
                        break;
                    }
                // The IP group lists only Left and Right members, with no binaural member.
                case ComplexTestType.IP_Left_Masked_Noresponse:
                case ComplexTestType.IP_Left_Unmasked_Noresponse:
                case ComplexTestType.IP_Left_Masked_Response:
                case ComplexTestType.IP_Left_Unmasked_Response:
                case ComplexTestType.IP_Left_Unmasked_Unmeasureable:
                case ComplexTestType.IP_Left_Masked_Unmeasureable:
                case ComplexTestType.IP_Right_Masked_Noresponse:
                case ComplexTestType.IP_Right_Unmasked_Noresponse:
                case ComplexTestType.IP_Right_Masked_Response:
                case ComplexTestType.IP_Right_Unmasked_Response:
                case ComplexTestType.IP_Right_Unmasked_Unmeasureable:
                case ComplexTestType.IP_Right_Masked_Unmeasureable:
                    {
                        result = SimpleTestType.IP;
                        break;
                    }

                // DL_DV members are grouped with SDu and SDa here, so code that rebuilds a value
                // from this result cannot get a DL_DV member back.
                case ComplexTestType.Speech_Left_SDu_Response:
                case ComplexTestType.Speech_Left_SDu_Masked_Response:
                case ComplexTestType.Speech_Right_SDu_Response:
                case ComplexTestType.Speech_Right_SDu_Masked_Response:
                case ComplexTestType.Speech_Left_SDa_Response:
                case ComplexTestType.Speech_Left_SDa_Masked_Response:
                case ComplexTestType.Speech_Right_SDa_Response:
                case ComplexTestType.Speech_Right_SDa_Masked_Response:
                case ComplexTestType.Speech_Left_DL_DV_Response:
                case ComplexTestType.Speech_Left_DL_DV_Masked_Response:
                case ComplexTestType.Speech_Right_DL_DV_Response:
                case ComplexTestType.Speech_Right_DL_DV_Masked_Response:
                    {
                        result = SimpleTestType.SD;
                        break;
                    }
                // Speech MCL shares SimpleTestType.MCL with the tone MCL members, so this result
                // alone does not show whether the source was a speech or a tone test.
                case ComplexTestType.Speech_Left_MCL_Response:
                case ComplexTestType.Speech_Right_MCL_Response:
                    {
                        result = SimpleTestType.MCL;
                        break;
                    }

                // Speech UCL likewise shares SimpleTestType.UCL with the tone UCL members.
                case ComplexTestType.Speech_Left_UCL_Response:
                case ComplexTestType.Speech_Right_UCL_Response:
                    {
                        result = SimpleTestType.UCL;
                        break;
                    }
                // Aided (SRTa) and unaided (SRT) forms both map to SRT; the aided flag given to
                // BuildComplexSpeechTestType decides which one is built again.
                case ComplexTestType.Speech_Left_SRT_Response:
                case ComplexTestType.Speech_Left_SRT_Masked_Response:
                case ComplexTestType.Speech_Right_SRT_Response:
                case ComplexTestType.Speech_Right_SRT_Masked_Response:
                case ComplexTestType.Speech_Left_SRTa_Response:
                case ComplexTestType.Speech_Left_SRTa_Masked_Response:
                case ComplexTestType.Speech_Right_SRTa_Response:
                case ComplexTestType.Speech_Right_SRTa_Masked_Response:
                    {
                        result = SimpleTestType.SRT;
                        break;
                    }
                // Members not listed above keep the None result instead of throwing.
                default:
                    {
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Gives the same test for the opposite ear. The value is taken apart with TestValue,
        /// MaskingValue, NoResponseValue and UnmeasurableValue and rebuilt with Left and Right
        /// swapped. isAided picks the builder: only an explicit true uses the speech builder (as
        /// aided); null and false both use the tone builder. A binaural value, or one EarValue does
        /// not know, matches neither branch and is returned unchanged.
        /// </summary>
        public static ComplexTestType InvertedEarValue(this ComplexTestType self, bool? isAided = null)
        {
            ComplexTestType result = self;
            // The ear is read once before either branch runs, so the second if still tests the
            // original ear even after the first one has changed result.
            var keea = self.EarValue();
            if (keea == Ear.Right)
            {
                // Example: Speech_Right_SDu_Response with isAided true becomes SD, Left, unmasked,
                // response, aided, which builds "Speech_Left_SDa_Response". Speech values passed
                // without isAided true go to the tone builder, which gives None for SD and SRT.
                // For speech MCL or UCL it gives the tone member of that test, such as
                // MCL_Left_Unmasked_Response.
                if (isAided != null && (bool)isAided)
                    result = BuildComplexSpeechTestType(TestValue(self), Ear.Left, MaskingValue(self), NoResponseValue(self), UnmeasurableValue(self), true);
                else
                    result = BuildComplexToneTestType(TestValue(self), Ear.Left, MaskingValue(self), NoResponseValue(self), UnmeasurableValue(self));
            }
            // A separate if rather than else-if; this is correct only because keea does not change
            // between the two checks.
            if (keea == Ear.Left)
            {
                if (isAided != null && (bool)isAided)
                    result = BuildComplexSpeechTestType(TestValue(self), Ear.Right, MaskingValue(self), NoResponseValue(self), UnmeasurableValue(self), true);
                else
                    result = BuildComplexToneTestType(TestValue(self), Ear.Right, MaskingValue(self), NoResponseValue(self), UnmeasurableValue(self));
            }

            // If the builder rejects the combination, this is ComplexTestType.None and not the
            // original value, so callers should test for None.
            return result;
        }

        /// <summary>
        /// Builds a tone-test member named
        /// "&lt;Test&gt;_&lt;Ear&gt;_&lt;Masked|Unmasked&gt;_&lt;Response|Noresponse|Unmeasureable&gt;".
        /// Example: AC, Ear.Right, masking false, noResponse true, unmeasurable false gives
        /// "AC_Right_Unmasked_Noresponse". The result is None for Ear.All or Ear.None, for
        /// SimpleTestType None, SD or SRT, and for any assembled name the enum does not define.
        /// </summary>
        public static ComplexTestType BuildComplexToneTestType(this SimpleTestType testType, Ear testEar, bool masking, bool noResponse, bool unmeasurable)
        {
            ComplexTestType resultComplexTestType = ComplexTestType.None;
            // All and None are rejected before the switch; the switch's own default catches any
            // other Ear value with no name part here.
            if (testEar != Ear.All && testEar != Ear.None)
            {
                string constructedTestType = null;

                // Each ear becomes the middle part of the member name, and these spellings must
                // match the ComplexTestType member names exactly.
                switch (testEar)
                {
                    case Ear.Left:
                        {
                            constructedTestType = "Left";
                            break;
                        }
                    case Ear.Right:
                        {
                            constructedTestType = "Right";
                            break;
                        }
                    case Ear.BinAural:
                        {
                            constructedTestType = "Bin";
                            break;
                        }
                    default:
                        {
                            return (resultComplexTestType);
                        }
                }

                // SD and SRT have no tone-test form in this builder, so they leave the result at
                // None without logging.
                switch (testType)
                {
                    case SimpleTestType.None:
                    case SimpleTestType.SD:
                    case SimpleTestType.SRT:
                        break;

                    default:
                        {
                            // The SimpleTestType name is used as text, so each SimpleTestType name
                            // must be exactly the prefix used by the matching ComplexTestType
                            // members (AC, BC, UCL, MCL, IP).
                            string endingStrng = testType + "_";
                            {
                                endingStrng = endingStrng + constructedTestType + "_";
                            }
                            // Unmeasurable is checked first and wins: if both unmeasurable and
                            // noResponse are true, an Unmeasureable member is built and noResponse
                            // is ignored.
                            if (!unmeasurable)
                                endingStrng += noResponse ? masking ? "Masked_Noresponse_" : "Unmasked_Noresponse_" : masking ? "Masked_Response_" : "Unmasked_Response_";
                            else
                                endingStrng += masking ? "Masked_Unmeasureable_" : "Unmasked_Unmeasureable_";
                            // Every part added ends in "_", so trimming removes the one left at
                            // the end, e.g. "BC_Left_Masked_Response_" becomes
                            // "BC_Left_Masked_Response".
                            endingStrng = endingStrng.TrimEnd(new char[] { '_' });
                            // IsDefined needs an exact, case-sensitive name match and guards the
                            // Parse that follows; without it, Enum.Parse would throw
                            // ArgumentException for a combination the enum does not have.
                            if (Enum.IsDefined(typeof(ComplexTestType), endingStrng))
                            {
                                resultComplexTestType = (ComplexTestType)Enum.Parse(typeof(ComplexTestType), endingStrng, true);
                            }
                            else
                            {
                                // An impossible combination is written to the trace output only;
                                // no exception is raised and the method returns None.
                                System.Diagnostics.Trace.WriteLine("Attempt to build an invalid ComplexTestType");
                            }
                        }
                        break;
                }
            }
            return (resultComplexTestType);
        }

        /// <summary>
        /// Builds a speech-test member named
        /// "Speech_&lt;Ear&gt;_&lt;Test&gt;&lt;suffix&gt;_&lt;status&gt;". Unlike the tone builder,
        /// an unmasked status adds no "Unmasked" word ("Response", "Noresponse"), while
        /// unmeasurable still adds "Unmasked_Unmeasureable". Any test other than None is tried, and
        /// names the enum does not define give None.
        /// </summary>
        public static ComplexTestType BuildComplexSpeechTestType(this SimpleTestType testType, Ear testEar, bool masking, bool noResponse, bool unmeasurable, bool aided)
        {
            ComplexTestType resultComplexTestType = ComplexTestType.None;
            // Same ear guard as the tone builder: All and None give ComplexTestType.None.
            if (testEar != Ear.All && testEar != Ear.None)
            {
                string constructedTestType = null;

                // Each ear name here already has the "Speech_" prefix, so the later parts only add
                // the test and its status.
                switch (testEar)
                {
                    case Ear.Left:
                        {
                            constructedTestType = "Speech_Left";
                            break;
                        }
                    case Ear.Right:
                        {
                            constructedTestType = "Speech_Right";
                            break;
                        }
                    case Ear.BinAural:
                        {
                            constructedTestType = "Speech_Bin";
                            break;
                        }
                    default:
                        {
                            return (resultComplexTestType);
                        }
                }
                {
                    // SimpleTestType.None is the only test turned away before a name is built;
                    // every other value goes on to the IsDefined check.
                    if (testType != SimpleTestType.None)
                    {
                        // The suffix stays empty for tests other than SD and SRT, so MCL,
                        // Ear.Left, unmasked, response gives "Speech_Left_MCL_Response".
                        string du = string.Empty;
                        switch (testType)
                        {
                            // SD always gets a suffix, "a" when aided and "u" when not, so a DL_DV
                            // value decoded to SD comes back as SDa or SDu.
                            case SimpleTestType.SD:
                                du = aided ? "a" : "u";
                                break;
                            // SRT gets "a" only when aided; unaided SRT keeps the plain name.
                            case SimpleTestType.SRT:
                                du = aided ? "a" : "";
                                break;
                        }
                        string endingStrng = constructedTestType + "_";
                        // Example: SRT, Ear.Right, masking true, noResponse false, unmeasurable
                        // false, aided true builds "Speech_Right_" + "SRTa_" + "Masked_Response_",
                        // which the trim below turns into "Speech_Right_SRTa_Masked_Response".
                        endingStrng += testType + du + "_";

                        // As in the tone builder, unmeasurable takes priority over noResponse, and
                        // masking adds "Masked_" to either status.
                        if (!unmeasurable)
                            endingStrng += noResponse ? masking ? "Masked_Noresponse_" : "Noresponse_" : masking ? "Masked_Response_" : "Response_";
                        else
                            endingStrng += masking ? "Masked_Unmeasureable_" : "Unmasked_Unmeasureable_";
                        // Removes the single underscore left at the end by the last added part.
                        endingStrng = endingStrng.TrimEnd(new char[] { '_' });
                        // The exact-match check stops Enum.Parse from throwing on names the enum
                        // lacks, such as a no-response speech combination.
                        if (Enum.IsDefined(typeof(ComplexTestType), endingStrng))
                        {
                            resultComplexTestType = (ComplexTestType)Enum.Parse(typeof(ComplexTestType), endingStrng, true);
                        }
                        else
                        {
                            // Rejected combinations are only traced, and the method returns None.
                            System.Diagnostics.Trace.WriteLine("Attempt to build an invalid ComplexTestType");
                        }
                    }
                }
            }
            return (resultComplexTestType);
        }

        /// <summary>
        /// Gives the ear a member belongs to. Only tone AC, BC, UCL and MCL members are listed
        /// under BinAural, so a member missing from these lists gives Ear.None, and
        /// InvertedEarValue then returns it unchanged.
        /// </summary>
        public static Ear EarValue(this ComplexTestType self)
        {
            // Ear.None is the result for ComplexTestType.None and for any member not listed below.
            Ear result = Ear.None;
            switch (self)
            {
                case ComplexTestType.AC_Left_Masked_Noresponse:
                case ComplexTestType.AC_Left_Unmasked_Noresponse:
                case ComplexTestType.AC_Left_Masked_Response:
                case ComplexTestType.AC_Left_Unmasked_Response:
                case ComplexTestType.AC_Left_Unmasked_Unmeasureable:
                case ComplexTestType.AC_Left_Masked_Unmeasureable:
                case ComplexTestType.BC_Left_Masked_Noresponse:
                case ComplexTestType.BC_Left_Unmasked_Noresponse:
                case ComplexTestType.BC_Left_Masked_Response:
                case ComplexTestType.BC_Left_Unmasked_Response:
                case ComplexTestType.BC_Left_Unmasked_Unmeasureable:
                case ComplexTestType.BC_Left_Masked_Unmeasureable:
                case ComplexTestType.UCL_Left_Masked_Noresponse:
                case ComplexTestType.UCL_Left_Unmasked_Noresponse:
                case ComplexTestType.UCL_Left_Masked_Response:
                case ComplexTestType.UCL_Left_Unmasked_Response:
                case ComplexTestType.UCL_Left_Unmasked_Unmeasureable:
                case ComplexTestType.UCL_Left_Masked_Unmeasureable:
                case ComplexTestType.MCL_Left_Masked_Noresponse:
                case ComplexTestType.MCL_Left_Unmasked_Noresponse:
                case ComplexTestType.MCL_Left_Masked_Response:
                case ComplexTestType.MCL_Left_Unmasked_Response:
                case ComplexTestType.MCL_Left_Unmasked_Unmeasureable:
                case ComplexTestType.MCL_Left_Masked_Unmeasureable:
                case ComplexTestType.IP_Left_Masked_Noresponse:
                case ComplexTestType.IP_Left_Unmasked_Noresponse:
                case ComplexTestType.IP_Left_Masked_Response:
                case ComplexTestType.IP_Left_Unmasked_Response:
                case ComplexTestType.IP_Left_Unmasked_Unmeasureable:
                case ComplexTestType.IP_Left_Masked_Unmeasureable:
                case ComplexTestType.Speech_Left_SDu_Response:
                case ComplexTestType.Speech_Left_SDu_Masked_Response:
                case ComplexTestType.Speech_Left_SDa_Response:
                case ComplexTestType.Speech_Left_SDa_Masked_Response:
                case ComplexTestType.Speech_Left_SRT_Response:
                case ComplexTestType.Speech_Left_SRT_Masked_Response:
                case ComplexTestType.Speech_Left_SRTa_Response:
                case ComplexTestType.Speech_Left_SRTa_Masked_Response:
                case ComplexTestType.Speech_Left_DL_DV_Response:
                case ComplexTestType.Speech_Left_DL_DV_Masked_Response:
                case ComplexTestType.Speech_Left_UCL_Response:
                case ComplexTestType.Speech_Left_MCL_Response:
                    {
                        result = Ear.Left;
                        break;
                    }

                case ComplexTestType.AC_Right_Masked_Noresponse:
                case ComplexTestType.AC_Right_Unmasked_Noresponse:
                case ComplexTestType.AC_Right_Masked_Response:
                case ComplexTestType.AC_Right_Unmasked_Response:
                case ComplexTestType.AC_Right_Unmasked_Unmeasureable:
                case ComplexTestType.AC_Right_Masked_Unmeasureable:
                case ComplexTestType.BC_Right_Masked_Noresponse:
                case ComplexTestType.BC_Right_Unmasked_Noresponse:
                case ComplexTestType.BC_Right_Masked_Response:
                case ComplexTestType.BC_Right_Unmasked_Response:
                case ComplexTestType.BC_Right_Unmasked_Unmeasureable:
                case ComplexTestType.BC_Right_Masked_Unmeasureable:
                case ComplexTestType.UCL_Right_Masked_Noresponse:
                case ComplexTestType.UCL_Right_Unmasked_Noresponse:
                case ComplexTestType.UCL_Right_Masked_Response:
                case ComplexTestType.UCL_Right_Unmasked_Response:
                case ComplexTestType.UCL_Right_Unmasked_Unmeasureable:
                case ComplexTestType.UCL_Right_Masked_Unmeasureable:
                case ComplexTestType.MCL_Right_Masked_Noresponse:
                case ComplexTestType.MCL_Right_Unmasked_Noresponse:
                case ComplexTestType.MCL_Right_Masked_Response:
                case ComplexTestType.MCL_Right_Unmasked_Response:
                case ComplexTestType.MCL_Right_Unmasked_Unmeasureable:
                case ComplexTestType.MCL_Right_Masked_Unmeasureable:
                case ComplexTestType.IP_Right_Masked_Noresponse:
                case ComplexTestType.IP_Right_Unmasked_Noresponse:
                case ComplexTestType.IP_Right_Masked_Response:
                case ComplexTestType.IP_Right_Unmasked_Response:
                case ComplexTestType.IP_Right_Unmasked_Unmeasureable:
                case ComplexTestType.IP_Right_Masked_Unmeasureable:
                case ComplexTestType.Speech_Right_SDu_Response:
                case ComplexTestType.Speech_Right_SDu_Masked_Response:
                case ComplexTestType.Speech_Right_SDa_Response:
                case ComplexTestType.Speech_Right_SDa_Masked_Response:

                case ComplexTestType.Speech_Right_SRT_Response:
                case ComplexTestType.Speech_Right_SRT_Masked_Response:
                case ComplexTestType.Speech_Right_SRTa_Response:
                case ComplexTestType.Speech_Right_SRTa_Masked_Response:

                case ComplexTestType.Speech_Right_DL_DV_Response:
                case ComplexTestType.Speech_Right_DL_DV_Masked_Response:
                case ComplexTestType.Speech_Right_UCL_Response:
                case ComplexTestType.Speech_Right_MCL_Response:
                    {
                        result = Ear.Right;
                        break;
                    }

                // The binaural group has only Unmasked members, so MaskingValue gives false for
                // every member that gives BinAural here.
                case ComplexTestType.AC_Bin_Unmasked_Noresponse:
                case ComplexTestType.AC_Bin_Unmasked_Response:
                case ComplexTestType.AC_Bin_Unmasked_Unmeasureable:
                case ComplexTestType.BC_Bin_Unmasked_Noresponse:
                case ComplexTestType.BC_Bin_Unmasked_Response:
                case ComplexTestType.BC_Bin_Unmasked_Unmeasureable:
                case ComplexTestType.UCL_Bin_Unmasked_Noresponse:
                case ComplexTestType.UCL_Bin_Unmasked_Response:
                case ComplexTestType.UCL_Bin_Unmasked_Unmeasureable:
                case ComplexTestType.MCL_Bin_Unmasked_Noresponse:
                case ComplexTestType.MCL_Bin_Unmasked_Response:
                case ComplexTestType.MCL_Bin_Unmasked_Unmeasureable:
                    {
                        result = Ear.BinAural;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// True only for the members listed with Masked in their names; every unmasked, binaural or
        /// unlisted member gives false.
        /// </summary>
        public static bool MaskingValue(this ComplexTestType self)
        {
            bool result = false;
            switch (self)
            {
                case ComplexTestType.AC_Left_Masked_Noresponse:
                case ComplexTestType.AC_Left_Masked_Response:
                case ComplexTestType.AC_Left_Masked_Unmeasureable:
                case ComplexTestType.BC_Left_Masked_Noresponse:
                case ComplexTestType.BC_Left_Masked_Response:
                case ComplexTestType.BC_Left_Masked_Unmeasureable:
                case ComplexTestType.UCL_Left_Masked_Noresponse:
                case ComplexTestType.UCL_Left_Masked_Response:
                case ComplexTestType.UCL_Left_Masked_Unmeasureable:
                case ComplexTestType.MCL_Left_Masked_Noresponse:
                case ComplexTestType.MCL_Left_Masked_Response:
                case ComplexTestType.MCL_Left_Masked_Unmeasureable:
                case ComplexTestType.IP_Left_Masked_Noresponse:
                case ComplexTestType.IP_Left_Masked_Response:
                case ComplexTestType.IP_Left_Masked_Unmeasureable:

                case ComplexTestType.Speech_Left_SDu_Masked_Response:
                case ComplexTestType.Speech_Left_SDa_Masked_Response:
                case ComplexTestType.Speech_Left_SRT_Masked_Response:
                case ComplexTestType.Speech_Left_SRTa_Masked_Response:

                case ComplexTestType.Speech_Left_DL_DV_Masked_Response:
                    {
                        result = true;
                        break;
                    }

                // The Right group gives the same result as the Left group; they are listed apart
                // only to keep the list in order.
                case ComplexTestType.AC_Right_Masked_Noresponse:
                case ComplexTestType.AC_Right_Masked_Response:
                case ComplexTestType.AC_Right_Masked_Unmeasureable:
                case ComplexTestType.BC_Right_Masked_Noresponse:
                case ComplexTestType.BC_Right_Masked_Response:
                case ComplexTestType.BC_Right_Masked_Unmeasureable:
                case ComplexTestType.UCL_Right_Masked_Noresponse:
                case ComplexTestType.UCL_Right_Masked_Response:
                case ComplexTestType.UCL_Right_Masked_Unmeasureable:
                case ComplexTestType.MCL_Right_Masked_Noresponse:
                case ComplexTestType.MCL_Right_Masked_Response:
                case ComplexTestType.MCL_Right_Masked_Unmeasureable:
                case ComplexTestType.IP_Right_Masked_Noresponse:
                case ComplexTestType.IP_Right_Masked_Response:
                case ComplexTestType.IP_Right_Masked_Unmeasureable:
                case ComplexTestType.Speech_Right_SDu_Masked_Response:
                case ComplexTestType.Speech_Right_SDa_Masked_Response:
                case ComplexTestType.Speech_Right_SRT_Masked_Response:
                case ComplexTestType.Speech_Right_SRTa_Masked_Response:
                case ComplexTestType.Speech_Right_DL_DV_Masked_Response:
                    {
                        result = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Only tone-test members are listed, so no speech member gives true here and
        /// InvertedEarValue always passes unmeasurable false for speech values.
        /// </summary>
        public static bool UnmeasurableValue(this ComplexTestType self)
        {
            bool result = false;
            switch (self)
            {
                case ComplexTestType.AC_Left_Unmasked_Unmeasureable:
                case ComplexTestType.AC_Left_Masked_Unmeasureable:
                case ComplexTestType.AC_Right_Unmasked_Unmeasureable:
                case ComplexTestType.AC_Right_Masked_Unmeasureable:
                case ComplexTestType.AC_Bin_Unmasked_Unmeasureable:
                case ComplexTestType.BC_Left_Unmasked_Unmeasureable:
                case ComplexTestType.BC_Left_Masked_Unmeasureable:
                case ComplexTestType.BC_Right_Unmasked_Unmeasureable:
                case ComplexTestType.BC_Right_Masked_Unmeasureable:
                case ComplexTestType.BC_Bin_Unmasked_Unmeasureable:
                case ComplexTestType.UCL_Right_Unmasked_Unmeasureable:
                case ComplexTestType.UCL_Right_Masked_Unmeasureable:
                case ComplexTestType.UCL_Left_Unmasked_Unmeasureable:
                case ComplexTestType.UCL_Left_Masked_Unmeasureable:
                case ComplexTestType.UCL_Bin_Unmasked_Unmeasureable:

                case ComplexTestType.MCL_Right_Unmasked_Unmeasureable:
                case ComplexTestType.MCL_Right_Masked_Unmeasureable:
                case ComplexTestType.MCL_Left_Unmasked_Unmeasureable:
                case ComplexTestType.MCL_Left_Masked_Unmeasureable:
                case ComplexTestType.MCL_Bin_Unmasked_Unmeasureable:
                case ComplexTestType.IP_Left_Unmasked_Unmeasureable:
                case ComplexTestType.IP_Left_Masked_Unmeasureable:
                case ComplexTestType.IP_Right_Unmasked_Unmeasureable:
                case ComplexTestType.IP_Right_Masked_Unmeasureable:
                    {
                        result = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Only tone-test members are listed; speech members give false, so the speech builder
        /// builds them again with a Response status.
        /// </summary>
        public static bool NoResponseValue(this ComplexTestType self)
        {
            bool result = false;
            switch (self)
            {
                // Masked and unmasked no-response members both give true, so masking is read
                // separately with MaskingValue.
                case ComplexTestType.AC_Left_Masked_Noresponse:
                case ComplexTestType.AC_Left_Unmasked_Noresponse:
                case ComplexTestType.AC_Right_Masked_Noresponse:
                case ComplexTestType.AC_Right_Unmasked_Noresponse:
                case ComplexTestType.AC_Bin_Unmasked_Noresponse:
                case ComplexTestType.BC_Left_Masked_Noresponse:
                case ComplexTestType.BC_Left_Unmasked_Noresponse:
                case ComplexTestType.BC_Right_Masked_Noresponse:
                case ComplexTestType.BC_Right_Unmasked_Noresponse:
                case ComplexTestType.BC_Bin_Unmasked_Noresponse:
                case ComplexTestType.UCL_Right_Masked_Noresponse:
                case ComplexTestType.UCL_Right_Unmasked_Noresponse:
                case ComplexTestType.UCL_Left_Masked_Noresponse:
                case ComplexTestType.UCL_Left_Unmasked_Noresponse:
                case ComplexTestType.UCL_Bin_Unmasked_Noresponse:
                case ComplexTestType.MCL_Right_Masked_Noresponse:
                case ComplexTestType.MCL_Right_Unmasked_Noresponse:
                case ComplexTestType.MCL_Left_Masked_Noresponse:
                case ComplexTestType.MCL_Left_Unmasked_Noresponse:
                case ComplexTestType.MCL_Bin_Unmasked_Noresponse:
                case ComplexTestType.IP_Left_Masked_Noresponse:
                case ComplexTestType.IP_Left_Unmasked_Noresponse:
                case ComplexTestType.IP_Right_Masked_Noresponse:
                case ComplexTestType.IP_Right_Unmasked_Noresponse:
                    {
                        result = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Gets the WPF Path used to draw a test's marker. LocaleMapper.Instance turns the test
        /// type and regionCode into a CurveMarkers value, whose name is used as a resource key
        /// "CurveMarkers.&lt;name&gt;". The result is null when the marker is None or NoSymbol,
        /// when resources has no such key, or when the stored resource is not a Path, so callers
        /// must allow for null.
        /// </summary>
        public static Path Marker(this ComplexTestType self, ResourceDictionary resources, int regionCode)
        {
            Path result = null;
            // The marker comes from the locale lookup rather than straight from the test type, so
            // the same test can get a different symbol for different region codes.
            CurveMarkers markerToUse = LocaleMapper.Instance.LookupActualMarkerForLocale(self, regionCode);

            switch (markerToUse)
            {
                // None and NoSymbol skip the resource lookup and leave result null.
                case CurveMarkers.None:
                    break;
                case CurveMarkers.NoSymbol:
                    break;
                default:
                    {
                        {
                            // Concat uses the enum member's name, so for AC_Right_Unmasked_200 the
                            // key is "CurveMarkers.AC_Right_Unmasked_200"; resource keys must
                            // match these names exactly.
                            String str = String.Concat("CurveMarkers.", markerToUse);
                            // The Contains check means a missing key simply leaves result null.
                            if (resources.Contains(str))
                            {
                                var tmp = resources[str];
                                // The as cast gives null instead of throwing when the key holds
                                // some other kind of resource.
                                result = tmp as Path;
                            }
                        }
                    }
                    break;
            }

            return (result);
        }

        #endregion
    }
}
