/*
 * Holds one equivalent-input-noise measurement: the measurement conditions, a curve of 169
 * frequency points and an RMS value. It converts this record to and from a fixed-size binary blob
 * and XML. The binary Encode and Decode always walk all 169 points. The XML side treats a point
 * whose Freq equals Port200Constants.ShortUndef as the end of the curve.
 */
namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
{
    public class EINMeas
    {

        public TRHMeasCond MeasCond;
        public TFreqMeasPoint[] EINCrv;
        public short EINRMS;


        public EINMeas()
        {
            MeasCond = new TRHMeasCond();
            // The binary record always carries 169 points, so this length fixes the record size,
            // and changing it shifts everything read after it.
            EINCrv = new TFreqMeasPoint[169];
            EINRMS = Port200Constants.ShortUndef;

            for (int i = 0; i < EINCrv.Length; i++)
            {
                EINCrv[i] = new TFreqMeasPoint();
            }
        }




        internal void Decode(Utility.BlobReader br)
        {

            MeasCond.Decode(br);

            for (int i = 0; i < EINCrv.Length; i++)
            {
                EINCrv[i].Decode(br);
            }

            EINRMS = br.ReadInt16();

        }


        internal void Encode(Utility.BlobWriter bw)
        {
            MeasCond.Encode(bw);

            for (int i = 0; i < EINCrv.Length; i++)
            {
                EINCrv[i].Encode(bw);
            }

            bw.Write(EINRMS);

        }

        internal bool Encode(Utility.NoahXmlWriter stream)
        {
            bool bresult = false;

            stream.Begin();
            {
                stream.WriteStartElement("MeasCond");
                MeasCond.Encode(stream);
                stream.WriteEndElement();

                for (int i = 0; i < EINCrv.Length; i++)
                {
                    // A point with undefined Freq ends the curve, so later slots are not written
                    // even if they hold values.
                    if (EINCrv[i].Freq == Port200Constants.ShortUndef)
                        break;

                    stream.WriteStartElement("Curve");

                    // The flag handed to EndBegin becomes true only when some curve point reports
                    // content; MeasCond and RMS never set it.
                    if (EINCrv[i].Encode(stream))
                        bresult = true;

                    stream.WriteEndElement();
                }

                if (EINRMS != Port200Constants.ShortUndef)
                    stream.WriteElementString("RMS", EINRMS / 10.0, 1);
            }
            return stream.EndBegin(bresult);
        }

        internal void Decode(System.Xml.XmlNode n, System.Xml.XmlNamespaceManager nsmgr)
        {
            if (n == null) return;

            MeasCond.Decode(n.SelectSingleNode("MeasCond", nsmgr), nsmgr);

            var ai = n.SelectNodes("Curve", nsmgr);
            if (ai != null)
            {
                int j = 0;

                foreach (System.Xml.XmlNode ni in ai)
                {
                    EINCrv[j++].Decode(ni, nsmgr);
                }

                // Marks the slot after the last point read, so the XML Encode stops there; when
                // all 169 slots are filled no marker is set.
                if (j < EINCrv.Length)
                {
                    EINCrv[j].Freq = Port200Constants.ShortUndef; // EOL
                }
            }

            EINRMS = Utility.NoahXmlReader.getShortElement(n, "RMS", nsmgr, Port200Constants.ShortUndef, 10);
        }
    }
}
