/*
 * Declares the enum and class types that the Admittance 501 serializable classes refer to, each
 * tagged with the Admittance 501 XML namespace so XmlSerializer places its XML type in that
 * namespace. Only Unit_Type and ItemChoiceType have members; every other enum and class here is
 * empty.
 */
using System.Xml.Serialization;

// Types of the Admittance 501 format that the classes in this folder (and 002) name without
// defining them. Members only where a caller uses them.
namespace NoahObjects4DataStandards
{
    /// <summary>
    /// Unit_Type has no XmlEnum attributes, so each member is written and read as its own name,
    /// e.g. mLitre as "mLitre"; when reading, XmlSerializer rejects any text that is not one of
    /// these four names.
    /// </summary>
    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public enum Unit_Type { daPa, mLitre, mmho, None }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public enum SignalType_Type { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public enum SignalOutput_Type { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public enum ReflexTestType_Type { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public enum RecordingMode_Type { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public enum TympanogramResult_Type { }

    /// <summary>
    /// Names the element ResultOfReflexTest_Type.Item was read from.
    /// </summary>
    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501", IncludeInSchema = false)]
    public enum ItemChoiceType { LatencyTime, DecayBasicResult, DecayPercent, ReflexDetected }

    /// <summary>
    /// The empty classes write as elements with no content, and when read, XmlSerializer skips
    /// every child element and attribute, since the class has no member to take them.
    /// </summary>
    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class Gradient_Type { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class StaticAdmittance_Type { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class ReflexTest_Type { }

    /// <summary>
    /// AnonymousType = true marks the type as defined inline inside its element in the schema
    /// rather than as a named type, so the class name is not used as an XML type name.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class EustachianTubeFunctionIntactEarDrumTest { }

    [XmlType(AnonymousType = true, Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class EustachianTubeFunctionPerforatedEarDrumTest { }

    [XmlType(AnonymousType = true, Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class AcousticImmittanceAssessmentSupplementaryData { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class MeasurementNotes_Type { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class AdmittanceValuePointCalculated_Type { }

    [XmlType(AnonymousType = true, Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class AdmittanceCurve_TypeMeasured { }

    [XmlType(AnonymousType = true, Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class ReflexCurve_TypeNumericDelta { }

    [XmlType(AnonymousType = true, Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class ResultOfReflexTest_TypeDecayBasicResult { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class ReflexTestResponse_Type { }

    [XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
    public class FrequencyOther_Type { }
}
