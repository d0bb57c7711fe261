namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
{
    // Coded values of the REM/HIT records. A code the enum does not define is read as Undefined (see
    // Utils.TryParseEnumWithDefault); the names are written to the XML by ToString().
    public enum TSignalType : short { Undefined = Port200Constants.ShortUndef }

    public enum TSignalOutput : short { Undefined = Port200Constants.ShortUndef }

    public enum TBattType : short { Undefined = Port200Constants.ShortUndef }

    public enum TBattPill : short { Undefined = Port200Constants.ShortUndef }

    public enum TMeasMode : short { Undefined = Port200Constants.ShortUndef }

    public enum TMeasurement : short { Undefined = Port200Constants.ShortUndef }

    public enum TFittingRule : short { Undefined = Port200Constants.ShortUndef }

    public enum THIType : short { Undefined = Port200Constants.ShortUndef }

    public enum TCouplerType : short { Undefined = Port200Constants.ShortUndef }

    public static class Port200Constants
    {
        /// <summary>Marks a 16-bit field as holding no value.</summary>
        public const short ShortUndef = -32767;
    }

    /// <summary>
    /// Element names of the format-500 XML of the REM/HIT records; the format-100 classes write the same
    /// data under these names.
    /// </summary>
    public static class Port200Encoding
    {
        public const string RecdConditionsElem = "MeasCond";
        public const string PointElem = "Pt";
        public const string RecdFreqElem = "Freq";
        public const string RecdInputElem = "Input";
        public const string RecdOutputElem = "Output";
        public const string OEPointElem = "OpenEarPt";
        public const string OMPointElem = "OccludedEarPt";

        public const string THDFreqElem = "Freq";
        public const string THDInputElem = "Input";
        public const string THDOutput1Elem = "HD1";
        public const string THDOutput2Elem = "HD2";
        public const string THDOutput3Elem = "HD3";
        public const string THDPctElem = "DistortionPct";

        public const string TargetManufElem = "ManufCode";
        public const string TargetDevTypeElem = "DevtypeCode";
        public const string TargetFittingRuleElem = "FittingRule";
        public const string TargetHITypeElem = "HIType";
        public const string TargetVentDiamElem = "VentDiam";
        public const string TargetVentLenElem = "VentLen";
        public const string TargetResGainElem = "ResGain";
        public const string TargetCouplerTypeElem = "CouplerType";
        public const string TargetSignalLevelElem = "SignalLevel";
        public const string TargetPointElem = "Target";
        public const string TargetRuleNameElem = "RuleName";
        public const string TargetFreqElem = "Freq";
        public const string TargetGainElem = "Gain";
    }

    /// <summary>Root node and attributes of the format-500 document of a format-200 REM or HIT record.</summary>
    public static class Xml500
    {
        public const string ROOT_NODE = "RemHit";
        public const string NSURI_500 = "http://www.privevex.com/ahs/NOAH/format/";
        public const string ATTR_FORMAT = "FormatVersion";
        public const string ATTR_COPY = "Copy";
        public const string ATTR_ORIGFORMAT = "FormatCode";
    }
}

namespace Privevex.Noah.ActionConverters.RemHit.RemHit100
{
    /// <summary>Root node and attributes of the format-500 document of a format-100 REM record.</summary>
    public static class Xml500
    {
        public const string ROOT_NODE = RemHit200.Xml500.ROOT_NODE;
        public const string NSURI_500 = RemHit200.Xml500.NSURI_500;
        public const string ATTR_FORMAT = RemHit200.Xml500.ATTR_FORMAT;
        public const string ATTR_COPY = RemHit200.Xml500.ATTR_COPY;
        public const string ATTR_ORIGFORMAT = RemHit200.Xml500.ATTR_ORIGFORMAT;
    }
}
