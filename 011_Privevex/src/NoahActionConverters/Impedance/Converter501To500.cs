/*
 * Converts impedance test data held as XML bytes from format 501 into a newly built format 500
 * document, and returns the serialized result or null. Convert parses the input and then runs four
 * independent passes: tympanograms, acoustic reflex tests, and the intact and perforated eardrum
 * Eustachian tube tests. Each pass appends elements to the root of the new document, and a failing
 * pass is reported while the passes after it still run. The passes share private helpers that
 * rebuild admittance curves, compliance pairs, gradients and measurement conditions, reading
 * source names in the default namespace of the source elements. Many inner elements are created
 * without a namespace, and the document is cleaned up once before it is serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Privevex.Noah.ActionConverters;
using log4net;
using Point = NoahActionConverters.Point;

namespace NoahActionConverters.Impedance
{
    /// <summary>
    /// Class for converting Impedance Test Data from format 501 to format 500.
    /// </summary>
    internal class Converter501To500
    {
        /// <summary>
        /// Converts the given Noah public data from format 501 to format 500.
        /// </summary>
        /// <param name="publicData">The public data.</param>
        /// <returns>The converted Noah public data in format 500.</returns>
        internal byte[] Convert(byte[] publicData)
        {
            // An exception that Execute does not catch, such as one thrown while parsing, cleaning
            // up or serializing, reaches the empty catch below. The method then returns null, so a
            // caller sees the same result for unreadable input and for a failed step.
            try
            {
                // Without a root element there is nothing to convert, so null is returned before
                // any output document is created.
                var doc501 = XDocumentUtils.GetXDocument(publicData);
                if (doc501.Root == null)
                {
                    return null;
                }

                // The passes read ns500 back from this document's root, so the wrapper elements
                // they append land in its default namespace.
                var doc500 = XDocumentUtils.GetNewImpedanceDocument(500);

                // The passes run in this order, so tympanograms come before reflex tests, which
                // come before the two Eustachian tube sections in the output root. The first two
                // take (doc500, doc501) and the last two take (doc501, doc500). Execute isolates
                // each pass, so an exception midway keeps whatever that pass had already appended
                // and moves on to the next pass.
                Execute(() => ConvertTympTestData(doc500, doc501));
                Execute(() => ConvertReflexData(doc500, doc501));
                Execute(() => ConvertEustachianTubeFunctionIntactEarDrumTestData(doc501, doc500));
                Execute(() => ConvertEustachianTubeFunctionPerforatedEarDrumTestData(doc501, doc500));

                // Cleanup runs once after all passes, so the passes may append wrappers that end
                // up unused. DisableFormatting asks for output without added indentation.
                XDocumentUtils.RemoveEmptyElements(doc500);
                XDocumentUtils.RemoveEmptyNamespaces(doc500);
                return XDocumentUtils.GetByteArray(doc500, SaveOptions.DisableFormatting);
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Execute the specified action, allowing for failure.
        /// </summary>
        /// <param name="action">The action.</param>
        private static void Execute(Action action)
        {
            // Catching here rather than in Convert lets one failing pass be reported through
            // ErrorFormat while the remaining passes still run. An example is a
            // MeasurementCondition without a ProbeToneFrequency. The exception is not rethrown.
            try
            {
                action();
            }
            catch (Exception ex)
            {
                l.log.ErrorFormat("Exception:\n  {0}", ex);
            }
        }

        /// <summary>
        /// Gets the first or default value in the given list, or <c>null</c> if none are present.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The first or default value in the given list, or <c>null</c> if none are present.
        /// </returns>
        private static string GetFirstOrDefaultValue(IEnumerable<XElement> element)
        {
            // FirstOrDefault stops at the first match, so later duplicates are ignored.
            // XElement.Value returns the concatenated text of the element and all its descendants,
            // not only its direct text.
            var item = element.FirstOrDefault();
            return item != null ? item.Value : null;
        }

        /// <summary>
        /// Gets the value of the given element, or <c>null</c> if not available.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The value of the given element, or <c>null</c> if not available.
        /// </returns>
        private static string GetElementValue(XElement element)
        {
            // Callers can pass the result of Element(...) directly, because that call returns null
            // when the child is absent.
            if (element == null)
            {
                return null;
            }

            return element.Value;
        }

        /// <summary>
        /// Determines whether the given fragment has any of the unsupported result enums in 5.0.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <returns>
        /// Whether the given fragment has any of the unsupported result enums in 5.0.
        /// </returns>
        private static bool HasUnsupportedResultEnums(XElement fragment)
        {
            // A null fragment counts as supported.
            if (fragment == null)
            {
                return false;
            }

            // Only the first direct ResultEnum child is checked. A missing one gives null, which
            // matches none of the four values, so the tympanogram is converted.
            var ns = fragment.GetDefaultNamespace();
            var resultEnumValue = GetFirstOrDefaultValue(fragment.Elements(ns + "ResultEnum"));
            return resultEnumValue == "InsufficientData"
                || resultEnumValue == "RoomNoiseTooHigh"
                || resultEnumValue == "Test"
                || resultEnumValue == "Unknown";
        }

        /// <summary>
        /// Convert the TYMP test data from format 501 to format 500.
        /// </summary>
        /// <param name="doc500">The doc500.</param>
        /// <param name="doc501">The doc501.</param>
        private static void ConvertTympTestData(XDocument doc500, XDocument doc501)
        {
            // Source names are built with doc501's default namespace and output wrappers with
            // doc500's, so lookups in one format never use the other's namespace.
            var ns = doc501.Root != null ? doc501.Root.GetDefaultNamespace() : null;
            var ns500 = doc500.Root != null ? doc500.Root.GetDefaultNamespace() : null;
            // Take(3) runs before the unsupported-result check, so only the first three
            // Tympanogram elements in document order, found at any depth, are considered. If one
            // of them is skipped, fewer than three are written even when later tympanograms exist.
            foreach (var tyympanograms in doc501.Descendants(ns + "Tympanogram").Take(3))
            {
                if (HasUnsupportedResultEnums(tyympanograms))
                {
                    continue;
                }

                // For a non-null tympanogram, ConvertAdmittanceCurve returns either the converted
                // points or a single zero placeholder point, always with child elements, so the
                // curve is always added. As a result convertedResult always has elements, and the
                // final HasElements check passes whenever doc500.Root exists.
                var convertedAdmittanceCurve = ConvertAdmittanceCurve(tyympanograms);
                // A missing MaximumAdmittance still produces a VA element with zero values and
                // Accurate flags. A missing or empty CanalVolume produces null and is left out.
                var convertedMaximumAdmittance = ConvertMaximumAdmittance(tyympanograms.Element(ns + "MaximumAdmittance"));
                var convertedCanalVolume = ConvertCanalVolume(tyympanograms.Element(ns + "CanalVolume"));
                var convertedGradient = ConvertGradient(tyympanograms.Element(ns + "Gradient"));
                // ConvertMeasurementCondition calls First() for ProbeToneFrequency and
                // ProbeToneLevel. A MeasurementCondition that has other content but lacks either
                // element throws InvalidOperationException here, which ends this loop and the
                // whole tympanogram pass. Execute reports it, and tympanograms appended in earlier
                // iterations stay in the output.
                var convertedMeasurementCondition = ConvertMeasurementCondition(tyympanograms.Element(ns + "MeasurementCondition"));

                // Children are appended in a fixed sequence: curve, maximum-admittance VA,
                // canal-volume VA, Gradient, TpPressure, LTM, AR, then MeasurementCondition. The
                // two VA elements are told apart only by their position.
                var convertedResult = new XElement(ns500 + "Tympanogram");
                if (convertedAdmittanceCurve.HasElements)
                {
                    convertedResult.Add(convertedAdmittanceCurve);
                }

                if (convertedMaximumAdmittance != null && convertedMaximumAdmittance.HasElements)
                {
                    convertedResult.Add(convertedMaximumAdmittance);
                }

                if (convertedCanalVolume != null && convertedCanalVolume.HasElements)
                {
                    convertedResult.Add(convertedCanalVolume);
                }

                // ConvertGradient returns an empty Gradient element when the source has no
                // AllowableGradient, and this HasElements check leaves it out.
                if (convertedGradient != null && convertedGradient.HasElements)
                {
                    convertedResult.Add(convertedGradient);
                }

                // TpPressure, LTM and AR are copied as raw text from the first matching direct
                // child. They get no numeric conversion or rounding, unlike the curve pressures.
                var pressureValues = tyympanograms.Elements(ns + "TpPressure").FirstOrDefault();
                if (pressureValues != null)
                {
                    convertedResult.Add(new XElement(ns500 + "TpPressure", pressureValues.Value));
                }

                var ltm = tyympanograms.Elements(ns + "LTM").FirstOrDefault();
                if (ltm != null)
                {
                    convertedResult.Add(new XElement(ns500 + "LTM", ltm.Value));
                }

                var ar = tyympanograms.Elements(ns + "AR").FirstOrDefault();
                if (ar != null)
                {
                    convertedResult.Add(new XElement(ns500 + "AR", ar.Value));
                }

                if (convertedMeasurementCondition != null && convertedMeasurementCondition.HasElements)
                {
                    convertedResult.Add(convertedMeasurementCondition);
                }

                if (convertedResult.HasElements && doc500.Root != null)
                {
                    doc500.Root.Add(convertedResult);
                }
            }
        }

        /// <summary>
        /// Convert the reflex data from format 501 to format 500.
        /// </summary>
        /// <param name="doc500">The doc500.</param>
        /// <param name="doc501">The doc501.</param>
        private static void ConvertReflexData(XDocument doc500, XDocument doc501)
        {
            // ConvertReflexCurves builds the complete list before this loop only appends it. A
            // reflex test that failed inside that method is therefore just absent and does not
            // stop the pass.
            foreach (var reflex in ConvertReflexCurves(doc501, doc500))
            {
                if (doc500.Root != null)
                {
                    doc500.Root.Add(reflex);
                }
            }
        }

        /// <summary>
        /// Convert the EustachianTubeFunctionIntactEarDrumTestData data from format 501 to format 500.
        /// </summary>
        /// <param name="doc501">The doc501.</param>
        /// <param name="doc500">The doc500.</param>
        private static void ConvertEustachianTubeFunctionIntactEarDrumTestData(XDocument doc501, XDocument doc500)
        {
            var ns = doc501.Root != null ? doc501.Root.GetDefaultNamespace() : null;
            var ns500 = doc500.Root != null ? doc500.Root.GetDefaultNamespace() : null;

            // Sections are searched at any depth. When none is present the method returns before
            // adding anything, so documents without this test get no wrapper.
            if (doc501.Descendants(ns + "EustachianTubeFunctionIntactEarDrumTestData").ToList().Count == 0)
            {
                return;
            }

            if (doc500.Root == null)
            {
                return;
            }

            // The wrapper is added first and then found again through Element, which returns the
            // first matching child of the root. No earlier pass adds an element with this name, so
            // it is the one just created. Because the wrapper is attached before it is filled,
            // content added before a later exception remains in the output.
            doc500.Root.Add(new XElement(ns500 + "EustachianTubeFunctionIntactEarDrumTestData"));

            var result500 = doc500.Root.Element(ns500 + "EustachianTubeFunctionIntactEarDrumTestData");
            // Every EustachianTubeFunctionIntactEarDrumTestData section feeds this single output
            // element. The first three AdmittanceCurve elements found at any depth across all
            // sections are converted in document order. ConvertAdmittanceCurve searches with
            // DescendantsAndSelf, so it accepts an AdmittanceCurve element itself as well as a
            // parent that contains one.
            foreach (var admittanceCurve in doc501.Descendants(ns + "EustachianTubeFunctionIntactEarDrumTestData").Descendants(ns + "AdmittanceCurve").Take(3).ToList())
            {
                if (admittanceCurve == null)
                {
                    continue;
                }

                var convertedAdmittanceCurve = ConvertAdmittanceCurve(admittanceCurve);
                if (convertedAdmittanceCurve != null && result500 != null)
                {
                    result500.Add(convertedAdmittanceCurve);
                }
            }

            // Up to three TpPressure values, taken only from direct children of the sections, are
            // copied verbatim as text.
            foreach (var pressureValue in doc501.Descendants(ns + "EustachianTubeFunctionIntactEarDrumTestData").Elements(ns + "TpPressure").Take(3))
            {
                if (pressureValue != null && result500 != null)
                {
                    result500.Add(new XElement(ns500 + "TpPressure", pressureValue.Value));
                }
            }

            // Only the first CanalVolume found is used. ConvertCanalVolume returns null for an
            // absent or empty one, and that null is then skipped.
            var convertedCanalVolume = ConvertCanalVolume(doc501.Descendants(ns + "EustachianTubeFunctionIntactEarDrumTestData").Descendants(ns + "CanalVolume").FirstOrDefault());
            if (convertedCanalVolume != null && result500 != null)
            {
                result500.Add(convertedCanalVolume);
            }

            // The same First() calls apply as in the tympanogram pass. A MeasurementCondition that
            // lacks ProbeToneFrequency or ProbeToneLevel throws, the curves and pressures already
            // added stay in place, and Execute reports the error.
            var convertedMeasurementCondition = ConvertMeasurementCondition(doc501.Descendants(ns + "EustachianTubeFunctionIntactEarDrumTestData").Descendants(ns + "MeasurementCondition").FirstOrDefault());
            if (convertedMeasurementCondition == null)
            {
                return;
            }

            if (result500 != null)
            {
                result500.Add(convertedMeasurementCondition);
            }
        }

        /// <summary>
        /// Convert the EustachianTubeFunctionPerforatedEarDrumTestData data from format 501 to format 500.
        /// </summary>
        /// <param name="doc501">The doc501.</param>
        /// <param name="doc500">The doc500.</param>
        private static void ConvertEustachianTubeFunctionPerforatedEarDrumTestData(XDocument doc501, XDocument doc500)
        {
            var ns = doc501.Root != null ? doc501.Root.GetDefaultNamespace() : null;
            var ns500 = doc500.Root != null ? doc500.Root.GetDefaultNamespace() : null;

            // As in the intact-eardrum pass, nothing is written when no section exists, and all
            // sections feed one output element.
            if (doc501.Descendants(ns + "EustachianTubeFunctionPerforatedEarDrumTestData").ToList().Count == 0)
            {
                return;
            }

            if (doc500.Root == null)
            {
                return;
            }

            doc500.Root.Add(new XElement(ns500 + "EustachianTubeFunctionPerforatedEarDrumTestData"));

            var result500 = doc500.Root.Element(ns500 + "EustachianTubeFunctionPerforatedEarDrumTestData");
            // Up to 200 Admittance children are copied, each rebuilt as an Admittance element
            // holding PtpPressure and TpPressure text. GetElementValue turns a missing source
            // child into an empty output element rather than an exception. For example, a source
            // entry with only PtpPressure 10 yields PtpPressure 10 and an empty TpPressure.
            foreach (var calculated in doc501.Descendants(ns + "EustachianTubeFunctionPerforatedEarDrumTestData").Elements(ns + "Admittance").Take(200))
            {
                if (calculated != null && result500 != null)
                {
                    result500.Add(
                        new XElement(
                            ns500 + "Admittance", new object[]
                            {
                                new XElement(ns500 + "PtpPressure", GetElementValue(calculated.Element(ns + "PtpPressure"))),
                                new XElement(
                                    ns500 + "TpPressure", GetElementValue(calculated.Element(ns + "TpPressure")))
                            }));
                }
            }

            // EvaluatedPressure, LTM and AR each keep at most their first three direct-child
            // occurrences, counted in document order across all sections, and each is copied as
            // text.
            foreach (var pressureValue in doc501.Descendants(ns + "EustachianTubeFunctionPerforatedEarDrumTestData").Elements(ns + "EvaluatedPressure").Take(3))
            {
                if (pressureValue != null && result500 != null)
                {
                    result500.Add(new XElement(ns500 + "EvaluatedPressure", pressureValue.Value));
                }
            }

            foreach (var ltm in doc501.Descendants(ns + "EustachianTubeFunctionPerforatedEarDrumTestData").Elements(ns + "LTM").Take(3))
            {
                if (ltm != null && result500 != null)
                {
                    result500.Add(new XElement(ns500 + "LTM", ltm.Value));
                }
            }

            foreach (var ar in doc501.Descendants(ns + "EustachianTubeFunctionPerforatedEarDrumTestData").Elements(ns + "AR").Take(3))
            {
                if (ar != null && result500 != null)
                {
                    result500.Add(new XElement(ns500 + "AR", ar.Value));
                }
            }

            // Only the first HBR is kept. When there is none the method ends, and since this is
            // the last step nothing else is skipped.
            var hbr = doc501.Descendants(ns + "EustachianTubeFunctionPerforatedEarDrumTestData").Elements(ns + "HBR").FirstOrDefault();
            if (hbr == null)
            {
                return;
            }

            if (result500 != null)
            {
                result500.Add(new XElement(ns500 + "HBR", hbr.Value));
            }
        }

        /// <summary>
        /// Gets the admittance points.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <param name="isMeasured">if set to <c>true</c> [is measured].</param>
        /// <returns></returns>
        private static IList<object> GetAdmittancePoints(XElement fragment, bool isMeasured)
        {
            // Returns null only for a null fragment. Otherwise it returns a list, possibly empty,
            // and ConvertAdmittanceCurve treats an empty list as the no-points case.
            if (fragment == null)
            {
                return null;
            }

            var ns = fragment.GetDefaultNamespace();

            IEnumerable<object> admittancePoints;
            // The two paths nest differently: measured points sit under
            // AdmittanceCurve/Measured/PointList, and calculated ones under
            // AdmittanceCurve/PointList/Calculated. ConvertAdmittanceCurve reads the
            // anonymous-type properties DeltaP, StG, StB and DeltaV back through dynamic, so
            // renaming them fails only at run time.
            if (isMeasured)
            {
                // The explicit float casts throw ArgumentNullException when G or B is missing and
                // FormatException when it is not a valid number. The query runs when it is
                // materialized at the end of this method, so one such point stops the whole curve
                // conversion. TpPressure is kept as a string and converted later.
                admittancePoints = fragment
                    .DescendantsAndSelf(ns + "AdmittanceCurve")
                    .Descendants(ns + "Measured")
                    .Descendants(ns + "PointList")
                    .Elements(ns + "YtmPoint")
                    .Select(calculated => new
                    {
                        DeltaP = (string)calculated.Element(ns + "TpPressure"),
                        StG = (float)calculated.Element(ns + "G"),
                        StB = (float)calculated.Element(ns + "B")
                    });
            }
            else
            {
                // Only AdmittanceVolume is read here, because calculated curves have no separate B
                // component; the caller later writes 0 for B. A missing or non-numeric
                // AdmittanceVolume throws in the same way as G and B above.
                admittancePoints = fragment
                    .DescendantsAndSelf(ns + "AdmittanceCurve")
                    .Descendants(ns + "PointList")
                    .Descendants(ns + "Calculated")
                    .Elements(ns + "YtmPoint")
                    .Select(calculated => new
                    {
                        DeltaP = (string)calculated.Element(ns + "TpPressure"),
                        DeltaV = (float)calculated.Element(ns + "AdmittanceVolume")
                    });
            }

            // The query is materialized here so the caller can take Count and enumerate the points
            // more than once without repeating the XML search.
            return admittancePoints as IList<object> ?? admittancePoints.ToList();
        }

        /// <summary>
        /// Determines whether the admittance curve is measured.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <returns>Whether the admittance curve is measured.</returns>
        private static bool IsAdmittanceCurveMeasured(XElement fragment)
        {
            // Only the presence of a Measured element under the AdmittanceCurve decides the path.
            // If that Measured element holds no points, the curve is converted as the zero
            // placeholder.
            var ns = fragment.GetDefaultNamespace();
            return fragment.DescendantsAndSelf(ns + "AdmittanceCurve").Descendants(ns + "Measured").Any();
        }

        /// <summary>
        /// Converts the admittance curve.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <returns></returns>
        private static XElement ConvertAdmittanceCurve(XElement fragment)
        {
            if (fragment == null)
            {
                return null;
            }

            var ns = fragment.GetDefaultNamespace();
            // Curves with more than this many points are reduced before writing; at or below the
            // limit every point is kept.
            const int MaxNumberOfPoints = 250;

            var isMeasured = IsAdmittanceCurveMeasured(fragment);

            var admittancePoints = GetAdmittancePoints(fragment, isMeasured);
            var numPoints = admittancePoints.Count;

            // With no points the result is a placeholder curve: one Point with pressure 0 and
            // compliance G 0 and B 0, plus UnitValueNames with both names set to Accurate.
            if (numPoints == 0)
            {
                return new XElement("ReflexAdmittanceCurve",
                    new object[]
                    {
                        new XElement("Point", 
                            new object[]
                            {
                                new XElement("Presssure", "0"),
                                new XElement("Compliance", 
                                    new object[]
                                    {
                                        new XElement("G", "0"),
                                        new XElement("B", "0")
                                    })
                            }),
                        new XElement("UnitValueNames", 
                            new object[]
                            {
                                new XElement("VolumeName", "Accurate"),
                                new XElement("PressureName", "Accurate")
                            })
                    });
            }
            
            if (numPoints > 0)
            {
                // Measured curves carry two unit values, both read from the first
                // MeasuredAdmittanceUnit. AdmittanceUnit feeds admittanceType, used for G and
                // VolumeName. AdmittanceType feeds admittanceAccuracy, used for B and
                // PressureName. Calculated curves read only the Admittance value of the first
                // CalculatedAdmittanceUnit, so admittanceAccuracy stays null and becomes Accurate
                // below.
                string admittanceType = null;
                string admittanceAccuracy = null;
                if (isMeasured)
                {
                    var calcAdmittanceCurve = fragment.Descendants(ns + "Measured").Descendants(ns + "MeasuredAdmittanceUnit").FirstOrDefault();
                    if (calcAdmittanceCurve != null)
                    {
                        var admittance = calcAdmittanceCurve.Element(ns + "AdmittanceUnit");
                        admittanceType = admittance != null ? admittance.Value : null;
                        var admittanceAccuracyElement = calcAdmittanceCurve.Element(ns + "AdmittanceType");
                        admittanceAccuracy = admittanceAccuracyElement != null ? admittanceAccuracyElement.Value : null;
                    }
                }
                else
                {
                    var calcAdmittanceCurve = fragment.Descendants(ns + "PointList").Descendants(ns + "CalculatedAdmittanceUnit").FirstOrDefault();
                    if (calcAdmittanceCurve != null)
                    {
                        var admittanceElement = calcAdmittanceCurve.Element(ns + "Admittance");
                        admittanceType = admittanceElement != null ? admittanceElement.Value : null;
                    }
                }

                // A missing unit and the value Inaccurate both become Accurate; any other value
                // passes through unchanged.
                if (admittanceType == null || admittanceType == "Inaccurate")
                {
                    admittanceType = "Accurate";
                }

                if (admittanceAccuracy == null || admittanceAccuracy == "Inaccurate")
                {
                    admittanceAccuracy = "Accurate";
                }
                
                // Each point is built from the pressure parsed by ValueConverter.GetDoubleValue,
                // two compliance components and its zero-based position i in the source list.
                // Measured curves take G and B from StG and StB. Calculated curves store
                // AdmittanceVolume as G and 0 as B. The dynamic casts widen the stored floats to
                // double.
                var points = new List<Point>();
                points.AddRange(isMeasured ? 
                    admittancePoints.Select<object, Point>((t, i) => new Point(
                        ValueConverter.GetDoubleValue(((dynamic)t).DeltaP),
                        (double)((dynamic)t).StG,
                        (double)((dynamic)t).StB,
                        i)).ToList() :
                    admittancePoints.Select<object, Point>((t, i) => new Point(
                        ValueConverter.GetDoubleValue(((dynamic)t).DeltaP),
                        (double)((dynamic)t).DeltaV,
                        0,
                        i)).ToList());
                
                // For example, a curve with 400 points is passed to
                // DataReduction.DpReductionVariant with a limit of 250, while a curve with exactly
                // 250 points is written unchanged.
                var points128 = numPoints > MaxNumberOfPoints ? DataReduction.DpReductionVariant(points, MaxNumberOfPoints) : points;

                var point = new XElement("ReflexAdmittanceCurve");

                // Pressures are rounded with Math.Round's default midpoint-to-even rule, so 12.5
                // becomes 12 and 13.5 becomes 14. Each point's G is converted with the
                // admittanceType unit.
                foreach (var tuple in points128)
                {
                    if (isMeasured)
                    {
                        point.Add(new XElement(
                            "Point",
                            new object[]
                            {
                                new XElement("Presssure", Math.Round(tuple.Presssure)),
                                new XElement(
                                    "Compliance",
                                    new object[]
                                    {
                                        new XElement("G", ValueConverter.GetFormat500ComplianceValue(tuple.G, admittanceType)), 
                                        new XElement("B", ValueConverter.GetFormat500ComplianceValue(tuple.B, admittanceAccuracy))
                                    })
                            }));
                    }
                    else
                    {
                        // Calculated curves always write B as 0 because they carry a single
                        // component.
                        point.Add(new XElement(
                            "Point",
                            new object[]
                            {
                                new XElement("Presssure", Math.Round(tuple.Presssure)),
                                new XElement(
                                    "Compliance",
                                    new object[]
                                    {
                                        new XElement("G", ValueConverter.GetFormat500ComplianceValue(tuple.G, admittanceType)),
                                        new XElement("B", 0)
                                    })
                            }));
                    }
                }

                // For calculated curves both names take admittanceType; for measured curves
                // PressureName takes admittanceAccuracy.
                var unitValueNames = new XElement("UnitValueNames");

                unitValueNames.Add(
                    new object[]
                    {
                        new XElement("VolumeName", admittanceType), 
                        !isMeasured ? new XElement("PressureName", admittanceType) : new XElement("PressureName", admittanceAccuracy)
                    });

                point.Add(unitValueNames);
                return point;
            }

            return null;
        }

        /// <summary>
        /// Gets the preferred reflex curves.
        /// </summary>
        /// <param name="reflexTests">The reflex tests.</param>
        /// <param name="maxNumberOfCurves">The maximum number of curves.</param>
        /// <returns>The preferred reflex curves.</returns>
        private static List<XElement> GetPreferredReflexCurves(List<XElement> reflexTests, int maxNumberOfCurves)
        {
            var convertedReflexElements = new List<XElement>();

            // An empty list is returned rather than null. ConvertReflexCurves calls this method
            // only when there are more than 16 tests.
            if (reflexTests == null || reflexTests.Count == 0)
            {
                return convertedReflexElements;
            }

            // Each test is put in a priority group. Group 1 is a Left measurement whose direct
            // PtpSoundPressureLevel is 95, group 3 is RAT_Ipsi, group 4 is RAT_Contra, and group 5
            // is everything else. Only group 1 entries carry a SignalLevel, which serves as the
            // secondary sort key.
            var list = new List<ReflexCurveData>();

            foreach (var reflexTest in reflexTests)
            {
                var ns = reflexTest.GetDefaultNamespace();

                // A test counts as measured when any Tympanograms/AdmittanceCurve in it has a
                // Measured child. Its signal level is then fixed at 95 instead of being read from
                // PrevailingAttenuatorFactorEnum.
                var hasMeasuredCurves =
                    reflexTest.Descendants(ns + "Tympanograms").Descendants(ns + "AdmittanceCurve").Elements(ns + "Measured").Any();

                var ipsilateralSoundLevel = GetElementValue(reflexTest.Element(ns + "PtpSoundPressureLevel"));

                var attenuationFactor = hasMeasuredCurves
                                            ? "95"
                                            : GetFirstOrDefaultValue(
                                                reflexTest.Descendants(ns + "Tympanograms").Descendants(ns + "AdmittanceCurve").Elements(
                                                    ns + "PrevailingAttenuatorFactorEnum"));
                
                // The side is the first SideName under any MeasurementCondition of the test. The
                // same value is compared with Left and with the RAT_Ipsi and RAT_Contra names.
                var sideName = GetFirstOrDefaultValue(
                    reflexTest.Descendants(ns + "MeasurementCondition").Elements(ns + "SideName"));

                if (sideName == "Left" && ipsilateralSoundLevel == "95")
                {
                    list.Add(new ReflexCurveData { GroupNumber = 1, ReflexTest = reflexTest, SignalLevel = attenuationFactor });
                }
                else if (sideName == "Left" && ipsilateralSoundLevel == "95" && attenuationFactor == null)
                {
                    list.Add(new ReflexCurveData { GroupNumber = 2, ReflexTest = reflexTest, SignalLevel = attenuationFactor });
                }
                else if (sideName == "RAT_Ipsi")
                {
                    list.Add(new ReflexCurveData { GroupNumber = 3, ReflexTest = reflexTest });
                }
                else if (sideName == "RAT_Contra")
                {
                    list.Add(new ReflexCurveData { GroupNumber = 4, ReflexTest = reflexTest });
                }
                else
                {
                    list.Add(new ReflexCurveData { GroupNumber = 5, ReflexTest = reflexTest });
                }
            }

            // OrderBy and ThenBy sort stably, so tests that tie on both keys keep their document
            // order. SignalLevel is compared as a string with the default comparer, so null sorts
            // first and 100 sorts before 95. Example: 20 tests split into three group 1, two group
            // 3 and fifteen group 5 give the three group 1 tests, the two group 3 tests and the
            // first eleven group 5 tests in document order.
            var orderByData = list.OrderBy(x => x.GroupNumber).ThenBy(x => x.SignalLevel);
            var orderedGroupedCurveData = orderByData.Take(maxNumberOfCurves);

            convertedReflexElements.AddRange(orderedGroupedCurveData.Select(orderedGroupedCurve => orderedGroupedCurve.ReflexTest));
            return convertedReflexElements;
        }

        /// <summary>
        /// Converts the reflex curves.
        /// </summary>
        /// <param name="doc501">The doc501.</param>
        /// <param name="doc500">The doc500.</param>
        /// <returns>The converted reflex curves.</returns>
        private static List<XElement> ConvertReflexCurves(XDocument doc501, XDocument doc500)
        {
            var ns = doc501.Root != null ? doc501.Root.GetDefaultNamespace() : null;
            var ns500 = doc500.Root != null ? doc500.Root.GetDefaultNamespace() : null;
            var convertedReflexElements = new List<XElement>();

            // All reflex tests in the document are gathered at any depth. With 16 or fewer, they
            // are converted in document order. With more than 16, only the 16 chosen by
            // GetPreferredReflexCurves are converted, in its group order rather than document
            // order.
            var reflexTests = doc501.Descendants(ns + "ReflexAcousticTest").ToList();
            const int MaxNumberOfCurves = 16;
            if (reflexTests.Count > MaxNumberOfCurves)
            {
                reflexTests = GetPreferredReflexCurves(reflexTests, MaxNumberOfCurves);
            }

            foreach (var reflexTest in reflexTests)
            {
                // Each test is converted inside its own try block. A test that throws is reported
                // through ErrorFormat and left out, while later tests are still converted. The
                // converted element joins the result list only after all its parts succeed.
                try
                {
                    var convertedReflex = new XElement(ns500 + "ReflexAcousticTest");

                    var allAdmittanceCurves = reflexTest.Descendants(ns + "ReflexAdmittanceCurve");

                    // True when any ReflexAdmittanceCurve of this test contains a Tympanograms
                    // element, not only the first curve. This one flag chooses the measured or
                    // calculated path for every curve of the test.
                    var firstCurveHasMeasuredPoints =
                        allAdmittanceCurves.Descendants(ns + "Tympanograms").Any();

                    // The unit tuple comes from the first MeasuredAdmittanceUnit or
                    // CalculatedAdmittanceUnit in the test, and it is null when that element is
                    // absent. If points are present, the projections below dereference it and
                    // throw, and the catch then leaves this test out.
                    var admittanceUnit = firstCurveHasMeasuredPoints
                                                 ? GetAdmittanceUnit(
                                                     reflexTest.Descendants(ns + "ReflexAdmittanceCurve")
                                                         .Descendants(ns + "Tympanograms")
                                                         .Descendants(ns + "MeasuredAdmittanceUnit")
                                                         .FirstOrDefault())
                                                 : GetAdmittanceUnit(
                                                     reflexTest.Descendants(ns + "ReflexAdmittanceCurve")
                                                         .Descendants(ns + "PointList")
                                                         .Descendants(ns + "CalculatedAdmittanceUnit")
                                                         .FirstOrDefault());

                    // The limit covers the points of all curves of the test together, not each
                    // curve: the first 128 YtmPoint elements in document order are kept.
                    const int AdmittanceCurveMaxPoints = 128;

                    var validAdmittanceCurves = new List<dynamic>();

                    if (firstCurveHasMeasuredPoints)
                    {
                        // B0 and G0 are the first baseline components found in the test.
                        // GetValueOrNull yields nullable doubles, and adding a null baseline makes
                        // the lifted sums below null as well.
                        var b0 = ValueConverter.GetValueOrNull<double>(
                            allAdmittanceCurves.Descendants(ns + "Tympanograms").Descendants(ns + "B0").FirstOrDefault());
                        var g0 = ValueConverter.GetValueOrNull<double>(
                            allAdmittanceCurves.Descendants(ns + "Tympanograms").Descendants(ns + "G0").FirstOrDefault());

                        var first = allAdmittanceCurves
                            .Descendants(ns + "Tympanograms")
                            .Descendants(ns + "Measured")
                            .Descendants(ns + "YtmPoint")
                            .Take(AdmittanceCurveMaxPoints);

                        // Each point's components are shifted by the baseline, turned into an
                        // admittance magnitude, and the change from the baseline magnitude becomes
                        // G. Example: B0 3 and G0 4 give Y0 5; a point with B 3 and G 4 gives b 6,
                        // g 8, Y 10 and a change of 5. If either baseline is missing, both
                        // magnitudes are 0 and the change is 0. If only a point component is
                        // missing, Y is 0 and the change is -Y0.
                        validAdmittanceCurves = (from x in first
                                                 let b = ValueConverter.GetValueOrNull<double>(x.Element(ns + "B")) + b0
                                                 let g = ValueConverter.GetValueOrNull<double>(x.Element(ns + "G")) + g0
                                                 let numericY0 = b0.HasValue && g0.HasValue ? Math.Sqrt(b0.Value * b0.Value + g0.Value * g0.Value) : 0d
                                                 let numericY = b.HasValue && g.HasValue ? Math.Sqrt(b.Value * b.Value + g.Value * g.Value) : 0d
                                                 let numericDeltaY = numericY - numericY0
                                                 select new
                                                 {
                                                     // YTPoint keeps the raw PtpPressure text for
                                                     // rounding below. Delta0 is always the converted
                                                     // value of zero in the second unit and becomes the B
                                                     // component of each measured point.
                                                     YTPoint = (string)x.Element(ns + "PtpPressure"),
                                                     Deltav = ValueConverter.GetFormat500ComplianceValue(numericDeltaY, admittanceUnit.Item1),
                                                     Delta0 = ValueConverter.GetFormat500ComplianceValue(0d, admittanceUnit.Item2)
                                                 }).ToList<dynamic>();
                    }
                    else
                    {
                        // Calculated points take AdmittanceVolume as the change directly, with no
                        // baseline involved. The XElement itself is passed to
                        // GetFormat500ComplianceValue.
                        var first = allAdmittanceCurves
                            .Descendants(ns + "PointList")
                            .Descendants(ns + "Calculated")
                            .Descendants(ns + "YtmPoint")
                            .Take(AdmittanceCurveMaxPoints);

                        validAdmittanceCurves = first.Select(
                            x => new
                            {
                                YTPoint = (string)x.Element(ns + "PtpPressure"),
                                Deltav = ValueConverter.GetFormat500ComplianceValue(
                                x.Element(ns + "AdmittanceVolume"), admittanceUnit.Item1),
                                Delta0 = 0,
                            }).ToList<dynamic>();
                    }

                    if (validAdmittanceCurves.Any())
                    {
                        var admittanceCurve = new XElement(ns500 + "ReflexAdmittanceCurve");
                        
                        foreach (var x in validAdmittanceCurves)
                        {
                            // PtpPressure is rounded to three decimals. For example, -123.45678
                            // becomes -123456.78 after multiplying, -123457 after rounding and
                            // -123.457 after dividing.
                            XElement yTPoint = new XElement(
                                ns500 + "Point",
                                new XElement(
                                    ns500 + "PtpPressure",
                                    Math.Round(ValueConverter.GetValueOrNull<double>(x.YTPoint) * 1000) / 1000));

                            yTPoint.Add(firstCurveHasMeasuredPoints
                                            ? new XElement(
                                                ns500 + "Compliance",
                                                new object[]
                                                    {
                                                        new XElement(ns500 + "G", x.Deltav),
                                                        new XElement(ns500 + "B", x.Delta0)
                                                    })
                                            : new XElement(
                                                ns500 + "Compliance",
                                                new object[]
                                                    {
                                                        new XElement(ns500 + "G", x.Deltav),
                                                        new XElement(ns500 + "B", "0")
                                                    }));

                            admittanceCurve.Add(yTPoint);
                        }

                        // When a unit tuple exists, the curve ends with a ComplianceType holding
                        // Vol and Gf, each passed through FixInvalidEnum. Measured tests use Item1
                        // for Vol and Item2 for Gf. Calculated tests use Item1 for both, which
                        // equals Item2 whenever the unit element has an Admittance child.
                        if (admittanceUnit != null)
                        {
                            var measuredComplianceType = firstCurveHasMeasuredPoints
                                                             ? new XElement(
                                                                 ns500 + "ComplianceType",
                                                                 new object[]
                                                                 {
                                                                     new XElement(
                                                                         ns500 + "Vol", FixInvalidEnum(admittanceUnit.Item1)),
                                                                     new XElement(ns500 + "Gf", FixInvalidEnum(admittanceUnit.Item2))
                                                                 })
                                                             : new XElement(
                                                                 ns500 + "ComplianceType",
                                                                 new object[]
                                                                 {
                                                                     new XElement(ns500 + "Vol", FixInvalidEnum(admittanceUnit.Item1)),
                                                                     new XElement(ns500 + "Gf", FixInvalidEnum(admittanceUnit.Item1))
                                                                 });
                                admittanceCurve.Add(measuredComplianceType);
                        }

                        convertedReflex.Add(admittanceCurve);
                    }
                    else
                    {
                        // A test without points still gets a curve: a single Point whose
                        // PtpPressure is 0, with no Compliance element.
                        var admittanceCurve = new XElement(ns500 + "ReflexAdmittanceCurve");
                        var point = new XElement(
                                    ns500 + "Point",
                                    new XElement(ns500 + "PtpPressure", 0));
                        admittanceCurve.Add(point);
                        convertedReflex.Add(admittanceCurve);
                    }
                    

                    // A result element is attempted only when the test has a direct
                    // ReflexThreshold child. ConvertResultOfReflexTest may still return null, and
                    // an empty result is also left out.
                    if (reflexTest.Element(ns + "ReflexThreshold") != null)
                    {
                        var resultOfReflexTest = ConvertResultOfReflexTest(reflexTest);

                        if (resultOfReflexTest != null && !resultOfReflexTest.IsEmpty)
                        {
                            convertedReflex.Add(resultOfReflexTest);
                        }
                    }

                    // ConvertAdmittanceMeasurementCondition returns null when the test has no
                    // MeasurementCondition. XContainer.Add ignores null, so the reflex test is
                    // then written without one.
                    var measurementConditionVal = ConvertAdmittanceMeasurementCondition(reflexTest);
                    convertedReflex.Add(measurementConditionVal);

                    convertedReflexElements.Add(convertedReflex);
                }
                catch (Exception ex)
                {
                    l.log.ErrorFormat("Exception:\n  {0}", ex);
                }
            }

            return convertedReflexElements;
        }

        /// <summary>
        /// Parses the given value as an XML boolean.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <returns>The parsed boolean, or <c>null</c> if the value is not a valid XML boolean.</returns>
        private static bool? GetXmlBool(string val)
        {
            // XmlConvert.ToBoolean accepts only the XML Schema forms true, false, 1 and 0, with
            // surrounding whitespace allowed. Any other text throws, is reported through
            // ErrorFormat and yields null, so each non-boolean token that
            // ConvertResultOfReflexTest handles produces an error log entry.
            try
            {
                return XmlConvert.ToBoolean(val);
            }
            catch (Exception ex)
            {
                l.log.ErrorFormat("Exception:\n  {0}", ex);
            }

            return null;
        }

        /// <summary>
        /// Converts the result of reflex test.
        /// </summary>
        /// <param name="reflexTest">The reflex test.</param>
        /// <returns>XElement in 5.0 format.</returns>
        private static XElement ConvertResultOfReflexTest(XElement reflexTest)
        {
            if (reflexTest == null)
            {
                return null;
            }

            var ns = reflexTest.GetDefaultNamespace();

            // The value read is the first element at any depth below the ReflexThreshold children,
            // not the text of ReflexThreshold itself. A ReflexThreshold holding only text gives
            // null here, and the method then returns null.
            var reflexThresholdElement = reflexTest.Elements(ns + "ReflexThreshold").Descendants().FirstOrDefault();

            // The test type comes from ReflexTestType/ReflexTestTypeEnum, found at any depth, and
            // decides which output element is produced.
            var reflexTestTypeEnumValue = GetFirstOrDefaultValue(reflexTest.Descendants(ns + "ReflexTestType").Elements(ns + "ReflexTestTypeEnum"));

            string rtAvailableValue = null;
            
            // The threshold value is mapped as follows: a boolean becomes Present (true or 1) or
            // Absent (false or 0), InsufficientData becomes Present, NotTested becomes Absent, and
            // any other text, such as a level of 85, is kept as it is.
            if (reflexThresholdElement != null)
            {
                var rtAvailable = GetXmlBool(reflexThresholdElement.Value);
                if (rtAvailable != null)
                {
                    rtAvailableValue = rtAvailable.GetValueOrDefault() == true ? "Present" : "Absent";
                }
                else if (reflexThresholdElement.Value == "InsufficientData")
                {
                    rtAvailableValue = "Present";
                }
                else if (reflexThresholdElement.Value == "NotTested")
                {
                    rtAvailableValue = "Absent";
                }
                else
                {
                    rtAvailableValue = reflexThresholdElement.Value;
                }
            }

            // For any test type other than RAT_Ipsi and RAT_Contra, a missing type included, the
            // mapped value is returned as ReflexPresence; for example, 0 becomes ReflexPresence
            // Absent.
            if (reflexThresholdElement != null 
                && reflexTestTypeEnumValue != "RAT_Ipsi" 
                && reflexTestTypeEnumValue != "RAT_Contra")
            {
                if (rtAvailableValue != "Present" || rtAvailableValue != "Absent")
                {
                    return new XElement("ReflexPresence", rtAvailableValue);
                }
            }

            // RAT_Ipsi tests return a ReflexThreshold. It holds the mapped Present or Absent when
            // the value mapped to one of those, and the raw text otherwise, so 1 gives Present and
            // 85 stays 85.
            if (reflexThresholdElement != null && reflexTestTypeEnumValue == "RAT_Ipsi")
            {
                if (rtAvailableValue == "Absent" || rtAvailableValue == "Present")
                {
                    return new XElement("ReflexThreshold", rtAvailableValue);
                }
            }

            if (reflexThresholdElement != null && reflexTestTypeEnumValue == "RAT_Ipsi"
                && rtAvailableValue != "Absent" && rtAvailableValue != "Present")
            {
                return new XElement("ReflexThreshold", reflexThresholdElement.Value);
            }

            // RAT_Contra tests skip the mapping and always write the raw text, so true stays true
            // here.
            if (reflexThresholdElement != null && reflexTestTypeEnumValue == "RAT_Contra")
            {
                return new XElement("ReflexThreshold", reflexThresholdElement.Value);
            }

            // Reached only when no element was found below ReflexThreshold.
            return null;
        }

        /// <summary>
        /// Gets the admittance unit.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <returns>The admittance unit.</returns>
        private static Tuple<string, string> GetAdmittanceUnit(XElement fragment)
        {
            // A null fragment gives null, which callers check before they write a ComplianceType.
            if (fragment == null)
            {
                return null;
            }

            // Measured unit elements carry AdmittanceUnit and AdmittanceType, which give the tuple
            // (AdmittanceUnit, AdmittanceType). Calculated ones carry Admittance, which fills both
            // items and takes precedence even when the other two exist. Any missing value leaves
            // its item null.
            var ns = fragment.GetDefaultNamespace();
            var admittanceUnit = GetFirstOrDefaultValue(fragment.Elements(ns + "AdmittanceUnit"));
            var admittanceType = GetFirstOrDefaultValue(fragment.Elements(ns + "AdmittanceType"));
            var admittance = GetFirstOrDefaultValue(fragment.Elements(ns + "Admittance"));
            if (admittance == null)
            {
                return new Tuple<string, string>(admittanceUnit, admittanceType);
            }

            return new Tuple<string, string>(admittance, admittance);
        }

        /// <summary>
        /// Convert the MaximumAdmittance data from format 501 to format 500.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        private static XElement ConvertMaximumAdmittance(XElement fragment)
        {
            // A missing MaximumAdmittance yields the default compliance under VA: Mmho Gf and Vol
            // 0, Acc Gf and Vol Accurate. A present element with no content yields null, which the
            // caller drops.
            var VA = new XElement("VA");
            if (fragment == null)
            {
                VA.Add(GetDefaultComplianceTypeElement().Elements());
                return VA;
            }

            var ns = fragment.GetDefaultNamespace();

            if (fragment.IsEmpty)
            {
                return null;
            }

            // The presence of any Gf descendant selects the measured reading in
            // GetComplianceTypeValues. Only the Mmho and Acc children of the built ComplianceType
            // are placed under VA, not ComplianceType itself.
            var isMeasured = fragment.Descendants(ns + "Gf").Any();
            VA.Add(GetCompliance(fragment, isMeasured).Elements());
            return VA;
        }

        /// <summary>
        /// Gets the default compliance type.
        /// </summary>
        /// <returns>a default ComplianceType element in FORMAT500.</returns>
        private static XElement GetDefaultComplianceTypeElement()
        {
            // Holds the same values as GetFormat500DefaultCanalVolume but wrapped in
            // ComplianceType, and callers take its children.
            var complianceTypeRoot = new XElement("ComplianceType");
            complianceTypeRoot.Add(new XElement("Mmho", new object[] { new XElement("Gf", "0"), new XElement("Vol", "0") }));
            complianceTypeRoot.Add(new XElement("Acc", new object[] { new XElement("Gf", "Accurate"), new XElement("Vol", "Accurate") }));
            return complianceTypeRoot;
        }

        /// <summary>
        /// Gets the compliance data.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <param name="isMeasured">if set to <c>true</c> it is a measured fragment.</param>
        /// <returns>An XElement containing the 5.0 representation for compliance data.</returns>
        private static XElement GetCompliance(XElement fragment, bool isMeasured)
        {
            var complianceRoot = new XElement("ComplianceType");
            var compliance = GetComplianceTypeValues(fragment, isMeasured);

            // Each Mmho value is converted together with the matching Acc value from the same
            // dictionary. The casts to dynamic resolve the overload at run time from the actual
            // boxed types, which differ by path: whatever GetDoubleValue returned, the int 0 for a
            // calculated Vol, or the string 0 for a null fragment.
            var mmhoGf = ValueConverter.GetFormat500ComplianceValue((dynamic)compliance["mmhoGf"], (dynamic)compliance["accGf"]);
            var mmhoVol = ValueConverter.GetFormat500ComplianceValue((dynamic)compliance["mmhoVol"], (dynamic)compliance["accVol"]);
            complianceRoot.Add(
                new XElement(
                    "Mmho",
                    new object[] { new XElement("Gf", mmhoGf), new XElement("Vol", mmhoVol) }));
            // Acc values are written as stored; for a non-null fragment they have already passed
            // through FixInvalidEnum.
            var accGf = compliance["accGf"];
            var accVol = compliance["accVol"];
            complianceRoot.Add(new XElement("Acc", new object[] { new XElement("Gf", accGf), new XElement("Vol", accVol) }));
            return complianceRoot;
        }

        /// <summary>
        /// Gets the compliance type values for the 5.0 format.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <param name="isMeasured">if set to <c>true</c> indicates measured data.</param>
        /// <returns>A dictionary containing the compliance type values.</returns>
        private static Dictionary<string, object> GetComplianceTypeValues(XElement fragment, bool isMeasured)
        {
            if (fragment == null)
            {
                // A null fragment yields the default zero and Accurate values, all as strings.
                return new Dictionary<string, object> { { "mmhoGf", "0" }, { "mmhoVol", "0" }, { "accGf", "Accurate" }, { "accVol", "Accurate" } };
            }

            var ns = fragment.GetDefaultNamespace();

            if (isMeasured)
            {
                // For measured fragments, Mmho Gf comes from the first mmho/G and Mmho Vol from
                // the first mmho/B. Acc Gf comes from Acc/AdmittanceUnit and Acc Vol from
                // Acc/AdmittanceType. All lookups search at any depth below the fragment.
                var mmhoGf = ValueConverter.GetDoubleValue(GetFirstOrDefaultValue(fragment.Descendants(ns + "mmho").Elements(ns + "G")));
                var mmhoVol = ValueConverter.GetDoubleValue(GetFirstOrDefaultValue(fragment.Descendants(ns + "mmho").Elements(ns + "B")));
                var accGf = FixInvalidEnum(GetFirstOrDefaultValue(fragment.Descendants(ns + "Acc").Elements(ns + "AdmittanceUnit")));
                var accVol = FixInvalidEnum(GetFirstOrDefaultValue(fragment.Descendants(ns + "Acc").Elements(ns + "AdmittanceType")));
                return new Dictionary<string, object> { { "mmhoGf", mmhoGf }, { "mmhoVol", mmhoVol }, { "accGf", accGf }, { "accVol", accVol } };
            }

            // Calculated fragments have one component. Gf comes from Gf/AdmittanceVolume, Vol is
            // fixed at 0, and both Acc values use the single CalculatedAdmittanceUnit/Admittance
            // value.
            var gf = ValueConverter.GetDoubleValue(GetFirstOrDefaultValue(fragment.Descendants(ns + "Gf").Elements(ns + "AdmittanceVolume")));
            var vol = FixInvalidEnum(GetFirstOrDefaultValue(fragment.Descendants(ns + "CalculatedAdmittanceUnit").Elements(ns + "Admittance")));
            return new Dictionary<string, object> { { "mmhoGf", gf }, { "mmhoVol", 0 }, { "accGf", vol }, { "accVol", vol } };
        }

        /// <summary>
        /// Convert the CanalVolume data from format 501 to format 500.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        private static XElement ConvertCanalVolume(XElement fragment)
        {
            // Unlike ConvertMaximumAdmittance, both a missing and an empty CanalVolume give null,
            // so callers either omit it or substitute GetFormat500DefaultCanalVolume.
            if (fragment == null || fragment.IsEmpty)
            {
                return null;
            }

            var ns = fragment.GetDefaultNamespace();
            var isMeasured = fragment.Descendants(ns + "Gf").Any();
            var VA = new XElement("VA");
            VA.Add(GetCompliance(fragment, isMeasured).Elements());
            return VA;
        }

        /// <summary>
        /// Convert the Gradient data from format 501 to format 500.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        private static XElement ConvertGradient(XElement fragment)
        {
            // Null gives null, which the tympanogram pass omits. A Gradient without any
            // AllowableGradient gives an empty Gradient element, which that pass also omits
            // because it has no children.
            if (fragment == null)
            {
                return null;
            }

            var ns = fragment.GetDefaultNamespace();
            if (!fragment.Descendants(ns + "AllowableGradient").Any())
            {
                return new XElement("Gradient");
            }

            var gradient = new XElement("Gradient");
            // Measured is looked for as a direct child of AllowableGradient. Descendants excludes
            // the fragment itself, so the Min, Max and AdmittanceVolume lookups below find values
            // only inside a Gradient element nested within the one passed in.
            var isMeasured = fragment.Descendants(ns + "AllowableGradient").Elements(ns + "Measured").Any();
            string minNumberAllowableGradient = null;
            string maxNumberAllowableGradient = null;
            string calculatedGradient = null;
            string allowableGradient = null;
            if (isMeasured)
            {
                minNumberAllowableGradient =
                    GetFirstOrDefaultValue(fragment.Descendants(ns + "Gradient").Descendants(ns + "Measured").Elements(ns + "Min"));
                maxNumberAllowableGradient =
                    GetFirstOrDefaultValue(fragment.Descendants(ns + "Gradient").Descendants(ns + "Measured").Elements(ns + "Max"));
                // The measured enum is read from Measured/AllowableGradient/AllowableGradientEnum
                // and the calculated one from
                // GradientType/AllowableGradient/AllowableGradientEnum. Each path starts at a
                // direct child of the fragment, and the value passes through FixInvalidEnum.
                allowableGradient =
                    FixInvalidEnum(
                        GetFirstOrDefaultValue(
                            fragment.Elements(ns + "Measured")
                                .Descendants(ns + "AllowableGradient")
                                .Elements(ns + "AllowableGradientEnum")));
            }
            else
            {
                calculatedGradient =
                    GetFirstOrDefaultValue(
                        fragment.Descendants(ns + "Gradient").Descendants(ns + "Calculated").Elements(ns + "AdmittanceVolume"));
                allowableGradient =
                    FixInvalidEnum(
                        GetFirstOrDefaultValue(
                            fragment.Elements(ns + "GradientType")
                                .Descendants(ns + "AllowableGradient")
                                .Elements(ns + "AllowableGradientEnum")));
            }

            // The output is a Gradient holding an inner Gradient with b and c, followed by
            // GradientType. Measured gradients convert Min into b and Max into c; calculated ones
            // put their value in b and 0 in c. A missing source value is written as the text
            // InsufficientData instead of a number. The outer new XElement(...) uses the copy
            // constructor, so the inner element is a copy.
            gradient.Add(
                isMeasured
                    ? new XElement(
                        new XElement("Gradient", 
                            new object[]
                                {
                                    new XElement(
                                        "b", minNumberAllowableGradient != null ? ValueConverter.GetFormat500ComplianceValue(ValueConverter.GetDoubleValue(minNumberAllowableGradient), allowableGradient).ToString() : "InsufficientData"
                                        ),
                                    new XElement(
                                        "c", maxNumberAllowableGradient != null ? ValueConverter.GetFormat500ComplianceValue(ValueConverter.GetDoubleValue(maxNumberAllowableGradient), allowableGradient).ToString() : "InsufficientData"
                                        )
                                }))
                    : new XElement(
                        new XElement(
                            "Gradient",
                            new object[]
                                {
                                    new XElement(
                                        "b", calculatedGradient != null ? ValueConverter.GetFormat500ComplianceValue(ValueConverter.GetDoubleValue(calculatedGradient), allowableGradient).ToString() : "InsufficientData"
                                        ),
                                    new XElement("c", 0)
                                })));

            // A null allowableGradient produces an empty GradientType element.
            gradient.Add(new XElement(new XElement("GradientType", allowableGradient)));

            return gradient;
        }

        /// <summary>
        /// Converts the measurement condition.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <returns>The converted measurement condition.</returns>
        private static XElement ConvertMeasurementCondition(XElement fragment)
        {
            if (fragment == null)
            {
                return null;
            }

            var ns = fragment.GetDefaultNamespace();
            // Descendants returns elements only, so a MeasurementCondition holding just text
            // counts as empty and gives null.
            if (!fragment.Descendants().Any())
            {
                return null;
            }

            var measurementCondition = new XElement("MeasurementCondition");
            // A missing SideName defaults to Left.
            var sideName = GetFirstOrDefaultValue(fragment.Elements(ns + "SideName")) ?? "Left";
            // Both probe lookups search every depth and use First(), which throws
            // InvalidOperationException when the element is absent. The exception propagates to
            // the calling pass.
            var probeToneFrequency = fragment.DescendantsAndSelf().Elements(ns + "ProbeToneFrequency").First().Value;
            int parsedProbeToneLevel;
            // int.TryParse leaves 0 on failure, so 70 gives 70 while 70.5, an empty value or any
            // other non-integer text gives 0. Its return value is ignored.
            int.TryParse(fragment.DescendantsAndSelf().Elements(ns + "ProbeToneLevel").First().Value, out parsedProbeToneLevel);
            measurementCondition.Add(
                new object[]
                    {
                        new XElement("SideName", sideName),
                        new XElement("ProbeToneFrequency", probeToneFrequency),
                        new XElement("ProbeToneLevel", parsedProbeToneLevel)
                    });
            return measurementCondition;
        }

        /// <summary>
        /// Convert the MeasurementCondition data from format 501 to format 500.
        /// </summary>
        /// <param name="fragment">The fragment.</param>
        /// <returns>An XElement containing the 5.0 representation.</returns>
        private static XElement ConvertAdmittanceMeasurementCondition(XElement fragment)
        {
            if (fragment == null)
            {
                return null;
            }

            // Called with a whole ReflexAcousticTest. Every lookup below searches its
            // MeasurementCondition descendants and uses the first match of each.
            var ns = fragment.GetDefaultNamespace();

            if (!fragment.Descendants(ns + "MeasurementCondition").Any())
            {
                return null;
            }

            var hasIpsilateralCalibrationMeas =
                fragment.Descendants(ns + "MeasurementCondition").Descendants(ns + "IpsilateralCalibrationMeas").Any();

            var haveProbeLevelElement =
                fragment.Descendants(ns + "MeasurementCondition").Descendants(ns + "SideName").Elements(ns + "ProbeToneLevelEnum").Any();

            var haveProbeFrequencyElement =
                fragment.Descendants(ns + "MeasurementCondition").Elements(ns + "SoundSource").Any();

            var measurementCondition = new XElement("MeasurementCondition");

            // SideName is read from the source only when an IpsilateralCalibrationMeas exists and
            // SideName has no ProbeToneLevelEnum child; in every other case Left is written.
            var sideName = (!hasIpsilateralCalibrationMeas || haveProbeLevelElement)
                               ? "Left"
                               : GetFirstOrDefaultValue(
                                   fragment.Descendants(ns + "MeasurementCondition").Elements(ns + "SideName"));

            var probeToneFrequency =
                GetFirstOrDefaultValue(
                    fragment.Descendants(ns + "MeasurementCondition").Elements(ns + "ProbeToneFrequency"));

            var probeToneLevel =
                GetFirstOrDefaultValue(
                    fragment.Descendants(ns + "MeasurementCondition").Elements(ns + "ProbeToneLevel"));

            var eCVCoefficient = GetFirstOrDefaultValue(
                fragment.Descendants(ns + "MeasurementCondition").Elements(ns + "ECVCoefficient"));

            // A missing SoundSource defaults to Normal, while the other optional values are simply
            // omitted when absent.
            var soundSource = haveProbeFrequencyElement
                                  ? GetFirstOrDefaultValue(
                                      fragment.Descendants(ns + "MeasurementCondition").Elements(ns + "SoundSource"))
                                  : "Normal";

            var prevailingAttenuationFactor =
                GetFirstOrDefaultValue(
                    fragment.Descendants(ns + "MeasurementCondition").Elements(ns + "PrevailingAttenuationFactor"));

            var ptpContralateralSoundLevelMax = GetFirstOrDefaultValue(
                fragment.Descendants(ns + "MeasurementCondition").Elements(ns + "ContralateralSoundPressureLevelMax"));

            // A missing or empty CanalVolume falls back to the default zero and Accurate VA, so
            // every converted reflex measurement condition carries a CanalVolume.
            var canalVolume = ConvertCanalVolume(
                fragment.Descendants(ns + "MeasurementCondition")
                    .Elements(ns + "CanalVolume")
                    .FirstOrDefault()) ?? GetFormat500DefaultCanalVolume();

            
            // The array may hold nulls for absent values, and Add skips null entries, so only
            // present values appear, in this fixed order. CanalVolume is rebuilt from the Mmho and
            // Acc elements of the VA, found by names without a namespace because they were created
            // without one.
            measurementCondition.Add(
                new XElement[]
                    {
                        sideName != null ? new XElement("SideName", sideName) : null,
                        probeToneFrequency != null ? new XElement("ProbeToneFrequency", probeToneFrequency) : null,
                        probeToneLevel != null ? new XElement("ProbeToneLevel", probeToneLevel) : null,
                        eCVCoefficient != null ? new XElement("ECVCoefficient", eCVCoefficient) : null,
                        soundSource != null ? new XElement("SoundSource", soundSource) : null,
                        prevailingAttenuationFactor != null ? new XElement("PrevailingAttenuationFactor", prevailingAttenuationFactor) : null,
                        ptpContralateralSoundLevelMax != null ? new XElement("ContralateralSoundPressureLevelMax", ptpContralateralSoundLevelMax) : null,
                        canalVolume.HasElements
                            ? new XElement("CanalVolume", canalVolume.DescendantsAndSelf("Mmho"), canalVolume.DescendantsAndSelf("Acc"))
                            : null,
                    });
            return measurementCondition;
        }

        /// <summary>
        /// Gets the format 500 default canal volume.
        /// </summary>
        /// <returns>Returns an XElement in FORMAT500 that contains a default value of the CanalVolume element. </returns>
        private static XElement GetFormat500DefaultCanalVolume()
        {
            // Builds the same VA shape that ConvertCanalVolume returns, with Mmho Gf and Vol 0 and
            // Acc Gf and Vol Accurate, so ConvertAdmittanceMeasurementCondition can treat both
            // alike.
            var formatDefaultCanalVolume = new XElement("VA");

            formatDefaultCanalVolume.Add(
                new XElement(
                    "Mmho",
                    new object[]
                        {
                            new XElement("Gf", "0"),
                            new XElement("Vol", "0")
                        }));

            formatDefaultCanalVolume.Add(
                new XElement(
                    "Acc",
                    new object[]
                        {
                            new XElement("Gf", "Accurate"),
                            new XElement("Vol", "Accurate")
                        }));
            return formatDefaultCanalVolume;
        }

        /// <summary>
        /// Returns the FORMAT500 enum value that corresponds to the FORMAT501 enum value.
        /// </summary>
        /// <param name="unitValueName">The enum value name as in FORMAT501.</param>
        /// <returns>The enum value name as in FORMAT500.</returns>
        private static string FixInvalidEnum(string unitValueName)
        {
            // Only the exact, case-sensitive value Inaccurate is changed. Null and every other
            // value pass through, including inaccurate in lower case.
            if (unitValueName == "Inaccurate")
            {
                return "Accurate";
            }

            return unitValueName;
        }

        /// <summary>
        /// Sort record that GetPreferredReflexCurves uses to rank reflex tests before keeping the
        /// first ones.
        /// </summary>
        private class ReflexCurveData
        {
            /// <summary>
            /// Lower groups are kept first.
            /// </summary>
            public int GroupNumber { get; set; }

            /// <summary>
            /// The source element returned when this entry is kept.
            /// </summary>
            public XElement ReflexTest { get; set; }

            /// <summary>
            /// Secondary sort key, compared as a string; it is set only for group 1 and null
            /// otherwise.
            /// </summary>
            public string SignalLevel { get; set; }
        }
    }
}
