/*
 * Holds an IOMeas record, made of a measurement condition plus a 61-point curve, and converts it
 * to and from a binary blob and XML. The binary form always carries all 61 points. XML carries
 * only the points before the first one whose Input is -32767, and XML decoding writes that marker
 * back after the last point it read.
 */
using System.Collections.Generic;
using System.Xml;
using Privevex.Noah.ActionConverters.RemHit.RemHit200;

namespace Privevex.Noah.ActionConverters.RemHit.RemHit100
{
    public class TIOMeas
    {
        public TRHMeasCond MeasCond;
        public TIOMeasPoint[] IOCrv;
        List<string> parseerrors;

        public TIOMeas()
        {
            MeasCond = new TRHMeasCond();
            IOCrv = new TIOMeasPoint[61];
            parseerrors = new List<string>();

            for (int i = 0; i < IOCrv.Length; i++)
            {
                IOCrv[i] = new TIOMeasPoint();
            }
        }

        internal void Decode(Utility.BlobReader br)
        {
            MeasCond.Decode(br);
            for (int i = 0; i < IOCrv.Length; i++)
            {
                IOCrv[i].Decode(br);
            }
        }

        internal void Encode(Utility.BlobWriter bw)
        {
            MeasCond.Encode(bw);
            for (int i = 0; i < IOCrv.Length; i++)
            {
                IOCrv[i].Encode(bw);
            }
        }


        /// <summary>
        /// Returns the EndBegin result for a flag that is true only if some written point reported
        /// data; MeasCond is always written and does not affect the flag.
        /// </summary>
        internal bool Encode(Utility.NoahXmlWriter stream)
        {
            bool used = false;
            stream.Begin();
            stream.WriteStartElement("MeasCond");
            MeasCond.Encode(stream);
            stream.WriteEndElement();

            for (int i = 0; i < IOCrv.Length; i++)
            {
                // The first point whose Input is -32767 ends the curve, and no later points are
                // written.
                if (IOCrv[i].Input == -32767)
                {
                    break;
                }
                stream.WriteStartElement("CrvData");
                if (IOCrv[i].Encode(stream))
                {
                    used = true;
                }
                stream.WriteEndElement();
            }

            // Write parsing errors to this node (if any).
            foreach (string strerror in parseerrors)
            {
                stream.WriteComment(strerror);
            }

            return stream.EndBegin(used);
        }

        internal void Decode(System.Xml.XmlNode n, XmlNamespaceManager nsmgr)
        {
            if (n == null)
            {
                return;
            }
            MeasCond.Decode(n.SelectSingleNode("MeasCond", nsmgr), nsmgr);
            XmlNodeList nodes = n.SelectNodes("CrvData", nsmgr);
            if (nodes != null)
            {
                int i = 0;
                foreach (System.Xml.XmlNode node in nodes)
                {
                    IOCrv[i++].Decode(node, nsmgr);
                }
                // Example: 12 CrvData nodes fill slots 0-11 and set the Input of slot 12 to
                // -32767, so a later encode writes the same 12 points. With 61 nodes no marker is
                // set.
                if (i < IOCrv.Length)
                {
                    IOCrv[i].Input = -32767;
                }

            }
        }


    }
}
