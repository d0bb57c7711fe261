/*
 * Rewrites an impedance XML document of data standard 5.00 into a new 5.01 document and returns it
 * as bytes, or null when the input has no root or when parsing or serialization throws. Convert
 * creates the target document and stamps the source version on it. It then runs four independent
 * steps (tympanometry, acoustic reflex and the two Eustachian tube function tests), each wrapped
 * in Execute so that an exception in one is logged and the others still run. Each step searches
 * the whole source document and builds new elements through shared helpers for compliance curves,
 * admittance, gradient and measurement conditions. The steps append their results to the target
 * root in that fixed order. Unit names pass through FixInvalidEnum and numeric readings through
 * ValueConverter before they are written.
 */
namespace NoahActionConverters.Impedance
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Xml.Linq;

    using Privevex.Noah.ActionConverters;

    /// <summary>
    /// Class converts Impedance XML format from version 5.00 to 5.01.
    /// </summary>
    internal class Converter500To501
    {
        /// <summary>
        /// Holds one parsed reflex curve point between reading the 5.00 Point elements and writing
        /// the 5.01 ones; the list in ConvertReflexCurves is cleared and refilled for each Reflex
        /// element.
        /// </summary>
        private class ReflexPoint500
        {
            /// <summary>
            /// Parsed from the point's ErrorInformation text, not from a time element, and written
            /// out as the StimulusTime content; a null value gives an empty StimulusTime element.
            /// </summary>
            public double? Time { get; set; }

            /// <summary>
            /// Parsed from Data/Reflex1 and Data/Reflex2; both stay null when neither child exists,
            /// and such a point later gets no reflex value in the plain layout or zeros in the
            /// indexed layout.
            /// </summary>
            public int? ArgumentCompliance1 { get; set; }

            public int? ArgumentCompliance2 { get; set; }
        }

        /// <summary>
        /// Converts data from version 5.00 to version 5.01.<br />
        /// Gets byte array, which should define an XML file.<br />
        /// The content of the XML file is given by the data standard for version 5.00.<br />
        /// The byte array is parsed to an xml document (version 5.00).<br />
        /// An impedance xml document is created for the new version 5.01.
        /// The converter reads the data from the source document (version 5.00) and writes the data to the new document (version 5.01).
        /// A byte arrays of the new document is returned.<br />
        /// </summary>
        /// <param name="publicData">Data in source data format (should be Data Standard 5.00)</param>
        /// <returns>Impedance data in new data format (Data Standard 5.01, XML)</returns>
        internal byte[] Convert(byte[] publicData)
        {
            // Any exception outside the per-step Execute wrappers, such as unparseable bytes or a
            // serialization failure, is caught here and the method returns null.
            try
            {
                var doc500 = publicData.GetXDocument();
                // A document without a root element has nothing to convert, so null is returned
                // just as for a failure.
                if (doc500.Root == null)
                {
                    return null;
                }

                // The 501 argument selects the target version; every later step appends to this
                // document's root and reads its default namespace as ns501.
                var doc501 = XDocumentUtils.GetNewImpedanceDocument(501);  // create new document

                var versionAttribute = doc500.GetRootAttribute("version");
                // Records the origin of the data: the source root's version attribute when it has
                // text, otherwise the literal "500"; an empty attribute value also falls back to
                // "500".
                doc501.UpdateConvertedFromDataStandardAttribute(!string.IsNullOrEmpty(versionAttribute) ? versionAttribute : 500.ToString());
                // The four steps append to the root in this order, so tympanometry entries precede
                // reflex entries and the two Eustachian tube blocks; a step that throws keeps
                // whatever it had already added, and the following steps still run.
                Execute(() => ConvertTympTestData(doc501, doc500));
                Execute(() => ConvertReflexData(doc501, doc500));
                Execute(() => ConvertEustachianTubeFunctionIntactEarDrumTestData(doc501, doc500));
                Execute(() => ConvertEustachianTubeFunctionPerforatedEarDrumTestData(doc501, doc500));

                // Cleanup runs once over the finished document, after every step has appended its
                // elements.
                doc501.RemoveEmptyElements();
                doc501.RemoveEmptyNamespaces();
                // DisableFormatting serializes without indentation or added whitespace.
                return doc501.GetByteArray(SaveOptions.DisableFormatting);
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Runs one conversion step and logs any exception to this class's log4net logger instead
        /// of rethrowing it, which lets Convert continue with the next step; CallerMemberName fills
        /// callerName with the calling member when no argument is passed.
        /// </summary>
        private static void Execute(Action action, [CallerMemberName] string callerName = "")
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat("Exception from {0}:", ex);
            }
        }

        /// <summary>
        /// Converts the tympanometry test data.
        /// </summary>
        /// <param name="doc501">The doc501.</param>
        /// <param name="doc500">The doc500.</param>
        private static void ConvertTympTestData(XDocument doc501, XDocument doc500)
        {
            // Namespaces come from each root's default namespace, so source lookups match
            // unprefixed 5.00 elements and the new TympTestData element is created in the target
            // namespace.
            XNamespace ns500 = doc500.Root != null ? doc500.Root.GetDefaultNamespace() : null;
            XNamespace ns501 = doc501.Root != null ? doc501.Root.GetDefaultNamespace() : null;
            // Each source TympTestData, wherever it sits in the document, produces at most one
            // target TympTestData appended to the root.
            foreach (var tymp500 in doc500.Descendants(ns500 + "TympTestData"))
            {
                // Each helper returns null when its source child is missing; ConvertAdmittanceType
                // also returns null when the fragment has no SideBranch, and the wrapper names
                // Admittance1Curve and Admittance2Curve are created without a namespace.
                var complianceCurve = ConvertComplianceCurve(tymp500.Element(ns500 + "BasicCurves"));
                var admittance1Curve = ConvertAdmittanceType((tymp500.Element(ns500 + "Admittance1")), new XElement("Admittance1Curve"));
                var admittance2Curve = ConvertAdmittanceType((tymp500.Element(ns500 + "Admittance2")), new XElement("Admittance2Curve"));
                var conductanceCurve = ConvertGradient(tymp500.Element(ns500 + "Gradient"));

                var tymp501 = new XElement(ns501 + "TympTestData");

                // Only parts with child elements are kept; for example ConvertGradient returns an
                // empty ConductanceMlDaPaCurve when the Gradient has no Point, and that is skipped
                // here.
                if (complianceCurve != null && complianceCurve.HasElements)
                {
                    tymp501.Add(complianceCurve);
                }

                if (admittance1Curve != null && admittance1Curve.HasElements)
                {
                    tymp501.Add(admittance1Curve);
                }

                if (admittance2Curve != null && admittance2Curve.HasElements)
                {
                    tymp501.Add(admittance2Curve);
                }

                if (conductanceCurve != null && conductanceCurve.HasElements)
                {
                    tymp501.Add(conductanceCurve);
                }

                // complete all values
                var peakCompensatedStaticAcousticImmitance = tymp500.Elements(ns500 + "TypePxPeakValue").FirstOrDefault();
                // Only the first TypePxPeakValue child is copied, as text, into the target
                // namespace; later duplicates are dropped.
                if (peakCompensatedStaticAcousticImmitance != null)
                {
                    tymp501.Add(new XElement(ns501 + "TypePxPeakValue", peakCompensatedStaticAcousticImmitance.Value));
                }

                // The same first-only text copy is used for WedgeHeightDaPoint and, below, for
                // TypePxMinValue; these scalar values are added after the curves, which fixes
                // their position in the output.
                var wedgeHeight = tymp500.Elements(ns500 + "WedgeHeightDaPoint").FirstOrDefault();
                if (wedgeHeight != null)
                {
                    tymp501.Add(new XElement(ns501 + "WedgeHeightDaPoint", wedgeHeight.Value));
                }

                var pressurePeakCompensatedStaticAcousticImmitance = tymp500.Elements(ns500 + "TypePxMinValue").FirstOrDefault();
                if (pressurePeakCompensatedStaticAcousticImmitance != null)
                {
                    tymp501.Add(new XElement(ns501 + "TypePxMinValue", pressurePeakCompensatedStaticAcousticImmitance.Value));
                }

                // MeasurementData goes last within the TympTestData; ConvertMeasurementCondition
                // throws if date, time or temperature is missing, which ends the whole
                // tympanometry step through Execute.
                var measurementData = ConvertMeasurementCondition(tymp500.Element(ns500 + "MeasurementData"));
                if (measurementData != null && measurementData.HasElements)
                {
                    tymp501.Add(measurementData);
                }

                // A target TympTestData that ended up with no children is not appended.
                if (tymp501 != null && tymp501.HasElements)
                {
                    doc501.Root.Add(tymp501);
                }
            }
        }

        /// <summary>
        /// Builds all reflex blocks first and then appends them in source order; if
        /// ConvertReflexCurves throws, nothing from the reflex step reaches the target.
        /// </summary>
        private static void ConvertReflexData(XDocument doc501, XDocument doc500)
        {
            foreach (var reflexCurve in ConvertReflexCurves(doc501, doc500))
            {
                if (doc501.Root != null)
                {
                    doc501.Root.Add(reflexCurve);
                }
            }
        }

        private static void ConvertEustachianTubeFunctionIntactEarDrumTestData(XDocument doc501, XDocument doc500)
        {
            XNamespace ns500 = doc500.Root != null ? doc500.Root.GetDefaultNamespace() : null;
            XNamespace ns501 = doc501.Root != null ? doc501.Root.GetDefaultNamespace() : null;
            // The source element serves only as a presence check; when it is absent, no target
            // block is created, and the data below is gathered from matching elements anywhere in
            // the document.
            var descendants = doc500.Descendants(ns500 + "EustachianTubeFunctionIntactEarDrumTestData").ToList();
            if (descendants.Count == 0)
            {
                return;
            }

            if (doc501.Root != null)
            {
                // An empty block is added first and then looked up by name, so later Adds go into
                // the element attached to the root; Element returns the first match, which is this
                // one as long as no earlier step added the same name.
                doc501.Root.Add(new XElement(ns501 + "EustachianTubeFunctionIntactEarDrumTestData"));
                var eftiedTestDataNode = doc501.Root.Element(ns501 + "EustachianTubeFunctionIntactEarDrumTestData");
                // Every MeasurementTubePressurePa under any BasicCurves in the document is
                // converted, including ones outside the Eustachian tube test element, and each
                // yields its own ComplianceCurveDaPaMl wrapper.
                foreach (XElement complianceCurveNode in doc500.Descendants(ns500 + "BasicCurves").Elements(ns500 + "MeasurementTubePressurePa"))
                {
                    if (complianceCurveNode != null)
                    {
                        XElement complianceCurve = ConvertComplianceCurve(complianceCurveNode);
                        if (complianceCurve != null && eftiedTestDataNode != null)
                        {
                            eftiedTestDataNode.Add(complianceCurve);
                        }
                    }
                }

                // Gradient pressure readings are copied as text and renamed to
                // MeasurementTubePressureDecaPa, one per source element in document order.
                foreach (XElement gradientNode in doc500.Descendants(ns500 + "Gradient").Elements(ns500 + "MeasurementTubePressurePa"))
                {
                    if (gradientNode != null && eftiedTestDataNode != null)
                    {
                        eftiedTestDataNode.Add(new XElement(ns501 + "MeasurementTubePressureDecaPa", gradientNode.Value));
                    }
                }

                // Only the first Admittance under any ResultOfTestsGradientCurve is used; a null
                // result from ConvertAdmittanceType (no such element, or no SideBranch) adds
                // nothing.
                XElement admittanceTypeNode = ConvertAdmittanceType(doc500.Descendants(ns500 + "ResultOfTestsGradientCurve").Descendants(ns500 + "Admittance").FirstOrDefault(), new XElement("Admittance"));
                if (admittanceTypeNode != null && eftiedTestDataNode != null)
                {
                    eftiedTestDataNode.Add(admittanceTypeNode);
                }

                // Measurement data is added last; the early return only skips that final Add when
                // no ResultOfTestsGradientCurve/MeasurementData exists.
                XElement measurementConditionNode = ConvertMeasurementCondition(doc500.Descendants(ns500 + "ResultOfTestsGradientCurve").Descendants(ns500 + "MeasurementData").FirstOrDefault());
                if (measurementConditionNode == null)
                {
                    return;
                }

                if (eftiedTestDataNode != null)
                {
                    eftiedTestDataNode.Add(measurementConditionNode);
                }
            }
        }

        private static void ConvertEustachianTubeFunctionPerforatedEarDrumTestData(XDocument doc501, XDocument doc500)
        {
            XNamespace ns500 = doc500.Root != null ? doc500.Root.GetDefaultNamespace() : null;
            XNamespace ns501 = doc501.Root != null ? doc501.Root.GetDefaultNamespace() : null;

            // As in the intact-eardrum step, the source element only decides whether the block is
            // built; the values below come from the whole document.
            var descendants = doc500.Descendants(ns500 + "EustachianTubeFunctionPerforatedEarDrumTestData").ToList();
            if (descendants.Count == 0)
            {
                return;
            }

            if (doc501.Root != null)
            {
                doc501.Root.Add(new XElement(ns501 + "EustachianTubeFunctionPerforatedEarDrumTestData"));
                XElement eftpedTestDataNode = doc501.Root.Element(ns501 + "EustachianTubeFunctionPerforatedEarDrumTestData");

                // Each perforation impedance curve becomes a target element with ResistanceValue
                // and ReactanceValue; a missing source child yields null, which XElement ignores
                // as content, so a curve with neither child becomes an empty element.
                foreach (XElement impedanceCurveNode in doc500.Descendants(ns500 + "ResultEvaluationCurves").Elements(ns500 + "ResultOfPerforationACousticImpedanceCurve"))
                {
                    if (impedanceCurveNode != null)
                    {
                        XElement resistanceNode = impedanceCurveNode.Element(ns500 + "Resistance");
                        XElement resistanceEx = resistanceNode != null ? new XElement(ns501 + "ResistanceValue", resistanceNode.Value) : null;
                        XElement reactanceNode = impedanceCurveNode.Element(ns500 + "Reactance");
                        XElement reactanceElement = reactanceNode != null ? new XElement(ns501 + "ReactanceValue", reactanceNode.Value) : null;
                        if (eftpedTestDataNode != null)
                        {
                            eftpedTestDataNode.Add(new XElement(ns501 + "ResultOfPerforationACousticImpedanceCurve", new object[] { resistanceEx, reactanceElement }));
                        }
                    }
                }

                // The ResultOfTestsImpedamceCurves container name is matched exactly as spelled;
                // each DraftOfMiddleEarPressuredPa value becomes a DeviationPressureDecaPa
                // element.
                foreach (XElement deviationPressureNode in doc500.Descendants(ns500 + "ResultOfTestsImpedamceCurves").Elements(ns500 + "DraftOfMiddleEarPressuredPa"))
                {
                    if (deviationPressureNode != null && eftpedTestDataNode != null)
                    {
                        eftpedTestDataNode.Add(new XElement(ns501 + "DeviationPressureDecaPa", deviationPressureNode.Value));
                    }
                }

                // Only the concatenated text of each StapediusMuscleReflexCurve is copied, so any
                // child structure of the source element is flattened into one string.
                foreach (XElement stapediusMuscleReflexCurveNode in doc500.Descendants(ns500 + "ResultOfTestsImpedamceCurves").Elements(ns500 + "StapediusMuscleReflexCurve"))
                {
                    if (stapediusMuscleReflexCurveNode != null && eftpedTestDataNode != null)
                    {
                        eftpedTestDataNode.Add(new XElement(ns501 + "StapediusMuscleReflexCurve", stapediusMuscleReflexCurveNode.Value));
                    }
                }

                // Only the first CompliancePeakTypPressureValue is written, after all list items,
                // which keeps it at the end of the block.
                XElement compliancePeakTypPressureValueNode = doc500.Descendants(ns500 + "ResultOfTestsImpedamceCurves").Elements(ns500 + "CompliancePeakTypPressureValue").FirstOrDefault();
                if (compliancePeakTypPressureValueNode == null)
                {
                    return;
                }

                if (eftpedTestDataNode != null)
                {
                    eftpedTestDataNode.Add(new XElement(ns501 + "CompliancePeakTypPressureValue", compliancePeakTypPressureValueNode.Value));
                }
            }
        }

        /// <summary>
        /// Reads the two compliance unit names from the first Unit element at or below fragment; it
        /// returns null only for a null fragment and a Tuple of two nulls when no Unit exists, so a
        /// caller's ?? default does not apply in that case.
        /// </summary>
        private static Tuple<string, string> GetComplianceUnit(XElement fragment)
        {
            if (fragment == null)
            {
                return null;
            }

            XNamespace ns = fragment.GetDefaultNamespace();
            // The string casts give null for a missing ArgumentCompliance1 or ArgumentCompliance2
            // child instead of throwing.
            var units = fragment.DescendantsAndSelf(ns + "Unit").Select(x => new { argumentCompliance1 = (string) x.Element(ns + "ArgumentCompliance1"), argumentCompliance2 = (string) x.Element(ns + "ArgumentCompliance2") });
            var argumentCompliance1 = units.FirstOrDefault() != null ? units.FirstOrDefault().argumentCompliance1 : null;
            var argumentCompliance2 = units.FirstOrDefault() != null ? units.FirstOrDefault().argumentCompliance2 : null;
            return new Tuple<string, string>(argumentCompliance1, argumentCompliance2);
        }

        /// <summary>
        /// Builds a ComplianceCurveDaPaMl wrapper for a curve fragment, choosing the single-curve
        /// or double-curve layout from the converted data.
        /// </summary>
        private static XElement ConvertComplianceCurve(XElement fragment)
        {
            if (fragment == null)
            {
                return null;
            }

            XNamespace ns = fragment.GetDefaultNamespace();
            // Units for the value conversion come from the first ComplianceUnitData below the
            // fragment; the unit element written later is looked up separately, from any Unit
            // below the fragment.
            var cu = GetComplianceUnit(fragment.Descendants(ns + "ComplianceUnitData").FirstOrDefault());
            // Points without a Data child are skipped; for the rest, the int casts throw when
            // ArgumentCompliance1 or ArgumentCompliance2 is missing or not an integer, which ends
            // the calling step. The query is deferred and runs again for the Count below and for
            // the loop.
            var values = fragment.Descendants(ns + "Point").Select(x => new { x = x, xElement = x.Element(ns + "Data") }).Where(b => b.xElement != null).Select(
                p => new
                {
                    pressure = (string) p.x.Element(ns + "TympTubePressure"),
                    argumentCompliance1 = ValueConverter.GetFormat501ComplianceValue((int) p.xElement.Element(ns + "ArgumentCompliance1"), cu.Item1),
                    argumentCompliance2 = ValueConverter.GetFormat501ComplianceValue((int) p.xElement.Element(ns + "ArgumentCompliance2"), cu.Item2)
                });

            // The double-curve layout is chosen when at least one point's converted second
            // compliance is farther than 1e-9 from zero; for example second values 0, 0, 0 give
            // the single layout, while 0, 12, 0 switch every point to three-child double-curve
            // entries.
            bool isDoubleCurveExisting = values.Count(p => !IsZeroish(p.argumentCompliance2)) > 0;
            var dataNode = isDoubleCurveExisting ? new XElement("ComplianceCurveDaPaMlDoubleCurves") : new XElement("ComplianceCurveDaPaMl");
            foreach (var item in values)
            {
                XElement pointNode = isDoubleCurveExisting ? new XElement(
                    "ComplianceCurveFormerCurveLaterCurveDaPaMlDoubleCurves",
                    new object[]
                        {
                            new XElement("TympTubePressurePa", item.pressure), 
                            new XElement("ArgumentCompliance1", item.argumentCompliance1), 
                            new XElement("ArgumentCompliance2", item.argumentCompliance2)
                        }) : new XElement("ComplianceCurveDaPaMl", new object[] { new XElement("TympTubePressurePa", item.pressure), new XElement("ArgumentCompliance1", item.argumentCompliance1) });
                dataNode.Add(pointNode);
            }

            var unitValues = fragment.Descendants(ns + "Unit").Select(x => new { argumentCompliance1 = (string) x.Element(ns + "ArgumentCompliance1"), argumentCompliance2 = (string) x.Element(ns + "ArgumentCompliance2") });

            // The First calls below throw when the fragment has no Unit descendant; the unit name
            // daS is rewritten to daPaML before it is written.
            XElement complianceUnit = isDoubleCurveExisting ? new XElement("ComplianceUnitDataDaPaMlDoubleCurves") : new XElement("ComplianceUnitDataDecaPaMl");
            if (isDoubleCurveExisting)
            {
                complianceUnit.Add(new XElement("ArgumentCompliance1", FixInvalidEnum(unitValues.First().argumentCompliance1)));
                complianceUnit.Add(new XElement("ArgumentCompliance2", FixInvalidEnum(unitValues.First().argumentCompliance2)));
            }
            else
            {
                complianceUnit.Add(new XElement("ArgumentCompliance1", FixInvalidEnum(unitValues.First().argumentCompliance1)));
            }

            // Both layouts share the outer ComplianceCurveDaPaMl name and differ in the inner
            // container, which holds the point list followed by the unit element.
            if (!isDoubleCurveExisting)
            {
                return new XElement("ComplianceCurveDaPaMl", new XElement("ComplianceCurveDaPaMlSingleCurve", new object[] { dataNode, complianceUnit }));
            }

            return new XElement("ComplianceCurveDaPaMl", new XElement("ComplianceCurveDaPaMlDoubleCurves", new object[] { dataNode, complianceUnit }));
        }

        /// <summary>
        /// Turns each source Reflex element into one AcousticReflexCurvesDevices element, returned
        /// in document order for ConvertReflexData to append.
        /// </summary>
        private static List<XElement> ConvertReflexCurves(XDocument doc501, XDocument doc500)
        {
            var reflexPoints = new List<ReflexPoint500>();

            XNamespace ns500 = doc500.Root != null ? doc500.Root.GetDefaultNamespace() : null;
            XNamespace ns501 = doc501.Root != null ? doc501.Root.GetDefaultNamespace() : null;
            var reflexElements = new List<XElement>();
            foreach (var element in doc500.Descendants(ns500 + "Reflex").ToList())
            {
                XElement reflexElementOutput = new XElement(ns501 + "AcousticReflexCurvesDevices");
                // All Point elements under any ReflexCurve of this Reflex are pooled into one
                // list, and the flag and the point list are reset for each Reflex so that values
                // never carry over.
                var curveNodes = element.Descendants(ns500 + "ReflexCurve").Descendants(ns500 + "Point").ToList();
                bool hasIndexedStapediusMuscleReflexValues = false;
                reflexPoints.Clear();
                foreach (var curveNode in curveNodes)
                {
                    XElement errorNode = curveNode.Element(ns500 + "ErrorInformation");
                    string message = errorNode != null ? errorNode.Value : null;
                    XElement dataNode = curveNode.Element(ns500 + "Data");
                    XElement arg1 = dataNode != null ? dataNode.Element(ns500 + "Reflex1") : null;
                    XElement arg2 = dataNode != null ? dataNode.Element(ns500 + "Reflex2") : null;
                    string item1 = dataNode != null ? (arg1 != null ? arg1.Value : null) : null;
                    string item2 = dataNode != null ? (arg2 != null ? arg2.Value : null) : null;

                    // A point with at least one of Reflex1 or Reflex2 keeps its parsed values;
                    // otherwise it is still recorded, with both compliance values null, so the
                    // output keeps one Point per source point.
                    if (item1 != null || item2 != null)
                    {
                        reflexPoints.Add(
                            new ReflexPoint500
                                {
                                    Time = ValueConverter.GetValueOrNull<double>(message),
                                    ArgumentCompliance1 = ValueConverter.GetValueOrNull<int>(item1),
                                    ArgumentCompliance2 = ValueConverter.GetValueOrNull<int>(item2)
                                });

                        // check if indexed values exist
                        if (reflexPoints.Last().ArgumentCompliance2 != null && !hasIndexedStapediusMuscleReflexValues && item2 != null)
                        {
                            // The flag is only ever switched on: the first point whose Reflex2
                            // parses to a nonzero value makes every point of this Reflex use the
                            // indexed layout, while a zero leaves it false and later points may
                            // still set it.
                            hasIndexedStapediusMuscleReflexValues = (reflexPoints.Last().ArgumentCompliance2 != 0);
                        }
                    }
                    else
                    {
                        reflexPoints.Add(new ReflexPoint500 { Time = ValueConverter.GetValueOrNull<double>(message), ArgumentCompliance1 = null, ArgumentCompliance2 = null });
                    }
                }
                
                // complete the range of values (add the unit)
                Tuple<string, string> complianceUnit = GetComplianceUnit(element.Descendants(ns500 + "ReflexCurve").Descendants(ns500 + "ComplianceUnitData").FirstOrDefault()) ?? new Tuple<string, string>("daPaML", "dB");

                // convert points
                var outputValues = new List<XElement>();
                // Each stored point becomes one output Point whose StimulusTime is written first;
                // the unit tuple fetched above defaults to daPaML and dB only when no
                // ComplianceUnitData exists at all.
                foreach (var point in reflexPoints)
                {
                    XElement outputValue = new XElement(ns501 + "Point", new XElement(ns501 + "StimulusTime", point.Time));
                    double argumentCompliance1 = 0;
                    double argumentCompliance2 = 0;
                    // Values are converted only when both are present and otherwise stay 0; for
                    // example a point with Reflex1 10 and no Reflex2 is written as 0 and 0 in the
                    // indexed layout.
                    if (point.ArgumentCompliance1 != null && point.ArgumentCompliance2 != null)
                    {
                        argumentCompliance1 = ValueConverter.GetFormat501ComplianceValue(point.ArgumentCompliance1.Value, complianceUnit.Item1);
                        argumentCompliance2 = ValueConverter.GetFormat501ComplianceValue(point.ArgumentCompliance2.Value, complianceUnit.Item2);
                    }

                    // In the indexed layout every point gets both values; in the plain layout only
                    // the first value is written, as ReflexTestDecaLogValue, and a point missing
                    // either value gets StimulusTime alone.
                    if (hasIndexedStapediusMuscleReflexValues)
                    {
                        outputValue.Add(new object[] { new XElement(ns501 + "StapediusMuscleReflexValue", argumentCompliance1), new XElement(ns501 + "StapediusMuscleReflexIndexedValue", argumentCompliance2) });
                    }
                    else
                    {
                        if (point.ArgumentCompliance1 != null && point.ArgumentCompliance2 != null)
                        {
                            outputValue.Add(new XElement(ns501 + "ReflexTestDecaLogValue", argumentCompliance1));
                        }
                    }

                    outputValues.Add(outputValue);
                }

                // Unit names are normalized once for the whole Reflex, after the numeric
                // conversion above has already used the raw unit names.
                string argumentCompliance1Unit = FixInvalidEnum(complianceUnit.Item1);
                string argumentCompliance2Unit = FixInvalidEnum(complianceUnit.Item2);

                // The indexed layout carries two unit names in DataDevicesValuesCollection; the
                // plain layout carries only the first unit, placed inside ReflexTestTimeUnit.
                XElement dataValueNode = hasIndexedStapediusMuscleReflexValues ? new XElement(ns501 + "DataDevicesValuesCollection", new object[] { new XElement(ns501 + "MuscleReflexArgumentComplianceUnit", argumentCompliance1Unit), new XElement(ns501 + "MuscleReflexIndexedArgumentComplianceUnit", argumentCompliance2Unit) }) : new XElement(ns501 + "ReflexTestStimulusTime", new XElement(ns501 + "ReflexTestTimeUnit", argumentCompliance1Unit));
                // IndexedPointData, PointData, ArgumentIndexed1Unit and ArgumentIndexed2Unit are
                // created without a namespace, and both indexed unit fields hold the constant 0;
                // the point list sits in a ReflexTestStimulusTime element ahead of the unit node.
                XElement data = hasIndexedStapediusMuscleReflexValues ? new XElement(ns501 + "ReflexTestPointDataValues", new XElement("IndexedPointData", new object[] { new XElement(ns501 + "ReflexTestStimulusTime", outputValues), new XElement("ArgumentIndexed1Unit", 0), new XElement("ArgumentIndexed2Unit", 0), dataValueNode })) : new XElement(ns501 + "ReflexTestPointData", new XElement("PointData", new object[] { new XElement(ns501 + "ReflexTestStimulusTime", outputValues), dataValueNode }));
                reflexElementOutput.Add(data);

                // The evaluation result is added only when the Reflex has a direct
                // ResultOfReflexTest child; combinations that ConvertResultOfReflexTest does not
                // map give null and add nothing.
                if (element.Elements(ns500 + "ResultOfReflexTest").FirstOrDefault() != null)
                {
                    var resultOfReflexTest = ConvertResultOfReflexTest(element);
                    if (resultOfReflexTest != null)
                    {
                        reflexElementOutput.Add(resultOfReflexTest);
                    }
                }

                // Measurement conditions are appended last; a null result, produced when the
                // Reflex has no MeasurementConditions, is ignored by Add.
                var measurementCondition = ConvertImpedanceMeasurementCondition(element);
                reflexElementOutput.Add(measurementCondition);

                reflexElements.Add(reflexElementOutput);
            }

            return reflexElements;
        }

        /// <summary>
        /// Maps the source ResultOfReflexTest text, qualified by the first
        /// ReflexCurve/ReflexResult, to a ResultOfEvaluation element with one child, or returns
        /// null when no rule applies.
        /// </summary>
        private static XElement ConvertResultOfReflexTest(XElement reflexTest)
        {
            if (reflexTest == null)
            {
                return null;
            }

            XNamespace ns = reflexTest.GetDefaultNamespace();

            var resultOfReflexNode = reflexTest.Elements(ns + "ResultOfReflexTest").FirstOrDefault();
            var reflexResult = GetFirstOrDefaultValue(reflexTest.Descendants(ns + "ReflexCurve").Elements(ns + "ReflexResult"));
            // Without a timeout or NoMeasurement result, including when ReflexResult is absent,
            // the two elicited values map to StapediusMuscleReflexElicited and
            // StapediusMuscleReflexElicitedManually; any other value falls through and ends as
            // null.
            if (resultOfReflexNode != null && reflexResult != "NonCurveTimeOut" && reflexResult != "NoMeasurement")
            {
                if (resultOfReflexNode.Value == "ReflexElicited" || resultOfReflexNode.Value == "ManualElicitedReflex")
                {
                    string resultOfTest = null;
                    if (resultOfReflexNode.Value == "ReflexElicited")
                    {
                        resultOfTest = "StapediusMuscleReflexElicited";
                    }

                    if (resultOfReflexNode.Value == "ManualElicitedReflex")
                    {
                        resultOfTest = "StapediusMuscleReflexElicitedManually";
                    }

                    return new XElement("ResultOfEvaluation", new XElement("ResultOfReflexTest", resultOfTest));
                }
            }

            // With NonCurveTimeOut the elicited values become timeout variants under
            // ReflexTestDecaLog; for example ReflexElicited gives ReflexElicitedTimeout.
            if (resultOfReflexNode != null && reflexResult == "NonCurveTimeOut")
            {
                if (resultOfReflexNode.Value == "ReflexElicited" || resultOfReflexNode.Value == "ManualElicitedReflex")
                {
                    string reflexTestDecaLog = null;
                    if (resultOfReflexNode.Value == "ReflexElicited")
                    {
                        reflexTestDecaLog = "ReflexElicitedTimeout";
                    }

                    if (resultOfReflexNode.Value == "ManualElicitedReflex")
                    {
                        reflexTestDecaLog = "ReflexElicitedManuallyTimeout";
                    }

                    return new XElement("ResultOfEvaluation", new XElement("ReflexTestDecaLog", reflexTestDecaLog));
                }
            }

            // NonCurveTimeOut with any other result value copies that value unchanged into
            // TestDirection.
            if (resultOfReflexNode != null && reflexResult == "NonCurveTimeOut" && resultOfReflexNode.Value != "ReflexElicited" && resultOfReflexNode.Value != "ManualElicitedReflex")
            {
                return new XElement("ResultOfEvaluation", new XElement("TestDirection", resultOfReflexNode.Value));
            }

            // NoMeasurement copies the result value into TestDirection whatever it is, so
            // ReflexElicited with NoMeasurement yields TestDirection ReflexElicited.
            if (resultOfReflexNode != null && reflexResult == "NoMeasurement")
            {
                return new XElement("ResultOfEvaluation", new XElement("TestDirection", resultOfReflexNode.Value));
            }

            return null;
        }

        /// <summary>
        /// Fills newFragmentRootElement with admittance data when the fragment contains a
        /// SideBranch, choosing side-branch or basic-curve output; it returns null for a null
        /// fragment or for one without a SideBranch.
        /// </summary>
        private static XElement ConvertAdmittanceType(XElement fragment, XElement newFragmentRootElement)
        {
            if (fragment == null)
            {
                return null;
            }

            XNamespace ns = fragment.GetDefaultNamespace();
            if (fragment.Descendants(ns + "SideBranch").Any())
            {
                // Side-branch output is chosen when any SideBranch has a UserModeSideBranch that
                // parses as a nonzero integer; Convert.ToInt32 throws on non-integer text, which
                // ends the calling step.
                bool flagIsSideBranch = fragment.Descendants(ns + "SideBranch").Count(
                    p =>
                    {
                        XElement userModeNode = p.Element(ns + "UserModeSideBranch");
                        return userModeNode != null && System.Convert.ToInt32(userModeNode.Value.ToString()) != 0;
                    }) > 0;
                // Keys as they stand: pound is the first SideBranch/AdmittanceValue,
                // admittanceValue is the first UserModeSideBranch, and color and
                // argumentAdmittanceUnit are the two Unit compliance names after daS is
                // normalized.
                Dictionary<string, dynamic> admittanceTypeElements = GetComplianceTypeValues(fragment);

                // Only when both raw values are missing are both set to "0", so the integer
                // conversions below have text to parse; a single missing value is left as null.
                if (admittanceTypeElements["pound"] == null && admittanceTypeElements["admittanceValue"] == null)
                {
                    admittanceTypeElements["pound"] = "0";
                    admittanceTypeElements["admittanceValue"] = "0";
                }

                if (flagIsSideBranch)
                {
                    // The copy constructor builds the child, so it is found again by name after
                    // being added, and the later Adds go into the attached element.
                    newFragmentRootElement.Add(new XElement(new XElement("SideBranchData")));
                    XElement sideBranch = newFragmentRootElement.Element("SideBranchData");
                    // The second value is computed from the UserModeSideBranch text; for example
                    // UserModeSideBranch 1 both selects this branch and is converted with the
                    // second unit.
                    dynamic admittanceValue1 = ValueConverter.GetFormat501ComplianceValue(System.Convert.ToInt32(admittanceTypeElements["pound"]), admittanceTypeElements["color"]);
                    dynamic admittanceValue2 = ValueConverter.GetFormat501ComplianceValue(System.Convert.ToInt32(admittanceTypeElements["admittanceValue"]), admittanceTypeElements["argumentAdmittanceUnit"]);
                    if (sideBranch == null)
                    {
                        return newFragmentRootElement;
                    }

                    sideBranch.Add(new XElement("AdmittanceValues", new object[] { new XElement("AdmittanceValue1", admittanceValue1), new XElement("AdmittanceValue2", admittanceValue2) }));
                    sideBranch.Add(new XElement("ArgumentAdmittanceUnits", new object[] { new XElement("ArgumentAdmittance1Unit", admittanceTypeElements["color"]), new XElement("ArgumentAdmittance2Unit", admittanceTypeElements["argumentAdmittanceUnit"]) }));
                }
                else
                {
                    // Basic-curve output keeps only the AdmittanceValue with the first unit; the
                    // second value and unit are not written.
                    newFragmentRootElement.Add(new XElement(new XElement("BasicCurve")));
                    XElement basicCurveNode = newFragmentRootElement.Element("BasicCurve");
                    dynamic admittanceValue = ValueConverter.GetFormat501ComplianceValue(System.Convert.ToInt32(admittanceTypeElements["pound"]), admittanceTypeElements["color"]);
                    if (basicCurveNode == null)
                    {
                        return newFragmentRootElement;
                    }

                    basicCurveNode.Add(new XElement("AdmittanceData", new XElement("Value", admittanceValue)));
                    basicCurveNode.Add(new XElement("AdmittanceUnitData", new XElement("UnitValue", admittanceTypeElements["color"])));
                }
                return newFragmentRootElement;
            }

            return null;
        }

        /// <summary>
        /// Converts a Gradient fragment to a conductance curve using only the first point's values
        /// and the fragment's ArgumentGradientUnit.
        /// </summary>
        private static XElement ConvertGradient(XElement fragment)
        {
            if (fragment == null)
            {
                return null;
            }

            XNamespace ns = fragment.GetDefaultNamespace();
            if (!fragment.Descendants(ns + "Point").Any())
            {
                // With no Point an empty ConductanceMlDaPaCurve is returned, named differently
                // from the data element below; because it has no children, ConvertTympTestData
                // skips it.
                return new XElement("ConductanceMlDaPaCurve");
            }

            XElement dataNode = new XElement("ConductanceMlDaPaCurveData");
            // The two-value layout is chosen when any Point has a NegativePoint that parses as a
            // nonzero integer; for example NegativePoint values 0 and -20 select two values, while
            // all zeros select one.
            bool closedEnoughForYou = fragment.Descendants(ns + "Point").Count(
                p =>
                {
                    XElement negativePointNode = p.Element(ns + "NegativePoint");
                    return negativePointNode != null && System.Convert.ToInt32(negativePointNode.Value.ToString()) != 0;
                }) > 0;
            // Only the first PositivePoint and the first NegativePoint across all points are used,
            // and First throws when either one, or the direct ArgumentGradientUnit child, is
            // missing, even in the one-value case.
            dynamic decaPa = fragment.Descendants(ns + "Point").Elements(ns + "PositivePoint").First().Value;
            dynamic decaPa2 = fragment.Descendants(ns + "Point").Elements(ns + "NegativePoint").First().Value;
            string argumentGradientUnit = fragment.Elements(ns + "ArgumentGradientUnit").First().Value;

            argumentGradientUnit = FixInvalidEnum(argumentGradientUnit);

            int numPressure;
            // Integer texts are converted with the normalized unit; non-integer text stays as the
            // raw string and is written unchanged.
            if (int.TryParse(decaPa.ToString(), out numPressure))
            {
                decaPa = ValueConverter.GetFormat501ComplianceValue(numPressure, argumentGradientUnit);
            }

            if (int.TryParse(decaPa2.ToString(), out numPressure))
            {
                decaPa2 = ValueConverter.GetFormat501ComplianceValue(numPressure, argumentGradientUnit);
            }

            // The one-value layout writes only the positive pressure; the two-value layout repeats
            // the same unit for both arguments.
            dataNode.Add(
                closedEnoughForYou
                    ? new XElement(new XElement("Point", new XElement("GradientDaPaCurveDataTwoValues", new object[] { new XElement("TympTubePressurePositiveValue", decaPa), new XElement("TympTubePressureNegativeValue", decaPa2) })))
                    : new XElement(new XElement("Point", new XElement("GradientDaPaCurveDataOneValue", new XElement("TympTubePressureValue", decaPa)))));
            dataNode.Add(
                closedEnoughForYou
                    ? new XElement(new XElement("ArgumentGradientUnit", new XElement("GradientDaPaUnitTwoValues", new object[] { new XElement("ArgumentGradient1Unit", argumentGradientUnit), new XElement("ArgumentGradient2Unit", argumentGradientUnit) })))
                    : new XElement(new XElement("ArgumentGradientUnit", new XElement("GradientDaPaUnitOneValue", new XElement("ArgumentGradientUnitValue", argumentGradientUnit)))));
            return dataNode;
        }

        /// <summary>
        /// Rebuilds MeasurementData with date, time and a temperature choice; it returns null for a
        /// null fragment or for one without any child elements.
        /// </summary>
        private static XElement ConvertMeasurementCondition(XElement fragment)
        {
            if (fragment == null)
            {
                return null;
            }

            XNamespace ns = fragment.GetDefaultNamespace();
            if (!fragment.Descendants().Any())
            {
                return null;
            }

            XElement measurementData = new XElement("MeasurementData");
            // Each lookup takes the first matching child of the fragment or of any descendant, and
            // First throws when the value is missing, so all three must exist.
            string measurementConditionDate = fragment.DescendantsAndSelf().Elements(ns + "MeasurementDate").First().Value;
            string measurementConditionTime = fragment.DescendantsAndSelf().Elements(ns + "MeasurementTime").First().Value;
            string measurementConditionTemperature = fragment.DescendantsAndSelf().Elements(ns + "MeasurementTemperature").First().Value;
            int result;
            // Integer temperatures are kept as Celsius text and anything else becomes the
            // NoMeasurement marker; for example 21 is kept, while 21.5 or an empty value gives
            // MeasurementTemperatureNoMeasurement.
            measurementData.Add(
                new object[]
                    {
                        new XElement("MeasurementDate", measurementConditionDate), 
                        new XElement("MeasurementTime", measurementConditionTime), 
                        int.TryParse(measurementConditionTemperature, out result) ? new XElement("MeasurementTemperature", new XElement("MeasurementTemperatureCelsiusXML", measurementConditionTemperature)) : new XElement("MeasurementTemperature", new XElement("MeasurementTemperatureNoMeasurement", "NoMeasurement")), 
                    });
            return measurementData;
        }

        /// <summary>
        /// Builds ImpedanceMeasurementData from the first MeasurementConditions values under a
        /// Reflex; every field is optional.
        /// </summary>
        private static XElement ConvertImpedanceMeasurementCondition(XElement fragment)
        {
            if (fragment == null)
            {
                return null;
            }

            XNamespace ns = fragment.GetDefaultNamespace();
            // Returns null when no MeasurementConditions exists; the reflex step passes that null
            // to Add, where it is ignored.
            if (!fragment.Descendants(ns + "MeasurementConditions").Any())
            {
                return null;
            }

            XElement measurementData = new XElement("ImpedanceMeasurementData");
            string measurementDate = GetFirstOrDefaultValue(fragment.Descendants(ns + "MeasurementConditions").Elements(ns + "MeasurementDate"));
            string measurementTime = GetFirstOrDefaultValue(fragment.Descendants(ns + "MeasurementConditions").Elements(ns + "MeasurementTime"));
            string measurementPressure = GetFirstOrDefaultValue(fragment.Descendants(ns + "MeasurementConditions").Elements(ns + "MeasurementPressure"));
            string measurementDevice = GetFirstOrDefaultValue(fragment.Descendants(ns + "MeasurementConditions").Elements(ns + "MeasurementDevice"));
            string numberMeasurementsStimulusPossible = GetFirstOrDefaultValue(fragment.Descendants(ns + "MeasurementConditions").Elements(ns + "NumberMeasurementsStimulusPossible"));
            string numberMeasurementsStimulusUsed = GetFirstOrDefaultValue(fragment.Descendants(ns + "MeasurementConditions").Elements(ns + "NumberMeasurementsStimulusUsed"));
            string adjustingMiddleEarPressure = GetFirstOrDefaultValue(fragment.Descendants(ns + "MeasurementConditions").Elements(ns + "AdjustingMiddleEarPressure"));
            // Admittance options go through the same ConvertAdmittanceType logic, wrapped in
            // ImmittiancesParametersOptions, and are included only when that call produced
            // children.
            XElement admittanceTypeNode = ConvertAdmittanceType(fragment.Descendants(ns + "MeasurementConditions").Descendants(ns + "ImmittiancesParametersOptions").FirstOrDefault(), new XElement("ImmittiancesParametersOptions"));
            XElement cloneTypeAdmittance = null;
            if (admittanceTypeNode != null && admittanceTypeNode.HasElements)
            {
                cloneTypeAdmittance = new XElement(admittanceTypeNode);
            }

            // Null entries in the content array are skipped by Add, so only present fields appear,
            // in the fixed order shown; only the date is wrapped, in MeasurementDateXml.
            measurementData.Add(
                new object[]
                    {
                        measurementDate != null ? new XElement("MeasurementDate", new XElement("MeasurementDateXml", measurementDate)) : null,
                        measurementTime != null ? new XElement("MeasurementTime", measurementTime) : null,
                        measurementPressure != null ? new XElement("MeasurementPressure", measurementPressure) : null,
                        measurementDevice != null ? new XElement("MeasurementDevice", measurementDevice) : null,
                        numberMeasurementsStimulusPossible != null ? new XElement("NumberMeasurementsStimulusPossible", numberMeasurementsStimulusPossible) : null,
                        numberMeasurementsStimulusUsed != null ? new XElement("NumberMeasurementsStimulusUsed", numberMeasurementsStimulusUsed) : null,
                        adjustingMiddleEarPressure != null ? new XElement("AdjustingMiddleEarPressure", adjustingMiddleEarPressure) : null,
                        cloneTypeAdmittance
                    });
            return measurementData;
        }

        /// <summary>
        /// Returns the text of the first element, or null for an empty sequence; Value joins the
        /// text of all descendants.
        /// </summary>
        private static string GetFirstOrDefaultValue(IEnumerable<XElement> element)
        {
            XElement element1 = element.FirstOrDefault();
            if (element1 == null)
            {
                return null;
            }

            return element1.Value;
        }

        /// <summary>
        /// Collects the four values ConvertAdmittanceType needs into a dictionary keyed by the
        /// names it reads; a null fragment gives null.
        /// </summary>
        private static Dictionary<string, object> GetComplianceTypeValues(XElement fragment)
        {
            if (fragment == null)
            {
                return null;
            }

            XNamespace ns = fragment.GetDefaultNamespace();
            var admittanceValue1 = GetFirstOrDefaultValue(fragment.Descendants(ns + "SideBranch").Elements(ns + "AdmittanceValue"));
            var admittanceValue2 = GetFirstOrDefaultValue(fragment.Descendants(ns + "SideBranch").Elements(ns + "UserModeSideBranch"));
            var unit1 = GetFirstOrDefaultValue(fragment.Descendants(ns + "Unit").Elements(ns + "ArgumentCompliance1"));
            var unit2 = GetFirstOrDefaultValue(fragment.Descendants(ns + "Unit").Elements(ns + "ArgumentCompliance2"));

            unit1 = FixInvalidEnum(unit1);
            unit2 = FixInvalidEnum(unit2);

            return new Dictionary<string, object> { { "pound", admittanceValue1 }, { "admittanceValue", admittanceValue2 }, { "color", unit1 }, { "argumentAdmittanceUnit", unit2 } };
        }

        /// <summary>
        /// Renames the unit value daS to daPaML and returns every other value, including null,
        /// unchanged.
        /// </summary>
        private static string FixInvalidEnum(string unitValueName)
        {
            if (unitValueName == "daS")
            {
                return "daPaML";
            }

            return unitValueName;
        }

        /// <summary>
        /// Gets a value indicating whether number is zero within epsilon threshold.
        /// </summary>
        /// <param name="number">
        /// The number.
        /// </param>
        /// <returns>
        /// The is zeroish.
        /// </returns>
        private static bool IsZeroish(double number)
        {
            // The bound is inclusive: 1e-9 counts as zero, 2e-9 does not.
            const double threshold = 1e-9;
            double abs = Math.Abs(number);
            return abs <= threshold;
        }
    }
}
