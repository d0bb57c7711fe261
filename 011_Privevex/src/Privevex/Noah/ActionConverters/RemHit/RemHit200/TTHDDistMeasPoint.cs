/*
 * Moves one total-harmonic-distortion measurement point between a binary blob and XML. The point
 * holds a frequency, an input level, output levels for the first three harmonics and a THD
 * percentage. The blob form is six 16-bit values in field order. XML carries levels in units of
 * tenths and the percentage in hundredths, writes frequency even when undefined and leaves out the
 * other undefined fields. XML Decode reverses the scaling.
 */
using System.Collections.Generic;
using System.Xml;
using Privevex.Noah.ActionConverters.Utility;

namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
{
    /// <summary>
    /// Every field starts as Port200Constants.ShortUndef, so fields missing from the input stay
    /// undefined.
    /// </summary>
    public class TTHDDistMeasPoint
    { 
        // Point for frequency convertion curve, output values are in RECD units
        public short Freq;         // Target Frequency (Hz)
        public short Input;       // REFD input (dB)
        public short Output1Harm;      // Output (dB SPL)
        public short Output2Harm;      // Output (dB SPL)
        public short Output3Harm;      // Output (dB SPL)
        /// <summary>
        /// Held in hundredths and written with two decimals; for example, 1250 becomes 12.50.
        /// </summary>
        public short THDPct;      // THD percent (0 - 100)

        // error collection for value ranges
        private List<string> parseerrors;

        public TTHDDistMeasPoint()
        {
            Freq = Port200Constants.ShortUndef;
            Input = Port200Constants.ShortUndef;
            Output1Harm = Port200Constants.ShortUndef;
            Output2Harm = Port200Constants.ShortUndef;
            Output3Harm = Port200Constants.ShortUndef;
            THDPct = Port200Constants.ShortUndef;
            parseerrors = new List<string>();
        }

        /// <summary>
        /// Reads six shorts in field order. Encode(BlobWriter) must keep the same order.
        /// </summary>
        internal void Decode(BlobReader br)
        {
            Freq = br.ReadInt16();
            Input = br.ReadInt16();
            Output1Harm = br.ReadInt16();
            Output2Harm = br.ReadInt16();
            Output3Harm = br.ReadInt16();
            THDPct = br.ReadInt16();
        }

        internal void Encode(BlobWriter bw)
        {
            bw.Write(Freq);
            bw.Write(Input);
            bw.Write(Output1Harm);
            bw.Write(Output2Harm);
            bw.Write(Output3Harm);
            bw.Write(THDPct);
        }

        /// <summary>
        /// Unlike TFreqMeasPoint, this method leaves out an undefined value instead of writing the
        /// marker, so a point may hold only its frequency. For example, Output2Harm 834 is written
        /// as 83.4.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            stream.Begin();
            stream.WriteElementString(Port200Encoding.THDFreqElem, Freq, true);
            if (Input != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.THDInputElem, Input / 10d, 1);
            if (Output1Harm != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.THDOutput1Elem, Output1Harm / 10d, 1);
            if (Output2Harm != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.THDOutput2Elem, Output2Harm / 10d, 1);
            if (Output3Harm != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.THDOutput3Elem, Output3Harm / 10d, 1);
            if (THDPct != Port200Constants.ShortUndef)
                stream.WriteElementString(Port200Encoding.THDPctElem, THDPct / 100d, 2);
            foreach(string e in parseerrors)
                stream.WriteComment(e);
            return stream.EndBegin(true);
        }

        /// <summary>
        /// A missing element becomes ShortUndef. The factor is 10 for levels and 100 for THDPct,
        /// mirroring the divisors in Encode.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
        {
            if (n == null)
                return;
            Freq = NoahXmlReader.getShortElement(n, Port200Encoding.THDFreqElem, nsmgr, Port200Constants.ShortUndef, 1);
            Input = NoahXmlReader.getShortElement(n, Port200Encoding.THDInputElem, nsmgr, Port200Constants.ShortUndef, 10);
            Output1Harm = NoahXmlReader.getShortElement(n, Port200Encoding.THDOutput1Elem, nsmgr, Port200Constants.ShortUndef, 10);
            Output2Harm = NoahXmlReader.getShortElement(n, Port200Encoding.THDOutput2Elem, nsmgr, Port200Constants.ShortUndef, 10);
            Output3Harm = NoahXmlReader.getShortElement(n, Port200Encoding.THDOutput3Elem, nsmgr, Port200Constants.ShortUndef, 10);
            THDPct = NoahXmlReader.getShortElement(n, Port200Encoding.THDPctElem, nsmgr, Port200Constants.ShortUndef, 100);
        }



    }
}
