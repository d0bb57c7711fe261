/*
 * Holds a TARMeas record: a measurement condition, a LevelStep, and two TARCurve curves of 256
 * TARMeasPoint outputs each, with binary and XML conversions at every level.
 * Port200Constants.ShortUndef marks a value as unset: constructors start from it, XML writing
 * skips or stops on it, and XML reading falls back to it. Output and LevelStep are written to XML
 * divided by 10. The binary form always carries every point, while the XML form of a curve stops
 * at its first undefined point.
 */
using Privevex.Noah.ActionConverters.Utility;
using System.Xml;

namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
{
    public class TARMeasPoint
    {
        public short Output;

        internal void Decode(Utility.BlobReader br)
        {
            Output = br.ReadInt16();
        }

        internal void Encode(Utility.BlobWriter bw)
        {
            bw.Write(Output);
        }

        /// <summary>
        /// Writes Output divided by 10, so a stored 125 becomes 12.5. An undefined Output writes
        /// nothing and reports no data.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            bool used = false;
            stream.Begin();
            if (Output != Port200Constants.ShortUndef)
            {
                used = true;
                stream.WriteElementString("Output", Output / 10.0, 1);
            }
            return stream.EndBegin(used);
        }

        internal void Decode(System.Xml.XmlNode n, System.Xml.XmlNamespaceManager nsmgr)
        {
            if (n == null)
            {
                return;
            }
            // Passes 10 to mirror the division by 10 in Encode, with ShortUndef as the fallback
            // when the element is missing.
            Output = NoahXmlReader.getShortElement(n, "Output", nsmgr, Port200Constants.ShortUndef, 10);
        }

        public TARMeasPoint()
        {

            Output = Port200Constants.ShortUndef;
        }
    }

    public class TARCurve
    {
        public TARMeasPoint[] Curve;
        public short Result;
        public short Resolution;
        public short Predelay;

        public TARCurve()
        {

            // 256 points per curve; the binary layout is these points in order followed by Result,
            // Resolution and Predelay.
            Curve = new TARMeasPoint[256];
            Result = Port200Constants.ShortUndef;
            Resolution = Port200Constants.ShortUndef;
            Predelay = Port200Constants.ShortUndef;

            for (int i = 0; i < Curve.Length; i++)
            {
                Curve[i] = new TARMeasPoint();
            }
        }

        internal void Decode(Utility.BlobReader br)
        {
            for (int i = 0; i < Curve.Length; i++)
            {
                Curve[i].Decode(br);
            }

            Result = br.ReadInt16();
            Resolution = br.ReadInt16();
            Predelay = br.ReadInt16();
        }

        internal void Encode(Utility.BlobWriter bw)
        {
            for (int i = 0; i < Curve.Length; i++)
            {
                Curve[i].Encode(bw);
            }

            bw.Write(Result);
            bw.Write(Resolution);
            bw.Write(Predelay);
        }

        /// <summary>
        /// Only the points before the first undefined Output are written inside OutputCurve.
        /// Result, Resolution and Predelay follow outside that element and do not affect the
        /// returned flag.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            bool used = false;
            stream.Begin();
            stream.WriteStartElement("OutputCurve");
            for (int i = 0; i < Curve.Length; i++)
            {
                if (Curve[i].Output == Port200Constants.ShortUndef)
                {
                    break;
                }
                if (Curve[i].Encode(stream))
                {
                    used = true;
                }
            }
            stream.WriteEndElement();

            stream.WriteElementString("Result", Result, true);
            stream.WriteElementString("Resolution", Resolution, true);
            stream.WriteElementString("Predelay", Predelay, true);

            return stream.EndBegin(used);
        }

        internal void Decode(System.Xml.XmlNode n, System.Xml.XmlNamespaceManager nsmgr)
        {
            if (n == null)
            {
                return;
            }
            // Reads the Output elements written directly under the OutputCurve element by Encode.
            System.Xml.XmlNodeList nodes = n.SelectNodes("OutputCurve/Output", nsmgr);
            if (nodes != null)
            {
                int i = 0;
                foreach (System.Xml.XmlNode node in nodes)
                {
                    Curve[i++].Output = (short)System.Math.Round(XmlConvert.ToDouble(node.InnerText) * 10);
                }
                // Marks the end of the points read, so a later XML Encode stops at the same place
                // instead of also writing values left in later slots.
                if (i < Curve.Length)
                {
                    Curve[i].Output = Port200Constants.ShortUndef;
                }
            }
            Result = NoahXmlReader.getShortElement(n, "Result", nsmgr, Port200Constants.ShortUndef, 1);
            Resolution = NoahXmlReader.getShortElement(n, "Resolution", nsmgr, Port200Constants.ShortUndef, 1);
            Predelay = NoahXmlReader.getShortElement(n, "Predelay", nsmgr, Port200Constants.ShortUndef, 1);


        }
    }



    public class TARMeas
    {
        public TRHMeasCond MeasCond;
        public short LevelStep;
        public TARCurve AttackCrv;
        public TARCurve ReleaseCrv;

        internal void Decode(Utility.BlobReader br)
        {
            // The field order here must match Encode: MeasCond, LevelStep, then the attack curve,
            // then the release curve.
            MeasCond.Decode(br);
            LevelStep = br.ReadInt16();
            AttackCrv.Decode(br);
            ReleaseCrv.Decode(br);
        }

        internal void Encode(Utility.BlobWriter bw)
        {
            MeasCond.Encode(bw);
            bw.Write(LevelStep);
            AttackCrv.Encode(bw);
            ReleaseCrv.Encode(bw);
        }


        /// <summary>
        /// MeasCond is always written; the returned flag depends only on whether either curve
        /// reported data.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            bool used = false;
            stream.Begin();
            stream.WriteStartElement("MeasCond");
            MeasCond.Encode(stream);
            stream.WriteEndElement();
            if (LevelStep != Port200Constants.ShortUndef)
            {
                stream.WriteElementString("LevelStep", LevelStep / 10.0, 1);
            }

            stream.WriteStartElement("AttackCurve");
            if (AttackCrv.Encode(stream))
            {
                used = true;
            }
            stream.WriteEndElement();

            stream.WriteStartElement("ReleaseCurve");
            if (ReleaseCrv.Encode(stream))
            {
                used = true;
            }
            stream.WriteEndElement();
            return stream.EndBegin(used);
        }

        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
        {
            if (n == null)
            {
                return;
            }
            MeasCond.Decode(n.SelectSingleNode("MeasCond", nsmgr), nsmgr);
            // If the LevelStep element is missing, the field stays ShortUndef, which Encode then
            // omits.
            LevelStep = NoahXmlReader.getShortElement(n, "LevelStep", nsmgr, Port200Constants.ShortUndef, 10);
            AttackCrv.Decode(n.SelectSingleNode("AttackCurve", nsmgr), nsmgr);
            ReleaseCrv.Decode(n.SelectSingleNode("ReleaseCurve", nsmgr), nsmgr);
        }

        public TARMeas()
        {
            MeasCond = new TRHMeasCond();
            LevelStep = Port200Constants.ShortUndef;
            AttackCrv = new TARCurve();
            ReleaseCrv = new TARCurve();
        }
    }
}
