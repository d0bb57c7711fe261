/*
 * Holds a complete set of hearing-instrument test results as ten fixed-size arrays of measurement
 * records, plus any trailing bytes the fixed layout does not cover. The binary Decode and Encode
 * walk the arrays in one shared order and pass the reader or writer down to each record, so both
 * must keep the same order and array lengths. The XML Encode wraps every array in a RemHit200Data
 * element and writes the trailing bytes as a Base64 sibling. The XML Decode reads both back from
 * the parent node. Each array slot is created in the constructor, so the codecs never see a null
 * entry.
 */
namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
{

    public class HitData200
    {
        public TFreqMeas[] SPL90;
        public TFreqMeas[] FullOnGain;
        public TFreqMeas[] FreqResp;
        public TBatMeas[] Battery;
        public TTHDDistMeas[] HarmDistortion;
        public TTIMDistMeas[] InterDistortion;
        public EINMeas[] EquivInputNoise;
        public TIOMeas[] IOMeas;
        public TARMeas[] AttackRecover;
        public TFreqMeas[] InductionCoil;

        public byte[] extensiondata; // data added afer the fixed data of the original data class to allow new data in the blob without breaking compatibility

        public HitData200()
        {
            // All arrays hold two records except AttackRecover, which holds four. These lengths
            // fix the binary layout: making any array longer or shorter shifts every later field
            // and the start of extensiondata.
            SPL90 = new TFreqMeas[2];
            FullOnGain = new TFreqMeas[2];
            FreqResp = new TFreqMeas[2];
            Battery = new TBatMeas[2];
            HarmDistortion = new TTHDDistMeas[2];
            InterDistortion = new TTIMDistMeas[2];
            EquivInputNoise = new EINMeas[2];
            IOMeas = new TIOMeas[2];
            AttackRecover = new TARMeas[4];
            InductionCoil = new TFreqMeas[2];

            for (int i = 0; i < SPL90.Length; i++)
            {
                SPL90[i] = new TFreqMeas();
            }


            for (int i = 0; i < FullOnGain.Length; i++)
            {
                FullOnGain[i] = new TFreqMeas();
            }


            for (int i = 0; i < FreqResp.Length; i++)
            {
                FreqResp[i] = new TFreqMeas();
            }


            for (int i = 0; i < Battery.Length; i++)
            {
                Battery[i] = new TBatMeas();
            }


            for (int i = 0; i < HarmDistortion.Length; i++)
            {
                HarmDistortion[i] = new TTHDDistMeas();
            }


            for (int i = 0; i < InterDistortion.Length; i++)
            {
                InterDistortion[i] = new TTIMDistMeas();
            }

            for (int i = 0; i < EquivInputNoise.Length; i++)
            {
                EquivInputNoise[i] = new EINMeas();
            }

            for (int i = 0; i < IOMeas.Length; i++)
            {
                IOMeas[i] = new TIOMeas();
            }

            for (int i = 0; i < AttackRecover.Length; i++)
            {
                AttackRecover[i] = new TARMeas();
            }


            for (int i = 0; i < InductionCoil.Length; i++)
            {
                InductionCoil[i] = new TFreqMeas();
            }
        }


        /// <summary>
        /// Expects br to sit at the start of this record. It reads the arrays in exactly the order
        /// Encode writes them, and each record reads its own fixed number of bytes.
        /// </summary>
        internal void Decode(Utility.BlobReader br)
        {
            long l;
            for (int i = 0; i < SPL90.Length; i++)
            {
                SPL90[i].Decode(br);
            }

            for (int i = 0; i < FullOnGain.Length; i++)
            {
                FullOnGain[i].Decode(br);
            }

            for (int i = 0; i < FreqResp.Length; i++)
            {
                FreqResp[i].Decode(br);
            }

            for (int i = 0; i < Battery.Length; i++)
            {
                Battery[i].Decode(br);
            }

            for (int i = 0; i < HarmDistortion.Length; i++)
            {
                HarmDistortion[i].Decode(br);
            }

            for (int i = 0; i < InterDistortion.Length; i++)
            {
                InterDistortion[i].Decode(br);
            }

            // Each EINMeas reads its condition block, 169 curve points and an RMS value, so this
            // loop consumes two such records.
            for (int i = 0; i < EquivInputNoise.Length; i++)
            {
                EquivInputNoise[i].Decode(br);
            }

            for (int i = 0; i < IOMeas.Length; i++)
            {
                IOMeas[i].Decode(br);
            }

            for (int i = 0; i < AttackRecover.Length; i++)
            {
                AttackRecover[i].Decode(br);
            }

            for (int i = 0; i < InductionCoil.Length; i++)
            {
                InductionCoil[i].Decode(br);
            }

            // any data following the fixed structure is placed in the additional data array
            l = br.BaseStream.Length - br.BaseStream.Position;
            if (l > 0)
                extensiondata = br.ReadBytes((int)l);
            else
                extensiondata = null;
        }


        /// <summary>
        /// Writes the same sequence Decode reads. Appending extensiondata verbatim lets a blob with
        /// an unknown tail round-trip unchanged.
        /// </summary>
        internal void Encode(Utility.BlobWriter bw)
        {
            for (int i = 0; i < SPL90.Length; i++)
            {
                SPL90[i].Encode(bw);
            }


            for (int i = 0; i < FullOnGain.Length; i++)
            {
                FullOnGain[i].Encode(bw);
            }

            for (int i = 0; i < FreqResp.Length; i++)
            {
                FreqResp[i].Encode(bw);
            }

            for (int i = 0; i < Battery.Length; i++)
            {
                Battery[i].Encode(bw);
            }


            for (int i = 0; i < HarmDistortion.Length; i++)
            {
                HarmDistortion[i].Encode(bw);
            }

            for (int i = 0; i < InterDistortion.Length; i++)
            {
                InterDistortion[i].Encode(bw);
            }

            for (int i = 0; i < EquivInputNoise.Length; i++)
            {
                EquivInputNoise[i].Encode(bw);
            }

            for (int i = 0; i < IOMeas.Length; i++)
            {
                IOMeas[i].Encode(bw);
            }

            for (int i = 0; i < AttackRecover.Length; i++)
            {
                AttackRecover[i].Encode(bw);
            }

            for (int i = 0; i < InductionCoil.Length; i++)
            {
                InductionCoil[i].Encode(bw);
            }

            // With no extension data the blob ends right after the last InductionCoil record.
            if (extensiondata != null)
            {
                bw.Write(extensiondata);
            }
        }


        /// <summary>
        /// Every array gets an outer Begin/EndBegin pair whose flag is true when any of its
        /// elements reported content. Each element also sits in its own pair with a per-element
        /// flag. Both flags come from the record Encode results, with an extra rule for Battery.
        /// </summary>
        internal bool Encode(Utility.NoahXmlWriter stream)
        {
            stream.WriteStartElement("RemHit200Data");
            bool bresult = false;

            stream.Begin();

            {
                // A loop is written per array and not shared, so each array keeps its own element
                // name and, for Battery, its own condition.
                for (int a = 0; a < SPL90.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    stream.WriteStartElement("SPL90");

                    if (SPL90[a].Encode(stream))
                    {
                        bresult_element = true;
                        bresult = true;
                    }

                    stream.WriteEndElement();
                    // The per-element flag covers only this one element, so one empty SPL90 entry
                    // can be reported separately from a filled one.
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);
            // Reset so the next array's outer flag reflects only its own elements, not those of
            // SPL90.
            bresult = false;

            stream.Begin();
            {
                for (int a = 0; a < FullOnGain.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    stream.WriteStartElement("FullOnGain");
                    if (FullOnGain[a].Encode(stream))
                    {
                        bresult_element = true;
                        bresult = true;
                    }
                    stream.WriteEndElement();
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);
            bresult = false;

            stream.Begin();
            {
                for (int a = 0; a < FreqResp.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    stream.WriteStartElement("FreqResp");
                    if (FreqResp[a].Encode(stream))
                    {
                        bresult_element = true;
                        bresult = true;
                    }
                    stream.WriteEndElement();
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);
            bresult = false;

            stream.Begin();
            {
                for (int a = 0; a < Battery.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    stream.WriteStartElement("Battery");
                    // When Utility.Definitions.bDontStripUnusedData is set, each Battery element
                    // and the group are flagged as written even if the record reported nothing.
                    if (Battery[a].Encode(stream) || Utility.Definitions.bDontStripUnusedData)
                    {
                        bresult_element = true;
                        bresult = true;
                    }
                    stream.WriteEndElement();
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);

            bresult = false;

            stream.Begin();
            {
                for (int a = 0; a < HarmDistortion.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    stream.WriteStartElement("HarmDistortion");
                    if (HarmDistortion[a].Encode(stream))
                    {
                        bresult_element = true;
                        bresult = true;
                    }
                    stream.WriteEndElement();
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);

            bresult = false;

            stream.Begin();
            {
                for (int a = 0; a < InterDistortion.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    stream.WriteStartElement("InterDistortion");
                    if (InterDistortion[a].Encode(stream))
                    {
                        bresult_element = true;
                        bresult = true;
                    }
                    stream.WriteEndElement();
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);

            bresult = false;

            stream.Begin();
            {
                for (int a = 0; a < EquivInputNoise.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    // EINMeas.Encode returns the result of its own nested EndBegin, which it
                    // passes true only when a curve point reported content.
                    stream.WriteStartElement("EquivInputNoise");
                    if (EquivInputNoise[a].Encode(stream))
                    {
                        bresult_element = true;
                        bresult = true;
                    }
                    stream.WriteEndElement();
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);

            bresult = false;

            stream.Begin();
            {
                for (int a = 0; a < IOMeas.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    stream.WriteStartElement("IOMeas");
                    if (IOMeas[a].Encode(stream))
                    {
                        bresult_element = true;
                        bresult = true;
                    }
                    stream.WriteEndElement();
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);

            bresult = false;

            stream.Begin();
            {
                for (int a = 0; a < AttackRecover.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    stream.WriteStartElement("AttackRecover");
                    // AttackRecover has four entries, so this block can emit up to four
                    // AttackRecover elements.
                    if (AttackRecover[a].Encode(stream))
                    {
                        bresult_element = true;
                        bresult = true;
                    }
                    stream.WriteEndElement();
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);

            bresult = false;

            stream.Begin();
            {
                for (int a = 0; a < InductionCoil.Length; a++)
                {
                    bool bresult_element = false;
                    stream.Begin();
                    stream.WriteStartElement("InductionCoil");
                    if (InductionCoil[a].Encode(stream))
                    {
                        bresult_element = true;
                        bresult = true;
                    }
                    stream.WriteEndElement();
                    stream.EndBegin(bresult_element);
                }
            }
            stream.EndBegin(bresult);

            // RemHit200Data is closed before the extension bytes, so MeasExtensions becomes a
            // sibling of it, and Decode looks for it on srcnode.
            stream.WriteEndElement();

            if (extensiondata != null && extensiondata.Length > 0)
            {
                stream.WriteBase64Element("MeasExtensions", extensiondata);
            }

            // The result is true whatever the group flags were, so callers cannot use it to tell
            // whether any measurement was present.
            return true;
        }


        /// <summary>
        /// srcnode is the parent that contains RemHit200Data and MeasExtensions. A null srcnode
        /// leaves every field as it was.
        /// </summary>
        internal void Decode(System.Xml.XmlNode srcnode, System.Xml.XmlNamespaceManager nsmgr)
        {
            if (srcnode == null)
                return;

            System.Xml.XmlNodeList ai;

            {
                var n = srcnode.SelectSingleNode("RemHit200Data", nsmgr);
                // Without a RemHit200Data element all arrays keep their current contents, and only
                // the extension data can still change.
                if (n != null)
                {
                    ai = n.SelectNodes("SPL90", nsmgr);
                    if (ai != null)
                    {
                        // Nodes fill slots in document order starting at 0. When fewer nodes exist
                        // than slots, the remaining entries keep their earlier values.
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            SPL90[j++].Decode(ni, nsmgr);
                        }
                    }

                    ai = n.SelectNodes("FullOnGain", nsmgr);
                    if (ai != null)
                    {
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            FullOnGain[j++].Decode(ni, nsmgr);
                        }
                    }

                    ai = n.SelectNodes("FreqResp", nsmgr);
                    if (ai != null)
                    {
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            FreqResp[j++].Decode(ni, nsmgr);
                        }
                    }

                    ai = n.SelectNodes("Battery", nsmgr);
                    if (ai != null)
                    {
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            Battery[j++].Decode(ni, nsmgr);
                        }
                    }


                    ai = n.SelectNodes("HarmDistortion", nsmgr);
                    if (ai != null)
                    {
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            HarmDistortion[j++].Decode(ni, nsmgr);
                        }
                    }

                    ai = n.SelectNodes("InterDistortion", nsmgr);
                    if (ai != null)
                    {
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            InterDistortion[j++].Decode(ni, nsmgr);
                        }
                    }

                    ai = n.SelectNodes("EquivInputNoise", nsmgr);
                    if (ai != null)
                    {
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            // Each EINMeas.Decode marks the end of its curve itself, so a shorter
                            // XML curve does not reuse points left from earlier contents.
                            EquivInputNoise[j++].Decode(ni, nsmgr);
                        }
                    }

                    ai = n.SelectNodes("IOMeas", nsmgr);
                    if (ai != null)
                    {
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            IOMeas[j++].Decode(ni, nsmgr);
                        }
                    }

                    ai = n.SelectNodes("AttackRecover", nsmgr);
                    if (ai != null)
                    {
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            // Up to four AttackRecover nodes map onto the four slots, in the order
                            // they appear.
                            AttackRecover[j++].Decode(ni, nsmgr);
                        }
                    }


                    ai = n.SelectNodes("InductionCoil", nsmgr);
                    if (ai != null)
                    {
                        int j = 0;
                        foreach (System.Xml.XmlNode ni in ai)
                        {
                            InductionCoil[j++].Decode(ni, nsmgr);
                        }
                    }
                }
            }

            {
                // Looked up on srcnode, not on the RemHit200Data node, to match where Encode
                // writes it.
                var n = srcnode.SelectSingleNode("MeasExtensions", nsmgr);

                if (n != null)
                {
                    var t = n.InnerText;
                    // A missing or blank element keeps the previous extensiondata. Text that is
                    // not valid Base64 makes Convert.FromBase64String throw a FormatException.
                    if (!string.IsNullOrWhiteSpace(t))
                    {
                        extensiondata = System.Convert.FromBase64String(t);
                    }
                }
            }
        }

    }
}
