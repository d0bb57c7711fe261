/*
 * Converts frequency-measurement curves between a fixed-layout binary blob and XML. TFreqMeasPoint
 * holds one point of three shorts, and TFreqMeas, TOcclMeas and TRECMeas each pair one TRHMeasCond
 * with one or two 169-slot curves of these points. Binary Decode and Encode walk every slot in a
 * fixed order, conditions first and then each curve from start to end, so the two methods must
 * keep the same order. XML Encode writes points only up to the first slot whose Freq is
 * Port200Constants.ShortUndef, and XML Decode writes that marker just past the last point it read,
 * so a curve read from XML writes back out with the same number of points.
 */
using System.Collections.Generic;
using System.Xml;
using Privevex.Noah.ActionConverters.Utility;

namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
{
    /// <summary>
    /// One curve point. Every field starts as Port200Constants.ShortUndef, so a slot that is never
    /// decoded counts as undefined and ends its curve on XML output.
    /// </summary>
    public class TFreqMeasPoint
    { 
        // Point for frequency convertion curve, output values are in RECD units
        public short Freq;         // Target Frequency (Hz)
        /// <summary>
        /// Held in tenths of a dB here and in the blob, and written to XML divided by 10; for
        /// example, 655 becomes 65.5.
        /// </summary>
        public short Input;       // REFD input (dB)
        public short Output;      // Output (dB SPL)

        // error collection for value ranges
        private List<string> parseerrors;

        public TFreqMeasPoint()
        {
            Freq = Port200Constants.ShortUndef;
            Input = Port200Constants.ShortUndef;
            Output = Port200Constants.ShortUndef;
            parseerrors = new List<string>();
        }

        /// <summary>
        /// Reads three 16-bit values in the order Freq, Input, Output, the same order
        /// Encode(BlobWriter) writes. The blob has no separators, so a change to the order in
        /// either method shifts every later point.
        /// </summary>
        internal void Decode(BlobReader br)
        {
            Freq = br.ReadInt16();
            Input = br.ReadInt16();
            Output = br.ReadInt16();
        }

        internal void Encode(BlobWriter bw)
        {
            bw.Write(Freq);
            bw.Write(Input);
            bw.Write(Output);
        }

        /// <summary>
        /// Freq is written unscaled, while Input and Output are scaled from tenths to one decimal;
        /// for example, Output 912 is written as 91.2. An undefined Input or Output is still
        /// written, as the raw marker with no decimals, so every point element has all three
        /// children. The result is whatever EndBegin(true) returns.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            stream.Begin();
            stream.WriteElementString(Port200Encoding.RecdFreqElem, Freq, true);
            if (Input != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.RecdInputElem, Input / 10d, 1);
            else
                stream.WriteElementString(Port200Encoding.RecdInputElem, Input, 0); 
            if (Output != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.RecdOutputElem, Output / 10d, 1);
            else
                stream.WriteElementString(Port200Encoding.RecdOutputElem, Output, 0); 
            foreach(string e in parseerrors)
                stream.WriteComment(e);
            return stream.EndBegin(true);
        }

        /// <summary>
        /// A null node leaves every field unchanged. A missing child element gives ShortUndef, the
        /// default passed in, and the factors 1 and 10 mirror the unscaled Freq and the division by
        /// 10 in Encode.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
        {
            if (n == null)
                return;
            Freq = NoahXmlReader.getShortElement(n, Port200Encoding.RecdFreqElem, nsmgr, Port200Constants.ShortUndef, 1);
            Input = NoahXmlReader.getShortElement(n, Port200Encoding.RecdInputElem, nsmgr, Port200Constants.ShortUndef, 10);
            Output = NoahXmlReader.getShortElement(n, Port200Encoding.RecdOutputElem, nsmgr, Port200Constants.ShortUndef, 10);
        }



    }


    /// <summary>
    /// A single 169-slot curve that follows its measurement conditions.
    /// </summary>
    public class TFreqMeas { // corresponds to a TVarFreqMeas
        public TRHMeasCond MeasCond;
        public TFreqMeasPoint[] FreqCrv;

        public TFreqMeas()
        {
            MeasCond = new TRHMeasCond();
            // The slot count is fixed, and the binary methods read or write all 169 points
            // whatever they hold.
            FreqCrv = new TFreqMeasPoint[169];
            parseerrors = new List<string>();
            for (int i = 0; i < FreqCrv.Length; i++)
                FreqCrv[i] = new TFreqMeasPoint();
        }

        // these clash with normal XText reading: don't include Text Filename and Drawing Name (and data length??)
        internal void Decode(BlobReader br)
        {
            // The conditions come before the curve in the blob, so they must be decoded first. The
            // points then follow in index order.
            MeasCond.Decode(br);
            for (int i = 0; i < FreqCrv.Length; i++)
                FreqCrv[i].Decode(br);
        }

        internal void Encode(BlobWriter bw)
        {
            MeasCond.Encode(bw);
            for (int i = 0; i < FreqCrv.Length; i++)
                FreqCrv[i].Encode(bw);
        }

        // error collection for range errors on read
        private List<string> parseerrors;

        /// <summary>
        /// Writes the conditions inside their own element, then one point element for each slot up
        /// to the first undefined Freq. regular becomes true once any point's Encode returns true,
        /// and it goes to EndBegin. When no point is written, EndBegin gets false.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            bool regular = false;
            stream.Begin();
            stream.WriteStartElement(Port200Encoding.RecdConditionsElem);
            MeasCond.Encode(stream);
            stream.WriteEndElement();
            for (int i = 0; i < FreqCrv.Length; i++) {
                // The loop stops at the first undefined frequency, and later slots are dropped
                // even when they are defined. For example, with Freq defined at slots 0 to 3,
                // undefined at slot 4 and defined at slot 5, four points are written.
                if (FreqCrv[i].Freq == Port200Constants.ShortUndef) 
                    break;
                stream.WriteStartElement(Port200Encoding.PointElem);
                if (FreqCrv[i].Encode(stream)) 
                    regular = true;
                stream.WriteEndElement();
            }
            // Entries in parseerrors are written as XML comments after the points.
            foreach(string e in parseerrors)
                stream.WriteComment(e);
            return stream.EndBegin(regular);
        }

        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
        {
            if (n == null)
                return;
            // The conditions are read from their own child element, then the point elements are
            // read.
            MeasCond.Decode(n.SelectSingleNode(Port200Encoding.RecdConditionsElem, nsmgr), nsmgr);
            XmlNodeList ml = n.SelectNodes(Port200Encoding.PointElem , nsmgr);
            if (ml != null) {
                int i = 0;
                // Slots fill from index 0 in document order.
                foreach (XmlNode item in ml) {
                     FreqCrv[i++].Decode(item, nsmgr);
                }
                // Marks the slot after the last point read as undefined, so XML Encode stops
                // there. Slots beyond it keep their earlier values but are never reached. For
                // example, 20 points fill slots 0 to 19 and slot 20's Freq becomes ShortUndef.
                // With all 169 slots filled, no marker is written.
                if (i < FreqCrv.Length)
                    FreqCrv[i].Freq = Port200Constants.ShortUndef;
            }
        }
    }



    /// <summary>
    /// An open-ear curve and an occluded curve of 169 slots each, sharing one set of measurement
    /// conditions.
    /// </summary>
    public class TOcclMeas { // corresponds to a TVarFreqMeas
        public TRHMeasCond MeasCond;
        public TFreqMeasPoint[] OpenEarCrv;
        public TFreqMeasPoint[] OcclEarCrv;

        public TOcclMeas()
        {
            MeasCond = new TRHMeasCond();
            OpenEarCrv = new TFreqMeasPoint[169];
            OcclEarCrv = new TFreqMeasPoint[169];
            parseerrors = new List<string>();
            for (int i = 0; i < OpenEarCrv.Length; i++)
                OpenEarCrv[i] = new TFreqMeasPoint();
            for (int i = 0; i < OcclEarCrv.Length; i++)
                OcclEarCrv[i] = new TFreqMeasPoint();
        }

        // these clash with normal XText reading: don't include Text Filename and Drawing Name (and data length??)
        internal void Decode(BlobReader br)
        {
            // Blob order is the conditions, then all 169 open-ear points, then all 169 occluded
            // points. Encode(BlobWriter) writes the same order.
            MeasCond.Decode(br);
            for (int i = 0; i < OpenEarCrv.Length; i++)
                OpenEarCrv[i].Decode(br);
            for (int i = 0; i < OcclEarCrv.Length; i++)
                OcclEarCrv[i].Decode(br);
        }

        internal void Encode(BlobWriter bw)
        {
            MeasCond.Encode(bw);
            for (int i = 0; i < OpenEarCrv.Length; i++)
                OpenEarCrv[i].Encode(bw);
            for (int i = 0; i < OcclEarCrv.Length; i++)
                OcclEarCrv[i].Encode(bw);
        }

        // error collection for range errors on read
        private List<string> parseerrors;

        /// <summary>
        /// Follows the TFreqMeas pattern, but for two curves under their own point element names.
        /// alldef records, for each curve, whether any point's Encode returned true. regular spans
        /// both curves.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            bool regular = false;
            bool alldef = false;

            stream.Begin();
            stream.WriteStartElement(Port200Encoding.RecdConditionsElem);
            MeasCond.Encode(stream);
            stream.WriteEndElement();
            for (int i = 0; i < OpenEarCrv.Length; i++) {
                if (OpenEarCrv[i].Freq == Port200Constants.ShortUndef) 
                    break;
                stream.WriteStartElement(Port200Encoding.OEPointElem );
                if (OpenEarCrv[i].Encode(stream)) {
                    regular = true;
                    alldef = true;
                }
                stream.WriteEndElement();
            }
            // If no open-ear point returned true, slot 0 is written anyway. This covers the case
            // where slot 0's Freq is undefined and the loop wrote nothing, so the output always
            // has at least one open-ear point element. If slot 0 was already written, it appears a
            // second time.
            if (!alldef) {
                stream.WriteStartElement(Port200Encoding.OEPointElem );
                OpenEarCrv[0].Encode(stream);
                stream.WriteEndElement();
            }
            // The flag is reset so the check on the occluded curve does not depend on the open-ear
            // result.
            alldef = false;
            for (int i = 0; i < OcclEarCrv.Length; i++) {
                if (OcclEarCrv[i].Freq == Port200Constants.ShortUndef) 
                    break;
                stream.WriteStartElement(Port200Encoding.OMPointElem );
                if (OcclEarCrv[i].Encode(stream)) {
                    regular = true;
                    alldef = true;
                }
                stream.WriteEndElement();
            }
            // The same fallback applies to the occluded curve, using its slot 0.
            if (!alldef) {
                stream.WriteStartElement(Port200Encoding.OMPointElem );
                OcclEarCrv[0].Encode(stream);
                stream.WriteEndElement();
            }
            foreach(string e in parseerrors)
                stream.WriteComment(e);
            return stream.EndBegin(regular);
        }

        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
        {
            if (n == null)
                return;
            MeasCond.Decode(n.SelectSingleNode(Port200Encoding.RecdConditionsElem, nsmgr), nsmgr);
            XmlNodeList ml = n.SelectNodes(Port200Encoding.OEPointElem, nsmgr);
            if (ml != null) {
                int i = 0;
                foreach (XmlNode item in ml) {
                    OpenEarCrv[i++].Decode(item, nsmgr); 
                }
                // As in TFreqMeas, the slot after the last open-ear point read is marked undefined
                // to end the curve.
                if (i < OpenEarCrv.Length)
                    OpenEarCrv[i].Freq = Port200Constants.ShortUndef;
            }
            ml = n.SelectNodes(Port200Encoding.OMPointElem, nsmgr);
            if (ml != null) {
                int i = 0;
                foreach (XmlNode item in ml) {
                    OcclEarCrv[i++].Decode(item, nsmgr); 
                }
                // The occluded curve is ended the same way. Its length does not depend on the
                // open-ear curve.
                if (i < OcclEarCrv.Length)
                    OcclEarCrv[i].Freq = Port200Constants.ShortUndef;
            }

        }
    }

    // RECD - real ear convetion difference - hentesero
    public class TRECMeas { // corresponds to a TVarFreqMeas
        /// <summary>
        /// Conditions for the RECD curve, decoded before its points in both the blob and XML.
        /// </summary>
        public TRHMeasCond MeasCond;
        /// <summary>
        /// The 169-slot RECD curve, ended on XML output by the first undefined Freq.
        /// </summary>
        public TFreqMeasPoint[] RECDCrv;

        public TRECMeas()
        {
            MeasCond = new TRHMeasCond();
            RECDCrv = new TFreqMeasPoint[169];
            parseerrors = new List<string>();
            for (int i = 0; i < RECDCrv.Length; i++)
                RECDCrv[i] = new TFreqMeasPoint();
        }

        // these clash with normal XText reading: don't include Text Filename and Drawing Name (and data length??)
        internal void Decode(BlobReader br)
        {
            MeasCond.Decode(br);
            for (int i = 0; i < RECDCrv.Length; i++)
                RECDCrv[i].Decode(br);
        }

        internal void Encode(BlobWriter bw)
        {
            MeasCond.Encode(bw);
            for (int i = 0; i < RECDCrv.Length; i++)
                RECDCrv[i].Encode(bw);
        }

        // error collection for range errors on read
        private List<string> parseerrors;

        internal bool Encode(NoahXmlWriter stream)
        {
            bool regular = false;
            stream.Begin();
            stream.WriteStartElement(Port200Encoding.RecdConditionsElem);
            MeasCond.Encode(stream);
            stream.WriteEndElement();
            for (int i = 0; i < RECDCrv.Length; i++) {
                if (RECDCrv[i].Freq == Port200Constants.ShortUndef) 
                    break;
                stream.WriteStartElement(Port200Encoding.PointElem);
                if (RECDCrv[i].Encode(stream)) 
                    regular = true;
                stream.WriteEndElement();
            }
            foreach(string e in parseerrors)
                stream.WriteComment(e);
            // The result of EndBegin is not used. The method returns regular itself, which tells
            // the caller whether any point's Encode returned true.
            stream.EndBegin(regular);
            return regular;
        }

        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
        {
            if (n == null)
                return;
            MeasCond.Decode(n.SelectSingleNode(Port200Encoding.RecdConditionsElem, nsmgr), nsmgr);
            XmlNodeList ml = n.SelectNodes(Port200Encoding.PointElem , nsmgr);
            if (ml != null) {
                int i = 0;
                foreach (XmlNode item in ml) {
                     RECDCrv[i++].Decode(item, nsmgr);
                }
                // Marks the end of the curve read, as in TFreqMeas.
                if (i < RECDCrv.Length)
                    RECDCrv[i].Freq = Port200Constants.ShortUndef;
            }
        }



    }
}
