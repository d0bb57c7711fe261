/*
 * Data classes for a target curve, harmonic and intermodulation distortion measurements, and
 * input/output measurement points, each converting between a fixed-layout binary blob and XML.
 * Each class reads and writes its fields in one fixed order through BlobReader and BlobWriter,
 * writes them as XML elements through NoahXmlWriter, and reads them back from an XmlNode with
 * "prg:"-prefixed queries. The value -32767 marks a field that holds nothing: constructors set it,
 * XML export leaves such fields out, and a point list ends at the first point whose frequency
 * holds it. Container classes own fixed arrays of 24 or 161 points, created in their constructors
 * so decoders fill existing objects in place. The blob side always covers every slot, while the
 * XML side covers only the slots before the end marker, and scaled values are divided by 10 or 100
 * on export.
 */
namespace Privevex.Noah.ActionConverters.RemHit.RemHit100 {
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using Privevex.Noah.ActionConverters.Utility;
    using Privevex.Noah.ActionConverters.RemHit.RemHit200;

    /// <summary>Target curve</summary>
    public class TTargetCurve {
        /// <summary>
        /// Marks a field as not used. The constructor sets it, XML export skips it, and XML import
        /// restores it when an optional element is missing; in Target[i].TargetFreq it also ends
        /// the exported curve.
        /// </summary>
        private const short OFFSET_NOTUSED = -32767;

        /// <summary>Manufacturer's code</summary>
        public short ManufCode;

        /// <summary>HI model code</summary>
        public short DevTypeCode;

        /// <summary>Fitting rule</summary>
        public TFittingRule FittingRule;

        /// <summary>HI Type</summary>
        public THIType HIType;

        /// <summary>Earmould vent diameter</summary>
        public short VentDiam;

        /// <summary>Eawmould vent length</summary>
        public short VentLen;

        /// <summary>Resonance gain</summary>
        public short ResGain;

        /// <summary>Coupler type</summary>
        public TCouplerType CouplerType;

        /// <summary>Signal level</summary>
        public short SignalLevel;

        /// <summary>Target values</summary>
        public TTargetPoint[] Target;

        /// <summary>Rule name</summary>
        public string RuleName;

        #region Parsing

        /// <summary>
        /// Passed by ref to Utils.TryParseEnumWithDefault during blob decoding, so the helper can
        /// record problems; the XML Encode writes every entry as an XML comment. The list is never
        /// cleared, so repeated decodes add to the same list.
        /// </summary>
        private List<string> parseerrors = new List<string>();

        /// <summary>Default constructor</summary>
        public TTargetCurve()
            : base() {
            // Every scalar starts at the marker or Undefined, so on XML export an object that was
            // never decoded writes only the elements that are not conditional on the marker.
            this.ManufCode = OFFSET_NOTUSED;
            this.DevTypeCode = OFFSET_NOTUSED;
            this.FittingRule = TFittingRule.Undefined;
            this.HIType = THIType.Undefined;
            this.VentDiam = OFFSET_NOTUSED;
            this.VentLen = OFFSET_NOTUSED;
            this.ResGain = OFFSET_NOTUSED;
            this.CouplerType = TCouplerType.Undefined;
            this.SignalLevel = OFFSET_NOTUSED;
            // Exactly 24 point objects are created here, and both decoders write into these
            // existing objects. Blob Decode and Encode always cover all 24, so this count is part
            // of the binary layout.
            Target = new TTargetPoint[24];
            for (int i = 0; i < Target.Length; i++) {
                Target[i] = new TTargetPoint();
            }
        }

        #region Xml import
        /// <summary>
        /// Reads nine 16-bit values, then 24 target points, then a 51-byte rule name, in the same
        /// order Encode(BlobWriter) writes them. A change to order or count here must be matched
        /// there, or every later field is read from the wrong position.
        /// </summary>
        internal void Decode(BlobReader br) {
            this.ManufCode = br.ReadInt16();
            this.DevTypeCode = br.ReadInt16();
            // An unacceptable stored value is replaced by the marker cast to the enum type, and
            // parseerrors is handed over by ref so the helper can record it for later XML
            // comments.
            this.FittingRule = Utils.TryParseEnumWithDefault<TFittingRule>(br.ReadInt16(), (TFittingRule)OFFSET_NOTUSED, ref parseerrors);
            this.HIType = Utils.TryParseEnumWithDefault<THIType>(br.ReadInt16(), (THIType)OFFSET_NOTUSED, ref parseerrors);
            this.VentDiam = br.ReadInt16();
            this.VentLen = br.ReadInt16();
            this.ResGain = br.ReadInt16();
            this.CouplerType = Utils.TryParseEnumWithDefault<TCouplerType>(br.ReadInt16(), (TCouplerType)OFFSET_NOTUSED, ref parseerrors);
            this.SignalLevel = br.ReadInt16();
            // Each point reads its own fields from the same reader, so the reader position moves
            // through all 24 points in slot order before the name is read.
            for (int i = 0; i < Target.Length; i++) {
                Target[i].Decode(br);
            }
            // The name takes a fixed 51-byte field, matched by the width given to WriteStringBytes
            // in Encode.
            this.RuleName = br.ReadStringBytes(51);
        }
        #endregion Xml import

        #region Xml export

        /// <summary>
        /// Writes the same layout Decode(BlobReader) reads, field for field, so a decoded blob can
        /// be written back in the same shape.
        /// </summary>
        internal void Encode(BlobWriter bw) {
            bw.Write(this.ManufCode);
            bw.Write(this.DevTypeCode);
            // Enums are cast to short so each fills the same 16-bit slot that Decode reads it
            // from.
            bw.Write((short)this.FittingRule);
            bw.Write((short)this.HIType);
            bw.Write(this.VentDiam);
            bw.Write(this.VentLen);
            bw.Write(this.ResGain);
            bw.Write((short)this.CouplerType);
            bw.Write(this.SignalLevel);
            for (int i = 0; i < Target.Length; i++) {
                Target[i].Encode(bw);
            }
            bw.WriteStringBytes(this.RuleName, 51);
        }

        /// <summary>
        /// Opens with Begin and closes with EndBegin, passing whether any written target point
        /// reported data, and returns EndBegin's result. Every path between the two calls must
        /// finish, so Begin is always paired with EndBegin.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream) {
            bool hasdata = false;

            stream.Begin();
            stream.WriteElementString("ManufCode", ManufCode, true);
            stream.WriteElementString("DevtypeCode", DevTypeCode, true);
            // FittingRule and CouplerType are written even when Undefined, while HIType is left
            // out when Undefined.
            stream.WriteElementString("FittingRule", FittingRule.ToString());
            if (HIType != THIType.Undefined)
                stream.WriteElementString("HIType", HIType.ToString());
            // Stored in tenths and written with one decimal, so VentDiam 35 becomes 3.5; the
            // element is left out while the field holds the marker.
            if (VentDiam != OFFSET_NOTUSED)
                stream.WriteElementString("VentDiam", VentDiam / 10.0, 1);
            if (VentLen != OFFSET_NOTUSED)
                stream.WriteElementString("VentLen", VentLen / 10.0, 1);
            if (ResGain != OFFSET_NOTUSED)
                stream.WriteElementString("ResGain", ResGain / 10.0, 1);
            stream.WriteElementString("CouplerType", CouplerType.ToString());
            if (SignalLevel != OFFSET_NOTUSED)
                stream.WriteElementString("SignalLevel", SignalLevel / 10.0, 1);
            // Points are written only up to the first whose TargetFreq holds the marker, and later
            // slots are ignored even if they hold data. If Target[0] is marked, no Target element
            // is written and hasdata stays false.
            for (int i = 0; i < Target.Length; i++) {
                if (Target[i].TargetFreq == OFFSET_NOTUSED) break;
                stream.WriteStartElement("Target");
                if (Target[i].Encode(stream))
                    hasdata = true;
                stream.WriteEndElement();
            }
            // RuleName is written without a check, unlike the optional numeric fields above.
            stream.WriteElementString("RuleName", RuleName);
            // Problems recorded while decoding the enums from the blob reach the XML only as
            // comments.
            foreach (string s in parseerrors)
                stream.WriteComment(s);

            return stream.EndBegin(hasdata);
        }
        #endregion Xml export

        #region Xml import
        /// <summary>
        /// A null node leaves every field unchanged. Element names match those written by Encode,
        /// including the "DevtypeCode" spelling, so a rename must change both methods.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr) {
            if (n == null) return;
            // The last argument is 1 here and 10 for the tenths fields, the same factors Encode
            // divides by. A missing element yields the marker given as default.
            ManufCode = NoahXmlReader.getShortElement(n, "ManufCode", nsmgr, OFFSET_NOTUSED, 1);
            DevTypeCode = NoahXmlReader.getShortElement(n, "DevtypeCode", nsmgr, OFFSET_NOTUSED, 1);
            // Try2Parse receives the field's current value along with the element text and writes
            // its result back into the same field. The current value is the constructor's
            // Undefined unless an earlier decode changed it.
            Utils.Try2Parse(FittingRule, NoahXmlReader.getElementData(n, "FittingRule", nsmgr), out FittingRule);
            Utils.Try2Parse(HIType, NoahXmlReader.getElementData(n, "HIType", nsmgr), out HIType);
            VentDiam = NoahXmlReader.getShortElement(n, "VentDiam", nsmgr, OFFSET_NOTUSED, 10);
            VentLen = NoahXmlReader.getShortElement(n, "VentLen", nsmgr, OFFSET_NOTUSED, 10);
            ResGain = NoahXmlReader.getShortElement(n, "ResGain", nsmgr, OFFSET_NOTUSED, 10);
            Utils.Try2Parse(CouplerType, NoahXmlReader.getElementData(n, "CouplerType", nsmgr), out CouplerType);
            SignalLevel = NoahXmlReader.getShortElement(n, "SignalLevel", nsmgr, OFFSET_NOTUSED, 10);
            // The "prg" prefix must be bound in nsmgr for this query to find the Target children.
            XmlNodeList nl = n.SelectNodes("prg:Target", nsmgr);
            if (nl != null) {
                int idx = 0;
                foreach (XmlNode nd in nl) {
                    // Nodes fill slots 0, 1, 2 and so on in document order, so the input may hold
                    // at most 24 Target nodes; a 25th would index past the array.
                    Target[idx++].Decode(nd, nsmgr);
                }
                // Marks the slot after the last decoded point so Encode stops there. For example,
                // 5 nodes fill slots 0 to 4 and slot 5 gets the marker; 0 nodes mark slot 0, and
                // 24 nodes mark nothing.
                if (idx < Target.Length) Target[idx].TargetFreq = OFFSET_NOTUSED;
            }
            RuleName = NoahXmlReader.getElementData(n, "RuleName", nsmgr);
        }
        #endregion Xml import

        #endregion Xml
    }

    /// <summary>Harmonic distortion measurementdevice</summary>
    public class TTHDDistMeasPoint {
        /// <summary>
        /// Same not-used marker. A Freq holding it ends the exported curve in TTHDDistMeas.
        /// </summary>
        private const short OFFSET_NOTUSED = -32767;

        /// <summary>Measured frequency</summary>
        public short Freq;

        /// <summary>Input level</summary>
        public short Input;

        /// <summary>Level 1st harmonic</summary>
        public short Output1Harm;

        /// <summary>Level 2nd harmonic</summary>
        public short Output2Harm;

        /// <summary>Level 3rd harmonic</summary>
        public short Output3Harm;

        /// <summary>Harmonic distortion</summary>
        public short THDPct;

        /// <summary>Constructor</summary>
        public TTHDDistMeasPoint()
            : base() {
            // All six fields start at the marker, so a point that is never decoded ends the XML
            // curve of its parent.
            this.Freq = OFFSET_NOTUSED;
            this.Input = OFFSET_NOTUSED;
            this.Output1Harm = OFFSET_NOTUSED;
            this.Output2Harm = OFFSET_NOTUSED;
            this.Output3Harm = OFFSET_NOTUSED;
            this.THDPct = OFFSET_NOTUSED;

            // init data
            this.Freq = OFFSET_NOTUSED;
            this.Input = OFFSET_NOTUSED;
        }



        #region Parsing

        private List<string> parseerrors = new List<string>();

        #region Xml import
        /// <summary>
        /// Reads six 16-bit values in the order Encode(BlobWriter) writes them.
        /// </summary>
        internal void Decode(BlobReader br) {
            this.Freq = br.ReadInt16();
            this.Input = br.ReadInt16();
            this.Output1Harm = br.ReadInt16();
            this.Output2Harm = br.ReadInt16();
            this.Output3Harm = br.ReadInt16();
            this.THDPct = br.ReadInt16();
        }
        #endregion Xml import

        #region Xml export

        internal void Encode(BlobWriter bw) {
            bw.Write(Freq);
            bw.Write(Input);
            bw.Write(Output1Harm);
            bw.Write(Output2Harm);
            bw.Write(Output3Harm);
            bw.Write(THDPct);
        }

        /// <summary>
        /// Freq is always written and the other fields only when they hold a value. The method
        /// always returns true, so the parent's hasdata becomes true for any point it writes.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream) {
            stream.WriteElementString("Freq", Freq, true);
            if (Input != OFFSET_NOTUSED)
                stream.WriteElementString("Input", Input / 10.0, 1);
            if (Output1Harm != OFFSET_NOTUSED)
                stream.WriteElementString("HD1", Output1Harm / 10.0, 1);
            if (Output2Harm != OFFSET_NOTUSED)
                stream.WriteElementString("HD2", Output2Harm / 10.0, 1);
            if (Output3Harm != OFFSET_NOTUSED)
                stream.WriteElementString("HD3", Output3Harm / 10.0, 1);
            // The percentage is kept in hundredths and written with two decimals, so 1234 becomes
            // 12.34.
            if (THDPct != OFFSET_NOTUSED)
                stream.WriteElementString("DistortionPct", THDPct / 100.0, 2);
            foreach (string s in parseerrors)
                stream.WriteComment(s);
            return true;
        }
        #endregion Xml export

        #region Xml import
        /// <summary>
        /// Defaults differ by field. A missing Input gets the marker, while a missing Freq, HD1 to
        /// HD3 or DistortionPct gets 0. A point imported without Freq therefore has Freq 0 and does
        /// not end the curve on a later export.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr) {
            if (n == null) return;
            Freq = NoahXmlReader.getShortElement(n, "Freq", nsmgr, 0, 1);
            Input = NoahXmlReader.getShortElement(n, "Input", nsmgr, OFFSET_NOTUSED, 10);
            Output1Harm = NoahXmlReader.getShortElement(n, "HD1", nsmgr, 0, 10);
            Output2Harm = NoahXmlReader.getShortElement(n, "HD2", nsmgr, 0, 10);
            Output3Harm = NoahXmlReader.getShortElement(n, "HD3", nsmgr, 0, 10);
            // Factor 100 matches the division by 100.0 on export.
            THDPct = NoahXmlReader.getShortElement(n, "DistortionPct", nsmgr, 0, 100);
        }
        #endregion Xml import

        #endregion Xml
    }

    /// <summary>Structure for Harmonic Distortion measurements</summary>
    public class TTHDDistMeas {
        private const short OFFSET_NOTUSED = -32767;
        /// <summary>
        /// Fixed point count; blob encoding always covers all 161 slots.
        /// </summary>
        private const int MAXPOINTS161 = 161;

        /// <summary>Measurement conditions</summary>
        public TRHMeasCond MeasCond;

        /// <summary>Measurement data</summary>
        public TTHDDistMeasPoint[] DistCrv;

        /// <summary>Constructor</summary>
        public TTHDDistMeas()
            : base() {
            // The condition object and all 161 points are created up front, so both decoders fill
            // existing objects rather than allocating.
            MeasCond = new TRHMeasCond();
            DistCrv = new TTHDDistMeasPoint[MAXPOINTS161];
            for (int i = 0; i < DistCrv.Length; i++) {
                DistCrv[i] = new TTHDDistMeasPoint();
            }
        }



        #region Parsing

        private List<string> parseerrors = new List<string>();

        #region Xml import
        /// <summary>
        /// The measurement conditions come first, then all 161 points; Encode(BlobWriter) keeps the
        /// same order.
        /// </summary>
        internal void Decode(BlobReader br) {
            MeasCond.Decode(br);
            for (int i = 0; i < DistCrv.Length; i++) {
                DistCrv[i].Decode(br);
            }
        }
        #endregion Xml import

        #region Xml export

        internal void Encode(BlobWriter bw) {
            MeasCond.Encode(bw);
            for (int i = 0; i < DistCrv.Length; i++) {
                DistCrv[i].Encode(bw);
            }
        }

        /// <summary>
        /// The MeasCond element is always written, then points up to the first whose Freq holds the
        /// marker. Because each point's Encode returns true, hasdata is true exactly when
        /// DistCrv[0].Freq is not the marker.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream) {
            bool hasdata = false;

            stream.Begin();
            stream.WriteStartElement("MeasCond");
            MeasCond.Encode(stream);
            stream.WriteEndElement();
            for (int i = 0; i < DistCrv.Length; i++) {
                if (DistCrv[i].Freq == OFFSET_NOTUSED) break;
                stream.WriteStartElement("DistCrvPoint");
                if (DistCrv[i].Encode(stream))
                    hasdata = true;
                stream.WriteEndElement();
            }
            foreach (string s in parseerrors)
                stream.WriteComment(s);

            return stream.EndBegin(hasdata);
        }
        #endregion Xml export

        #region Xml import
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr) {
            if (n == null) return;
            // SelectSingleNode returns null when no prg:MeasCond child exists, and that null is
            // passed on to TRHMeasCond.Decode.
            MeasCond.Decode(n.SelectSingleNode("prg:MeasCond", nsmgr), nsmgr);
            XmlNodeList nl = n.SelectNodes("prg:DistCrvPoint", nsmgr);
            if (nl != null) {
                int idx = 0;
                foreach (XmlNode nd in nl) {
                    // Fills slots in document order, so at most 161 DistCrvPoint nodes fit.
                    DistCrv[idx++].Decode(nd, nsmgr);
                }
                // The marker after the last decoded point stops the next XML export there. With
                // 161 nodes no slot is marked, and with none slot 0 is marked.
                if (idx < DistCrv.Length) DistCrv[idx].Freq = OFFSET_NOTUSED;
            }
        }
        #endregion Xml import

        #endregion Xml
    }

    /// <summary>Intermodulation distortion device</summary>
    public class TTIMDistMeasPoint {
        /// <summary>
        /// Same not-used marker. A Freq1 holding it ends the exported curve in TTIMDistMeas.
        /// </summary>
        private const short OFFSET_NOTUSED = -32767;

        /// <summary>Measured upper frequency</summary>
        public short Freq1;

        /// <summary>Measured lower frequency</summary>
        public short Freq2;

        /// <summary>Input level of upper signal</summary>
        public short Input1;

        /// <summary>Input level of lower signal</summary>
        public short Input2;

        /// <summary>Output level of upper signal</summary>
        public short Output1;

        /// <summary>Output level of lower signal</summary>
        public short Output2;

        /// <summary>Output level of difference product at lower frequency</summary>
        public short OutputDif1;

        /// <summary>Output level of difference product at upper frequency</summary>
        public short OutputDif2;

        /// <summary>Intermodulation distortion</summary>
        public short TIMPct;

        #region Parsing

        private List<string> parseerrors = new List<string>();

        #region Xml import
        /// <summary>
        /// Reads nine 16-bit values in the order Encode(BlobWriter) writes them.
        /// </summary>
        internal void Decode(BlobReader br) {
            Freq1 = br.ReadInt16();
            Freq2 = br.ReadInt16();
            Input1 = br.ReadInt16();
            Input2 = br.ReadInt16();
            Output1 = br.ReadInt16();
            Output2 = br.ReadInt16();
            OutputDif1 = br.ReadInt16();
            OutputDif2 = br.ReadInt16();
            TIMPct = br.ReadInt16();
        }
        #endregion Xml import

        #region Xml export

        internal void Encode(BlobWriter bw) {
            bw.Write(Freq1);
            bw.Write(Freq2);
            bw.Write(Input1);
            bw.Write(Input2);
            bw.Write(Output1);
            bw.Write(Output2);
            bw.Write(OutputDif1);
            bw.Write(OutputDif2);
            bw.Write(TIMPct);
        }

        /// <summary>
        /// Freq1 and Freq2 are always written, and the levels and percentage only when they hold a
        /// value. The method always returns true.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream) {
            stream.WriteElementString("Freq1", Freq1, true);
            stream.WriteElementString("Freq2", Freq2, true);
            if (Input1 != OFFSET_NOTUSED)
                stream.WriteElementString("Input1", Input1 / 10.0, 1);
            if (Input2 != OFFSET_NOTUSED)
                stream.WriteElementString("Input2", Input2 / 10.0, 1);
            if (Output1 != OFFSET_NOTUSED)
                stream.WriteElementString("Output1", Output1 / 10.0, 1);
            if (Output2 != OFFSET_NOTUSED)
                stream.WriteElementString("Output2", Output2 / 10.0, 1);
            if (OutputDif1 != OFFSET_NOTUSED)
                stream.WriteElementString("OutputDif1", OutputDif1 / 10.0, 1);
            if (OutputDif2 != OFFSET_NOTUSED)
                stream.WriteElementString("OutputDif2", OutputDif2 / 10.0, 1);
            if (TIMPct != OFFSET_NOTUSED)
                stream.WriteElementString("DistortionPct", TIMPct / 100.0, 2);
            foreach (string s in parseerrors)
                stream.WriteComment(s);
            return true;
        }
        #endregion Xml export

        #region Xml import
        /// <summary>
        /// Every missing element here defaults to 0, not the marker. A field without an element is
        /// therefore exported later as 0.0 instead of being left out.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr) {
            if (n == null) return;
            Freq1 = NoahXmlReader.getShortElement(n, "Freq1", nsmgr, 0, 1);
            Freq2 = NoahXmlReader.getShortElement(n, "Freq2", nsmgr, 0, 1);
            Input1 = NoahXmlReader.getShortElement(n, "Input1", nsmgr, 0, 10);
            Input2 = NoahXmlReader.getShortElement(n, "Input2", nsmgr, 0, 10);
            Output1 = NoahXmlReader.getShortElement(n, "Output1", nsmgr, 0, 10);
            Output2 = NoahXmlReader.getShortElement(n, "Output2", nsmgr, 0, 10);
            OutputDif1 = NoahXmlReader.getShortElement(n, "OutputDif1", nsmgr, 0, 10);
            OutputDif2 = NoahXmlReader.getShortElement(n, "OutputDif2", nsmgr, 0, 10);
            // Factor 100 matches the two-decimal percentage on export, so "12.34" corresponds to a
            // stored 1234.
            TIMPct = NoahXmlReader.getShortElement(n, "DistortionPct", nsmgr, 0, 100);
        }
        #endregion Xml import

        #endregion Xml

        /// <summary>Constructor</summary>
        public TTIMDistMeasPoint()
            : base() {
            this.Freq1 = OFFSET_NOTUSED;
            this.Freq2 = OFFSET_NOTUSED;
            this.Input1 = OFFSET_NOTUSED;
            this.Input2 = OFFSET_NOTUSED;
            this.Output1 = OFFSET_NOTUSED;
            this.Output2 = OFFSET_NOTUSED;
            this.OutputDif1 = OFFSET_NOTUSED;
            this.OutputDif2 = OFFSET_NOTUSED;
            this.TIMPct = OFFSET_NOTUSED;
        }
    }

    /// <summary>Structure for IMD measurements</summary>
    public class TTIMDistMeas {
        /// <summary>
        /// Same not-used marker. A Freq1 holding it ends the exported curve.
        /// </summary>
        private const short OFFSET_NOTUSED = -32767;
        /// <summary>
        /// Fixed point count; blob encoding always covers all 161 slots.
        /// </summary>
        private const int MAXPOINTS161 = 161;

        /// <summary>Measurement conditions</summary>
        public TRHMeasCond MeasCond;

        /// <summary>Measurement data</summary>
        public TTIMDistMeasPoint[] DistCrv;



        #region Parsing

        private List<string> parseerrors = new List<string>();

        #region Xml import
        /// <summary>
        /// Reads the conditions, then all 161 points, in the order Encode(BlobWriter) writes them.
        /// </summary>
        internal void Decode(BlobReader br) {
            MeasCond.Decode(br);
            for (int i = 0; i < DistCrv.Length; i++) {
                DistCrv[i].Decode(br);
            }
        }
        #endregion Xml import

        #region Xml export

        internal void Encode(BlobWriter bw) {
            MeasCond.Encode(bw);
            for (int i = 0; i < DistCrv.Length; i++) {
                DistCrv[i].Encode(bw);
            }
        }

        /// <summary>
        /// Same shape as the harmonic export: MeasCond first, then points until the first whose
        /// Freq1 holds the marker. hasdata is true when at least one point is written.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream) {
            bool hasdata = false;

            stream.Begin();
            stream.WriteStartElement("MeasCond");
            MeasCond.Encode(stream);
            stream.WriteEndElement();
            for (int i = 0; i < DistCrv.Length; i++) {
                if (DistCrv[i].Freq1 == OFFSET_NOTUSED) break;
                stream.WriteStartElement("DistCrvPoint");
                if (DistCrv[i].Encode(stream))
                    hasdata = true;
                stream.WriteEndElement();
            }
            foreach (string s in parseerrors)
                stream.WriteComment(s);

            return stream.EndBegin(hasdata);
        }
        #endregion Xml export

        #region Xml import
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr) {
            if (n == null) return;
            // A missing prg:MeasCond child passes null on to TRHMeasCond.Decode.
            MeasCond.Decode(n.SelectSingleNode("prg:MeasCond", nsmgr), nsmgr);
            XmlNodeList nl = n.SelectNodes("prg:DistCrvPoint", nsmgr);
            if (nl != null) {
                int idx = 0;
                foreach (XmlNode nd in nl) {
                    // At most 161 DistCrvPoint nodes fit, in document order.
                    DistCrv[idx++].Decode(nd, nsmgr);
                }
                // Marks the slot after the last decoded point so the next XML export stops there.
                if (idx < DistCrv.Length) DistCrv[idx].Freq1 = OFFSET_NOTUSED;
            }
        }
        #endregion Xml import

        #endregion Xml

        /// <summary>Constructor</summary>
        public TTIMDistMeas()
            : base() {
            // The condition object and all 161 points are created here so both decoders fill
            // existing objects.
            MeasCond = new TRHMeasCond();
            DistCrv = new TTIMDistMeasPoint[MAXPOINTS161];
            for (int i = 0; i < DistCrv.Length; i++) {
                DistCrv[i] = new TTIMDistMeasPoint();
            }
        }
    }

    /// <summary>Input/output measurement point</summary>
    public class TIOMeasPoint {
        /// <summary>
        /// Marker for an input or output level that holds no value; XML export leaves such fields
        /// out.
        /// </summary>
        private const short OFFSET_NOTUSED = -32767;

        /// <summary>Input level</summary>
        public short Input;

        /// <summary>Output level</summary>
        public short Output;

        #region Parsing

        private List<string> parseerrors = new List<string>();

        #region Xml import
        /// <summary>
        /// Reads two 16-bit values, input then output, matching Encode(BlobWriter).
        /// </summary>
        internal void Decode(BlobReader br) {
            Input = br.ReadInt16();
            Output = br.ReadInt16();
        }
        #endregion Xml import

        #region Xml export

        internal void Encode(BlobWriter bw) {
            bw.Write(Input);
            bw.Write(Output);
        }

        /// <summary>
        /// Uses the element names Input1 and Output1, the same names Decode reads. Values are
        /// tenths written with one decimal, for example 655 becomes 65.5.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream) {
            if (Input != OFFSET_NOTUSED)
                stream.WriteElementString("Input1", Input / 10.0, 1);
            if (Output != OFFSET_NOTUSED)
                stream.WriteElementString("Output1", Output / 10.0, 1);
            foreach (string s in parseerrors)
                stream.WriteComment(s);
            return true;
        }
        #endregion Xml export

        #region Xml import
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr) {
            if (n == null) return;
            // Missing elements give 0, not the marker, so a decoded point with an absent element
            // exports 0.0.
            Input = NoahXmlReader.getShortElement(n, "Input1", nsmgr, 0, 10);
            Output = NoahXmlReader.getShortElement(n, "Output1", nsmgr, 0, 10);
        }
        #endregion Xml import

        #endregion Xml

        /// <summary>Constructor</summary>
        public TIOMeasPoint()
            : base() {
            // Both levels start at the marker, so an undecoded point writes no elements.
            this.Input = OFFSET_NOTUSED;
            this.Output = OFFSET_NOTUSED;
        }
    }
}
