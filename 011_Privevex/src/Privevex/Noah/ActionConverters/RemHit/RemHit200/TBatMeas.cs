/*
 * Holds a TBatMeas record, made of a measurement condition plus a 169-point curve of Freq/Current
 * pairs, with binary and XML conversions. The binary form always carries all 169 points, each as
 * Freq then Current. XML carries only the points before the first undefined Freq. XML decoding
 * marks the end of the points it read, so a later encode stops at the same place.
 */
using Privevex.Noah.ActionConverters.Utility;

namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
{
    public class TBatMeasPoint
    {
        public short Freq;
        public short Current;

        internal void Decode(Utility.BlobReader br)
        {
            Freq = br.ReadInt16();
            Current = br.ReadInt16();
        }

        internal void Encode(Utility.BlobWriter bw)
        {
            bw.Write(Freq);
            bw.Write(Current);
        }


        /// <summary>
        /// Current is written only when Freq is also defined; a point with an undefined Freq writes
        /// nothing and reports no data.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
        {
            bool used = false;
            stream.Begin();
            if (Freq != Port200Constants.ShortUndef)
            {
                used = true;
                stream.WriteElementString("Freq", Freq, false);
                if (Current != Port200Constants.ShortUndef)
                {
                    stream.WriteElementString("Current", Current, 2);
                }
            }
            return stream.EndBegin(used);
        }

        internal void Decode(System.Xml.XmlNode n, System.Xml.XmlNamespaceManager nsmgr)
        {
            if (n == null)
            {
                return;
            }

            Freq = Utility.NoahXmlReader.getShortElement(n, "Freq", nsmgr, Port200Constants.ShortUndef, 1);
            // Both fields are read with factor 1 and ShortUndef as the fallback; a missing Current
            // stays undefined and is then skipped by Encode.
            Current = Utility.NoahXmlReader.getShortElement(n, "Current", nsmgr, Port200Constants.ShortUndef, 1);
        }

        public TBatMeasPoint()
        {

            Freq = Port200Constants.ShortUndef;
            Current = Port200Constants.ShortUndef;
        }
    }

    public class TBatMeas
    {
        public TRHMeasCond MeasCond;
        public TBatMeasPoint[] BatCrv;

        public TBatMeas()
        {
            MeasCond = new TRHMeasCond();
            // 169 points, each read and written in binary as two Int16 values, Freq then Current.
            BatCrv = new TBatMeasPoint[169];

            for (int i = 0; i < BatCrv.Length; i++)
            {
                BatCrv[i] = new TBatMeasPoint();
            }
        }

        internal void Decode(Utility.BlobReader br)
        {
            MeasCond.Decode(br);

            for (int i = 0; i < BatCrv.Length; i++)
            {
                BatCrv[i].Decode(br);
            }
        }

        internal void Encode(Utility.BlobWriter bw)
        {
            MeasCond.Encode(bw);

            for (int i = 0; i < BatCrv.Length; i++)
            {
                BatCrv[i].Encode(bw);
            }
        }

        internal bool Encode(Utility.NoahXmlWriter stream)
        {
            bool used = false;
            stream.Begin();
            stream.WriteStartElement("MeasCond");
            MeasCond.Encode(stream);
            stream.WriteEndElement();

            for (int i = 0; i < BatCrv.Length; i++)
            {
                // The first undefined Freq ends the curve in XML, and no later points are written.
                if (BatCrv[i].Freq == Port200Constants.ShortUndef)
                {
                    break;
                }

                stream.WriteStartElement("CrvPoint");
                // When Definitions.bDontStripUnusedData is set, any point reached here counts as
                // used even if its own Encode reports no data.
                if (BatCrv[i].Encode(stream) || Definitions.bDontStripUnusedData)
                {
                    used = true;
                }
                stream.WriteEndElement();
            }

            return stream.EndBegin(used);
        }

        internal void Decode(System.Xml.XmlNode n, System.Xml.XmlNamespaceManager nsmgr)
        {
            if (n == null)
            {
                return;
            }
            MeasCond.Decode(n.SelectSingleNode("MeasCond", nsmgr), nsmgr);
            System.Xml.XmlNodeList nodes = n.SelectNodes("CrvPoint", nsmgr);
            if (nodes != null)
            {
                int i = 0;
                foreach (System.Xml.XmlNode node in nodes)
                {
                    BatCrv[i++].Decode(node, nsmgr);
                }
                // Example: 40 CrvPoint nodes fill slots 0-39 and set the Freq of slot 40 to
                // ShortUndef; 169 nodes leave no marker.
                if (i < BatCrv.Length)
                {
                    BatCrv[i].Freq = Port200Constants.ShortUndef;
                }
            }

        }
    }
}
