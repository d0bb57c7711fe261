/*
 * Converts a target gain curve, with the fitting details that go with it, between a binary blob
 * and XML. TTargetPoint pairs a frequency with a gain in tenths of a dB, and TTargetCurve holds
 * nine header values, 24 such points and a rule name. Binary Decode reads enum fields through
 * Utils.TryParseEnumWithDefault, which gets the parseerrors list by reference, and XML Encode
 * writes that list out as comments, so problems met while reading the blob travel into the XML.
 * XML points stop at the first undefined TargetFreq, and XML Decode marks the end of the points it
 * read the same way.
 */
using System.Collections.Generic;
using System.Xml;
using Privevex.Noah.ActionConverters.Utility;

namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
{
    public class TTargetPoint
    { 
        // 24 of these make one TTarget frequency curve
        public short TargetFreq;  // Actually exemplar frequency instead of target frequency
        /// <summary>
        /// Held in tenths of a dB and written to XML with one decimal; for example, -35 becomes
        /// -3.5.
        /// </summary>
        public short TargetGain;
        // first time new device was chosen targets were invalid ( best guess was to put 0 if quessing is not
        // possible and flag = 10 )
        // in earlier revisions the targer gain was set to 0db during fittings

        // error collection for value ranges
        private List<string> parseerrors;

        public TTargetPoint()
        {
            TargetFreq = Port200Constants.ShortUndef;
            TargetGain = Port200Constants.ShortUndef;
            parseerrors = new List<string>();
        }

        /// <summary>
        /// Reads two shorts, frequency then gain, the order Encode(BlobWriter) writes.
        /// </summary>
        internal void Decode(BlobReader br)
        {
            TargetFreq = br.ReadInt16();
            TargetGain = br.ReadInt16();
        }

        internal void Encode(BlobWriter bw)
        {
            bw.Write(TargetFreq);
            bw.Write(TargetGain);
        }

        /// <summary>
        /// The frequency is always written, and the gain only when it is defined.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            stream.Begin();
            stream.WriteElementString(Port200Encoding.TargetFreqElem, TargetFreq, true);
            if (TargetGain != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.TargetGainElem, TargetGain / 10d, 1);
            // other empty elements are not useful
            foreach(string e in parseerrors)
                stream.WriteComment(e);
            return stream.EndBegin(true);
        }

        /// <summary>
        /// A missing element gives ShortUndef. The factor 10 on the gain mirrors the division by 10
        /// in Encode.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
        {
            if (n == null)
                return;
            TargetFreq = NoahXmlReader.getShortElement(n, Port200Encoding.TargetFreqElem, nsmgr, Port200Constants.ShortUndef, 1);
            TargetGain = NoahXmlReader.getShortElement(n, Port200Encoding.TargetGainElem, nsmgr, Port200Constants.ShortUndef, 10);
        }

    }

    /// <summary>
    /// Fitting header values, 24 target points and a rule name. The fields start undefined so
    /// values absent from the input can be told apart.
    /// </summary>
    public class TTargetCurve {
        public short ManufCode;      // HI maunufacturer, defined only at fittings, flag not used
        public short DevTypeCode;    // HI model, defined only at fittings, flag not used
        public TFittingRule FittingRule; // fitting prescription, defined only at fittings, flag not used
        public THIType HIType;       // earplug or etc, defined only at fittings, flag not used
        public short VentDiam;       // flag not used
        public short VentLen;        // flag not used
        public short ResGain;        // flag not used
        public TCouplerType CouplerType;   // defined in earlier revisions
        public short SignalLevel;         //  flag not used
        public TTargetPoint[] Target;     // target frequency curve
        public string RuleName;           // Something like 2CC_VDGV3, max length 50 chars, not used

        // error collection for value ranges
        private List<string> parseerrors;

        public TTargetCurve()
        {
            ManufCode = Port200Constants.ShortUndef;
            DevTypeCode = Port200Constants.ShortUndef;
            FittingRule = TFittingRule.Undefined;
            HIType = THIType.Undefined;
            VentDiam = Port200Constants.ShortUndef;
            VentLen = Port200Constants.ShortUndef;
            ResGain = Port200Constants.ShortUndef;
            CouplerType = TCouplerType.Undefined;
            SignalLevel = Port200Constants.ShortUndef;
            // Exactly 24 slots, all of which the binary methods read or write.
            Target = new TTargetPoint[24];
            parseerrors = new List<string>();
            for (int i = 0; i < Target.Length; i++)
                Target[i] = new TTargetPoint();
        }

        /// <summary>
        /// Blob layout is nine shorts in field order, 24 target points, then a 51-byte rule name.
        /// Encode(BlobWriter) writes the same sequence and casts enum fields back to short.
        /// </summary>
        internal void Decode(BlobReader br)
        {
            ManufCode = br.ReadInt16();
            DevTypeCode = br.ReadInt16();
            // The raw short goes to the helper together with the fallback
            // (TFittingRule)Port200Constants.ShortUndef and parseerrors by reference. Any message
            // it records is later written out as an XML comment.
            FittingRule = Utils.TryParseEnumWithDefault<TFittingRule>(br.ReadInt16(), (TFittingRule)Port200Constants.ShortUndef, ref parseerrors);
            HIType = Utils.TryParseEnumWithDefault<THIType>(br.ReadInt16(), (THIType)Port200Constants.ShortUndef, ref parseerrors);
            VentDiam = br.ReadInt16();
            VentLen = br.ReadInt16();
            ResGain = br.ReadInt16();
            CouplerType = Utils.TryParseEnumWithDefault<TCouplerType>(br.ReadInt16(), (TCouplerType)Port200Constants.ShortUndef, ref parseerrors);
            SignalLevel = br.ReadInt16();
            for (int i = 0; i < Target.Length; i++)
                Target[i].Decode(br);
            // The rule name takes a fixed 51 bytes. The width must match WriteStringBytes in
            // Encode, or every later read shifts.
            RuleName = br.ReadStringBytes(51);
        }

        internal void Encode(BlobWriter bw)
        {
            bw.Write(ManufCode);
            bw.Write(DevTypeCode);
            bw.Write((short)FittingRule);
            bw.Write((short)HIType);
            bw.Write(VentDiam);
            bw.Write(VentLen);
            bw.Write(ResGain);
            bw.Write((short)CouplerType);
            bw.Write(SignalLevel);
            for (int i = 0; i < Target.Length; i++)
                Target[i].Encode(bw);
            bw.WriteStringBytes(RuleName, 51);
        }

        /// <summary>
        /// Writes the header, then the points, then the rule name. ManufCode and DevTypeCode are
        /// always written, and so are FittingRule and CouplerType as enum names. HIType is written
        /// only when it is not Undefined, and the other shorts only when defined, scaled from
        /// tenths. regular becomes true once any target point's Encode returns true.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            bool regular = false;
            stream.Begin();
            stream.WriteElementString(Port200Encoding.TargetManufElem, ManufCode, true);
            stream.WriteElementString(Port200Encoding.TargetDevTypeElem, DevTypeCode, true);
            stream.WriteElementString(Port200Encoding.TargetFittingRuleElem, FittingRule.ToString(), false);
            if (HIType != THIType.Undefined)
                stream.WriteElementString(Port200Encoding.TargetHITypeElem, HIType.ToString(), false);
            if (VentDiam != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.TargetVentDiamElem, VentDiam / 10d, 1);
            if (VentLen != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.TargetVentLenElem, VentLen / 10d, 1);
            if (ResGain != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.TargetResGainElem, ResGain / 10d, 1);
            stream.WriteElementString(Port200Encoding.TargetCouplerTypeElem, CouplerType.ToString(), false);
            if (SignalLevel != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.TargetSignalLevelElem, SignalLevel / 10d, 1);
            // Stops at the first undefined target frequency, as the curve classes do.
            for (int i = 0; i < Target.Length; i++) {
                if (Target[i].TargetFreq == Port200Constants.ShortUndef) 
                    break;
                stream.WriteStartElement(Port200Encoding.TargetPointElem);
                if (Target[i].Encode(stream)) 
                    regular = true;
                stream.WriteEndElement();
            }
            stream.WriteElementString(Port200Encoding.TargetRuleNameElem, RuleName, false);
            // Messages gathered by the binary Decode come out here as XML comments.
            foreach(string e in parseerrors)
                stream.WriteComment(e);
            return stream.EndBegin(regular);
        }

        /// <summary>
        /// The enum fields go through Utils.Try2Parse, which gets each field's current value and
        /// the element text. The short fields become ShortUndef when their element is missing.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
        {
            if (n == null)
                return;
            ManufCode = NoahXmlReader.getShortElement(n, Port200Encoding.TargetManufElem, nsmgr, Port200Constants.ShortUndef, 1);
            DevTypeCode = NoahXmlReader.getShortElement(n, Port200Encoding.TargetDevTypeElem, nsmgr, Port200Constants.ShortUndef, 1);
            // FittingRule can never be null because it had a defaultvalue assigned earlier
            Utils.Try2Parse<TFittingRule>(FittingRule,
                NoahXmlReader.getElementData(n, Port200Encoding.TargetFittingRuleElem, nsmgr),
                out FittingRule);
            Utils.Try2Parse<THIType>(HIType,
                NoahXmlReader.getElementData(n, Port200Encoding.TargetHITypeElem, nsmgr),
                out HIType);
            VentDiam = NoahXmlReader.getShortElement(n, Port200Encoding.TargetVentDiamElem, nsmgr, Port200Constants.ShortUndef, 10);
            VentLen = NoahXmlReader.getShortElement(n, Port200Encoding.TargetVentLenElem, nsmgr, Port200Constants.ShortUndef, 10);
            ResGain = NoahXmlReader.getShortElement(n, Port200Encoding.TargetResGainElem, nsmgr, Port200Constants.ShortUndef, 10);
            Utils.Try2Parse<TCouplerType>(CouplerType,
                NoahXmlReader.getElementData(n, Port200Encoding.TargetCouplerTypeElem, nsmgr),
                out CouplerType);
            SignalLevel = NoahXmlReader.getShortElement(n, Port200Encoding.TargetSignalLevelElem, nsmgr, Port200Constants.ShortUndef, 10);
            // Target slots fill from index 0 in document order. The slot after the last one read
            // gets an undefined TargetFreq, so XML Encode stops there.
            XmlNodeList ml = n.SelectNodes(Port200Encoding.TargetPointElem, nsmgr);
            if (ml != null) {
                int i = 0;
                foreach (XmlNode item in ml) {
                     Target[i++].Decode(item, nsmgr);
                }
                if (i < Target.Length)
                    Target[i].TargetFreq = Port200Constants.ShortUndef;
            }
            // The rule name is taken directly from the element data, with no length check.
            RuleName = NoahXmlReader.getElementData(n, Port200Encoding.TargetRuleNameElem, nsmgr);
        }


    }
}
