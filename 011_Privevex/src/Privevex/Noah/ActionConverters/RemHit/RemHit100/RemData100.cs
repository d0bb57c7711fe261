/*
 * Holds a fixed set of measurement records (Target, REUR, REOR, REIR, REAR, IOMeas, HrmDistortion,
 * Occlusion, RECoupler) and converts them between a binary blob and XML. The constructor allocates
 * every array slot, so both decoders only overwrite existing objects and never create them. Binary
 * decoding reads the records in one fixed order and keeps whatever bytes follow as extensiondata,
 * which binary encoding appends back unchanged. On the XML side those bytes go into a ReadButton
 * element next to RemData. Each record type supplies its own binary and XML Decode/Encode pair,
 * and this class calls them in the same order in both directions.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Privevex.Noah.ActionConverters.RemHit.RemHit200;

namespace Privevex.Noah.ActionConverters.RemHit.RemHit100
{
    public class RemData100
    {
        public TTargetCurve[] Target;
        public TFreqMeas REUR;
        public TFreqMeas REOR;
        public TFreqMeas[] REIR;
        public TFreqMeas[] REAR;
        public TIOMeas[] IOMeas;
        // Gemessene Verzerrungen
        public TTHDDistMeas[] HrmDistortion;
        public TOcclMeas[] Occlusion;
        public TRECMeas RECoupler;
        /// <summary>
        /// Any bytes left in the blob after RECoupler; null when there were none.
        /// </summary>
        public byte[] extensiondata;
        /// <summary>
        /// Each entry is written as an XML comment after the RemData element during XML encoding.
        /// </summary>
        List<string> parseerrors;



        public RemData100()
        {
            // These lengths define the binary layout: 3 targets, 5 each of REIR, REAR and IOMeas,
            // and 3 each of HrmDistortion and Occlusion, all read and written back to back.
            // Changing a length changes the format.
            Target = new TTargetCurve[3];
            REUR = new TFreqMeas();
            REOR = new TFreqMeas();
            REIR = new TFreqMeas[5];
            REAR = new TFreqMeas[5];
            IOMeas = new TIOMeas[5];
            HrmDistortion = new TTHDDistMeas[3];
            Occlusion = new TOcclMeas[3];
            RECoupler = new TRECMeas();

            parseerrors = new List<string>();

            for (int i = 0; i < Target.Length; i++)
            {
                Target[i] = new TTargetCurve();
            }

            for (int i = 0; i < REIR.Length; i++)
            {
                REIR[i] = new TFreqMeas();
            }

            for (int i = 0; i < REAR.Length; i++)
            {
                REAR[i] = new TFreqMeas();
            }

            for (int i = 0; i < IOMeas.Length; i++)
            {
                IOMeas[i] = new TIOMeas();
            }

            for (int i = 0; i < HrmDistortion.Length; i++)
            {
                HrmDistortion[i] = new TTHDDistMeas();
            }

            for (int i = 0; i < Occlusion.Length; i++)
            {
                Occlusion[i] = new TOcclMeas();
            }
        }

        /// <summary>
        /// Reads records in exactly the order the binary Encode writes them. Each record reads its
        /// own fields from the current stream position, so a size mismatch in any record shifts
        /// every later field.
        /// </summary>
        internal void Decode(Utility.BlobReader br)
        {
            for (int i = 0; i < Target.Length; i++)
            {
                Target[i].Decode(br);
            }

            REUR.Decode(br);
            REOR.Decode(br);

            for (int i = 0; i < REIR.Length; i++)
            {
                REIR[i].Decode(br);
            }

            for (int i = 0; i < REAR.Length; i++)
            {
                REAR[i].Decode(br);
            }

            for (int i = 0; i < IOMeas.Length; i++)
            {
                IOMeas[i].Decode(br);
            }

            for (int i = 0; i < HrmDistortion.Length; i++)
            {
                HrmDistortion[i].Decode(br);
            }

            for (int i = 0; i < Occlusion.Length; i++)
            {
                Occlusion[i].Decode(br);
            }

            RECoupler.Decode(br);

            // Whatever remains after RECoupler is kept verbatim. For example, a 1000-byte stream
            // at position 980 here gives a 20-byte extensiondata, and a stream ending exactly at
            // this point leaves it null.
            long i64extension = br.BaseStream.Length - br.BaseStream.Position;
            if (i64extension > 0)
            {
                extensiondata = br.ReadBytes((int)i64extension);
            }
            else
            {
                extensiondata = null;
            }
        }


        internal void Encode(Utility.BlobWriter bw)
        {
            for (int i = 0; i < Target.Length; i++)
            {
                Target[i].Encode(bw);
            }

            REUR.Encode(bw);
            REOR.Encode(bw);

            for (int i = 0; i < REIR.Length; i++)
            {
                REIR[i].Encode(bw);
            }

            for (int i = 0; i < REAR.Length; i++)
            {
                REAR[i].Encode(bw);
            }

            for (int i = 0; i < IOMeas.Length; i++)
            {
                IOMeas[i].Encode(bw);
            }

            for (int i = 0; i < HrmDistortion.Length; i++)
            {
                HrmDistortion[i].Encode(bw);
            }

            for (int i = 0; i < Occlusion.Length; i++)
            {
                Occlusion[i].Encode(bw);
            }

            RECoupler.Encode(bw);

            // Trailing bytes are written back after RECoupler, so a binary decode followed by an
            // encode reproduces them; a null value writes nothing here.
            if (extensiondata != null)
            {
                bw.Write(extensiondata);
            }

        }



        /// <summary>
        /// Wraps each record in a Begin/EndBegin pair and passes a flag saying whether that record
        /// reported any data. Each array group gets an outer pair whose flag is true if any of its
        /// members reported data. The method itself always returns true.
        /// </summary>
        internal bool Encode(Utility.NoahXmlWriter stream)
        {
            stream.WriteStartElement("RemData");
            bool used = false;

            // Outer scope for the Target group; used becomes true if any of the three targets
            // reports data.
            stream.Begin();

            for (int i = 0; i < Target.Length; i++)
            {
                bool xused = false;
                stream.Begin();

                stream.WriteStartElement("Target");
                if (Target[i].Encode(stream))
                {
                    xused = true;
                    used = true;
                }
                stream.WriteEndElement();
                stream.EndBegin(xused);
            }
            stream.EndBegin(used);

            stream.Begin();
            // REUR is written under the element name REFUR, and the XML Decode reads that same
            // name.
            stream.WriteStartElement("REFUR");
            used = REUR.Encode(stream);
            stream.WriteEndElement();
            stream.EndBegin(used);

            stream.Begin();
            stream.WriteStartElement("REOR");
            used = REOR.Encode(stream);
            stream.WriteEndElement();
            stream.EndBegin(used);


            // used is reset before each group so the result of one group does not carry into the
            // next.
            used = false;
            stream.Begin();

            for (int i = 0; i < REIR.Length; i++)
            {
                bool xused = false;
                stream.Begin();

                stream.WriteStartElement("REIR");
                if (REIR[i].Encode(stream))
                {
                    xused = true;
                    used = true;
                }
                stream.WriteEndElement();
                stream.EndBegin(xused);
            }
            stream.EndBegin(used);

            used = false;
            stream.Begin();

            for (int i = 0; i < REAR.Length; i++)
            {
                bool xused = false;
                stream.Begin();

                stream.WriteStartElement("REAR");
                if (REAR[i].Encode(stream))
                {
                    xused = true;
                    used = true;
                }
                stream.WriteEndElement();
                stream.EndBegin(xused);
            }
            stream.EndBegin(used);

            used = false;
            stream.Begin();

            for (int i = 0; i < IOMeas.Length; i++)
            {
                bool xused = false;
                stream.Begin();

                stream.WriteStartElement("IOMeas");
                if (IOMeas[i].Encode(stream))
                {
                    xused = true;
                    used = true;
                }
                stream.WriteEndElement();

                stream.EndBegin(xused);
            }
            stream.EndBegin(used);

            used = false;
            stream.Begin();

            for (int i = 0; i < HrmDistortion.Length; i++)
            {
                bool xused = false;
                stream.Begin();

                stream.WriteStartElement("HrmDistortion");
                if (HrmDistortion[i].Encode(stream))
                {
                    xused = true;
                    used = true;
                }
                stream.WriteEndElement();

                stream.EndBegin(xused);

            }
            stream.EndBegin(used);

            used = false;
            stream.Begin();

            for (int i = 0; i < Occlusion.Length; i++)
            {
                bool xused = false;
                stream.Begin();

                stream.WriteStartElement("Occlusion");
                if (Occlusion[i].Encode(stream))
                {
                    xused = true;
                    used = true;
                }
                stream.WriteEndElement();

                stream.EndBegin(xused);

            }
            stream.EndBegin(used);


            used = false;
            stream.Begin();
            stream.WriteStartElement("RECoupler");
            used = RECoupler.Encode(stream);
            stream.WriteEndElement();
            stream.EndBegin(used);

            // RemData is closed before ReadButton is written, so the extension bytes become a
            // sibling of RemData rather than a child, matching where the XML Decode looks for
            // them.
            stream.WriteEndElement();
            // Null or empty extension data produces no ReadButton element; otherwise the bytes are
            // stored as Base64 text.
            if ((extensiondata != null) && (extensiondata.Length > 0))
            {
                stream.WriteBase64Element("ReadButton", extensiondata);
            }

            // Write parsing errors to this node (if any).
            foreach (string strerror in parseerrors)
            {
                stream.WriteComment(strerror);
            }

            return true;
        }

        /// <summary>
        /// Expects the node that contains RemData, not RemData itself. A null node does nothing,
        /// and any element that is missing leaves the matching field with its constructor default
        /// or its previous value.
        /// </summary>
        internal void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
        {
            if (srcnode == null)
            {
                return;
            }

            XmlNode writtennode = srcnode.SelectSingleNode("RemData", nsmgr);
            if (writtennode != null)
            {

                // The target
                XmlNodeList nodes = writtennode.SelectNodes("Target", nsmgr);
                if (nodes != null)
                {
                    // Target elements fill slots 0, 1, 2 in document order; if there are fewer
                    // elements, the later slots stay untouched.
                    int i = 0;
                    foreach (System.Xml.XmlNode node in nodes)
                    {
                        Target[i++].Decode(node, nsmgr);
                    }
                }

                // Then the REUR
                REUR.Decode(writtennode.SelectSingleNode("REFUR", nsmgr), nsmgr);
                REOR.Decode(writtennode.SelectSingleNode("REOR", nsmgr), nsmgr);

                nodes = writtennode.SelectNodes("REIR", nsmgr);
                if (nodes != null)
                {
                    int i = 0;
                    foreach (System.Xml.XmlNode node in nodes)
                    {
                        REIR[i++].Decode(node, nsmgr);
                    }
                }
                nodes = writtennode.SelectNodes("REAR", nsmgr);
                if (nodes != null)
                {
                    int i = 0;
                    foreach (System.Xml.XmlNode node in nodes)
                    {
                        REAR[i++].Decode(node, nsmgr);
                    }
                }

                nodes = writtennode.SelectNodes("IOMeas", nsmgr);
                if (nodes != null)
                {
                    int i = 0;
                    foreach (System.Xml.XmlNode node in nodes)
                    {
                        IOMeas[i++].Decode(node, nsmgr);
                    }
                }

                // From HrmDistortion.
                nodes = writtennode.SelectNodes("HrmDistortion", nsmgr);
                if (nodes != null)
                {
                    int i = 0;
                    foreach (System.Xml.XmlNode node in nodes)
                    {
                        HrmDistortion[i++].Decode(node, nsmgr);
                    }
                }

                // From  "Occlusion"
                nodes = writtennode.SelectNodes("Occlusion", nsmgr);
                if (nodes != null)
                {
                    int i = 0;
                    foreach (System.Xml.XmlNode node in nodes)
                    {
                        Occlusion[i++].Decode(node, nsmgr);
                    }
                }

                RECoupler.Decode(writtennode.SelectSingleNode("RECoupler", nsmgr), nsmgr);
            }

            // ReadButton is looked up on srcnode, the parent of RemData, so it is still read when
            // RemData is absent.
            XmlNode extensionnode = srcnode.SelectSingleNode("ReadButton", nsmgr);
            if (extensionnode != null)
            {
                string strextension = extensionnode.InnerText;
                // Blank text leaves extensiondata as it was. Otherwise the text is decoded as
                // Base64, and malformed text makes Convert.FromBase64String throw a
                // FormatException.
                if (!string.IsNullOrWhiteSpace(strextension))
                {
                    extensiondata = Convert.FromBase64String(strextension);
                }
            }
        }
    }
}
