/*
 * Holds the REM standard 501 classes that XmlSerializer reads and writes for the REM converters;
 * XmlType places each one in the RealEar 501 namespace. Levels here are plain dB, which the
 * converters scale from and to the tenths of the format-500 record.
 */
namespace Privevex.Noah.ActionConverters.RemHit.PRIVEVEXRemStandard501
{
    // The types of the REM standard 501 that PRIVEVEXRemStandard501.cs names, with the members the
    // converters ConvertRem500To501 and ConvertRem501To500 use.

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.privevex.com/Measurement/RealEar/501")]
    public class OccludedMeasurement
    {
        /// <summary>
        /// A null value is left out of the XML, and ConvertRem501To500 then keeps the record's
        /// signal level.
        /// </summary>
        public MeasurementConditions MeasurementConditions { get; set; }

        /// <summary>
        /// Each point is written as a repeated Points element directly under the measurement, with
        /// no wrapping element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Points")]
        public MeasurementPointPercentile[] Points { get; set; }
    }

    /// <summary>
    /// Maps to and from the record's first aided curve, REAR[0], only.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.privevex.com/Measurement/RealEar/501")]
    public class AidedMeasurement
    {
        public MeasurementConditions MeasurementConditions { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Points")]
        public MeasurementPointPercentile[] Points { get; set; }
    }

    /// <summary>
    /// Maps to the record's RECoupler.RECDCrv curve.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.privevex.com/Measurement/RealEar/501")]
    public class RealEarCouplerDifference
    {
        public MeasurementConditions MeasurementConditions { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Points")]
        public MeasurementPointPercentile[] Points { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.privevex.com/Measurement/RealEar/501")]
    public class InputOutputMeasurement
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.privevex.com/Measurement/RealEar/501")]
    public class OcclusionEffects
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.privevex.com/Measurement/RealEar/501")]
    public class PRIVEVEXRemStandardSupplementaryData
    {
    }

    /// <summary>
    /// Format 500 stores this in tenths, so 70.0 here is 700 there.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.privevex.com/Measurement/RealEar/501")]
    public class MeasurementConditions
    {
        /// <summary>Signal level in dB.</summary>
        public double SignalLevel { get; set; }
    }

    /// <summary>
    /// Frequency is copied unscaled. Input and Output are tenths in format 500, so 655 there is
    /// 65.5 here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.privevex.com/Measurement/RealEar/501")]
    public class MeasurementPointPercentile
    {
        /// <summary>Frequency in Hz.</summary>
        public int Frequency { get; set; }

        /// <summary>Input level in dB.</summary>
        public double Input { get; set; }

        /// <summary>Output level in dB SPL.</summary>
        public double Output { get; set; }
    }
}
