/*
 * Converts a hearing-measurement record between a fixed-layout binary blob and a nested XML form.
 * The record holds target curves, frequency results, input/output curves, distortion curves,
 * occlusion and coupler results. RemData200 builds every section in its constructor, and its
 * Encode and Decode methods hand each section to that section's own method in a fixed order; the
 * curve classes here do the same with their measurement condition and points. The binary paths
 * visit every array slot, so field order alone defines the blob layout, while the XML paths write
 * points only up to the first missing leading value and mark where a decoded curve ends.
 * ParseRemData200 runs the binary paths over a MemoryStream, logging and rethrowing any failure.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Linq;
using System.Xml;

using log4net;

using Privevex.Noah;
using Privevex.Noah.ActionConverters;
using Privevex.Noah.ActionConverters.Utility;

namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
    {
    /// <summary>
    /// A distortion curve: a measurement condition plus a fixed table of 161 points. The binary
    /// form always carries all 161, while the XML form carries only the points before the first
    /// missing frequency.
    /// </summary>
    public class TTHDDistMeas
        {
        public TRHMeasCond MeasCond;
        /// <summary>
        /// The constructor fixes the length at 161, and both binary methods walk the full length,
        /// so changing it changes how many points a blob is expected to hold.
        /// </summary>
        public TTHDDistMeasPoint[] DistCrv;


        /// <summary>
        /// Any messages in this list are written as XML comments after the points in
        /// Encode(NoahXmlWriter).
        /// </summary>
        private List<String> parseerrors;

        /// <summary>
        /// Every slot is filled here, so the Decode and Encode loops can call into each point
        /// without null checks.
        /// </summary>
        public TTHDDistMeas()
            {
            MeasCond = new TRHMeasCond();
            DistCrv = new TTHDDistMeasPoint[161];
            parseerrors = new List<string>();
            for (int i = 0; i < DistCrv.Length; i++)
                DistCrv[i] = new TTHDDistMeasPoint();
            }

        /// <summary>
        /// The blob has no tags, so this must read the condition and then the points in exactly the
        /// order Encode(BlobWriter) writes them.
        /// </summary>
        internal void Decode(BlobReader br)
            {
            MeasCond.Decode(br);
            for (int i = 0; i < DistCrv.Length; i++)
                {
                DistCrv[i].Decode(br);
                }
            }


        internal void Encode(BlobWriter bw)
            {
            MeasCond.Encode(bw);
            for (int i = 0; i < DistCrv.Length; i++)
                DistCrv[i].Encode(bw);
            }


        /// <summary>
        /// The whole curve is bracketed by Begin/EndBegin, and EndBegin gets whether any point
        /// reported data; its result is returned for the caller's own flag.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
            {
            Boolean anydata = false;
            stream.Begin();
            stream.WriteStartElement("MeasCondition");
            MeasCond.Encode(stream);
            stream.WriteEndElement(); // MeasCondition
            for (int i = 0; i < DistCrv.Length; i++)
                {
                // The first point whose Freq equals the missing marker ends the curve, and later
                // points are not written even if set. For example, if DistCrv[30].Freq is missing,
                // only points 0 to 29 become Freq elements.
                if (DistCrv[i].Freq == NoahXmlWriter.NoahOptionalDataMissing)
                    {
                    break;
                    }
                stream.WriteStartElement("Freq");
                if (DistCrv[i].Encode(stream))
                    anydata = true;
                stream.WriteEndElement(); // Freq
                }
            foreach (var s in parseerrors)
                {
                stream.WriteComment(s);
                }
            return stream.EndBegin(anydata);
            }


        /// <summary>
        /// A null node leaves the object as it was. Otherwise it reads the condition and then fills
        /// points from the Freq children.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
            {
            if (n == null)
                return;
            XmlNode n2 = n.SelectSingleNode("MeasCondition", nsmgr);
            MeasCond.Decode(n2, nsmgr);
            XmlNodeList nl = n.SelectNodes("Freq", nsmgr);
            if (nl != null)
                {
                // Nodes fill slots from index 0 in document order, and DistCrv is indexed
                // directly, so the document must hold no more than 161 Freq elements.
                int i = 0;
                foreach (XmlNode n3 in nl)
                    {
                    DistCrv[i].Decode(n3, nsmgr);
                    i++;
                    }
                // After k nodes, slot k gets ShortUndef as an end marker, and slots after it keep
                // their earlier contents. For example, 40 Freq elements set DistCrv[40].Freq,
                // while 161 elements leave i equal to Length and set no marker.
                if (i < DistCrv.Length)
                    DistCrv[i].Freq = Port200Constants.ShortUndef;
                }
            }
        }



    /// <summary>
    /// One point of the other distortion curve: nine 16-bit values, which the binary form stores
    /// raw and the XML form stores as scaled decimals.
    /// </summary>
    public class TTIMDistMeasPoint
        {
        public Int16 Freq1;
        public Int16 Freq2;
        /// <summary>
        /// The input, output and output-difference fields hold tenths, which Encode divides by 10.0
        /// to one decimal; for example, 653 is written as 65.3.
        /// </summary>
        public Int16 Input1;
        public Int16 Input2;
        public Int16 Output1;
        public Int16 Output2;
        public Int16 OutputDif1;
        public Int16 OutputDif2;
        /// <summary>
        /// This field holds hundredths, written with two decimals; for example, 125 becomes 1.25.
        /// </summary>
        public Int16 TIMPct;

        /// <summary>
        /// Messages here are emitted as XML comments after this point's elements.
        /// </summary>
        private List<String> parseerrors;

        /// <summary>
        /// Reads the nine values in declaration order, which must match Encode(BlobWriter).
        /// </summary>
        internal void Decode(BlobReader br)
            {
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


        internal void Encode(BlobWriter bw)
            {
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
        /// Freq1 and Freq2 are always written. Every other element is skipped when it holds the
        /// missing marker, and EndBegin is always told the point has data.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
            {
            stream.Begin();
            stream.WriteElementString("Freq1", Freq1, true);
            stream.WriteElementString("Freq2", Freq2, true);
            if (Input1 != NoahXmlWriter.NoahOptionalDataMissing)
                stream.WriteElementString("Input1", Input1 / 10.0, 1);
            if (Input2 != NoahXmlWriter.NoahOptionalDataMissing)
                stream.WriteElementString("Input2", Input2 / 10.0, 1);
            if (Output1 != NoahXmlWriter.NoahOptionalDataMissing)
                stream.WriteElementString("Output1", Output1 / 10.0, 1);
            if (Output2 != NoahXmlWriter.NoahOptionalDataMissing)
                stream.WriteElementString("Output2", Output2 / 10.0, 1);
            if (OutputDif1 != NoahXmlWriter.NoahOptionalDataMissing)
                stream.WriteElementString("OutputDif1", OutputDif1 / 10.0, 1);
            if (OutputDif2 != NoahXmlWriter.NoahOptionalDataMissing)
                stream.WriteElementString("OutputDif2", OutputDif2 / 10.0, 1);
            if (TIMPct != NoahXmlWriter.NoahOptionalDataMissing)
                stream.WriteElementString("TIMPct", TIMPct / 100.0, 2);

            foreach (var s in parseerrors)
                {
                stream.WriteComment(s);
                }

            return stream.EndBegin(true);
            }


        /// <summary>
        /// Each element is read with the same factor Encode divides by: 1 for the frequencies, 10
        /// for the levels and 100 for TIMPct. NoahOptionalDataMissing is passed as the missing
        /// value that Encode tests for.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
            {
            if (n == null)
                return;
            Freq1 = NoahXmlReader.getShortElement(n, "Freq1", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 1);
            Freq2 = NoahXmlReader.getShortElement(n, "Freq2", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 1);
            Input1 = NoahXmlReader.getShortElement(n, "Input1", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 10);
            Input2 = NoahXmlReader.getShortElement(n, "Input2", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 10);
            Output1 = NoahXmlReader.getShortElement(n, "Output1", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 10);
            Output2 = NoahXmlReader.getShortElement(n, "Output2", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 10);
            OutputDif1 = NoahXmlReader.getShortElement(n, "OutputDif1", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 10);
            OutputDif2 = NoahXmlReader.getShortElement(n, "OutputDif2", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 10);
            TIMPct = NoahXmlReader.getShortElement(n, "TIMPct", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 100);
            }

        /// <summary>
        /// Every value starts as ShortUndef. The list is created here so Encode's comment loop
        /// always has one to walk.
        /// </summary>
        public TTIMDistMeasPoint()
            {
            Freq1 = Port200Constants.ShortUndef;
            Freq2 = Port200Constants.ShortUndef;
            Input1 = Port200Constants.ShortUndef;
            Input2 = Port200Constants.ShortUndef;
            Output1 = Port200Constants.ShortUndef;
            Output2 = Port200Constants.ShortUndef;
            OutputDif1 = Port200Constants.ShortUndef;
            OutputDif2 = Port200Constants.ShortUndef;
            TIMPct = Port200Constants.ShortUndef;

            parseerrors = new List<string>();
            }

        }



    /// <summary>
    /// Same shape as TTHDDistMeas with 161 points of the nine-value type. Here Freq1 is the field
    /// that ends a curve in XML and marks its end on decode.
    /// </summary>
    public class TTIMDistMeas
        {
        public TRHMeasCond MeasCond;
        public TTIMDistMeasPoint[] DistCrv;

        /// <summary>
        /// Written as XML comments after the points.
        /// </summary>
        private List<String> parseerrors;

        public TTIMDistMeas()
            {
            MeasCond = new TRHMeasCond();
            DistCrv = new TTIMDistMeasPoint[161];
            parseerrors = new List<string>();
            for (int i = 0; i < DistCrv.Length; i++)
                DistCrv[i] = new TTIMDistMeasPoint();
            }

        /// <summary>
        /// Condition first, then all 161 points, mirroring Encode(BlobWriter).
        /// </summary>
        internal void Decode(BlobReader br)
            {
            MeasCond.Decode(br);
            for (int i = 0; i < DistCrv.Length; i++)
                {
                DistCrv[i].Decode(br);
                }
            }


        internal void Encode(BlobWriter bw)
            {
            MeasCond.Encode(bw);
            for (int i = 0; i < DistCrv.Length; i++)
                DistCrv[i].Encode(bw);
            }



        /// <summary>
        /// A Freq element is written only for points before the first one whose Freq1 is missing,
        /// and the any-data flag is handed to EndBegin.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
            {
            Boolean anydata = false;

            stream.Begin();
            stream.WriteStartElement("MeasCondition");
            MeasCond.Encode(stream);
            stream.WriteEndElement(); // MeasCondition
            for (int i = 0; i < DistCrv.Length; i++)
                {
                // Freq1 is the end test here, not Freq2. For example, a point with only Freq2 set
                // still stops the curve.
                if (DistCrv[i].Freq1 == NoahXmlWriter.NoahOptionalDataMissing)
                    {
                    break;
                    }
                stream.WriteStartElement("Freq");
                if (DistCrv[i].Encode(stream))
                    anydata = true;
                stream.WriteEndElement(); // Freq
                }
            foreach (var s in parseerrors)
                {
                stream.WriteComment(s);
                }
            return stream.EndBegin(anydata);
            }


        /// <summary>
        /// A null node changes nothing. The Freq children fill slots in order, so there must be no
        /// more than 161 of them.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
            {
            if (n == null)
                return;
            XmlNode n2 = n.SelectSingleNode("MeasCondition", nsmgr);
            MeasCond.Decode(n2, nsmgr);
            XmlNodeList nl = n.SelectNodes("Freq", nsmgr);
            if (nl != null)
                {
                int i = 0;
                foreach (XmlNode n3 in nl)
                    {
                    DistCrv[i].Decode(n3, nsmgr);
                    i++;
                    }
                // Marks the slot after the last decoded point with ShortUndef on Freq1. When all
                // 161 slots were filled, no marker is set.
                if (i < DistCrv.Length)
                    DistCrv[i].Freq1 = Port200Constants.ShortUndef;
                }
            }
        }

    /// <summary>
    /// One input/output pair, both in tenths; for example, Input 700 is written as 70.0.
    /// </summary>
    public class TIOMeasPoint
        {
        public Int16 Input;
        public Int16 Output;

        /// <summary>
        /// Written as XML comments after the pair.
        /// </summary>
        private List<String> parseerrors;

        internal void Decode(BlobReader br)
            {
            Input = br.ReadInt16();
            Output = br.ReadInt16();
            }


        internal void Encode(BlobWriter bw)
            {
            bw.Write(Input);
            bw.Write(Output);
            }


        /// <summary>
        /// Both elements are optional, so a point with both values missing writes nothing, yet it
        /// still passes true to EndBegin.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
            {
            stream.Begin();
            if (Input != NoahXmlWriter.NoahOptionalDataMissing)
                stream.WriteElementString("Input", Input / 10.0, 1);
            if (Output != NoahXmlWriter.NoahOptionalDataMissing)
                stream.WriteElementString("Output", Output / 10.0, 1);

            foreach (var s in parseerrors)
                {
                stream.WriteComment(s);
                }

            return stream.EndBegin(true);
            }


        /// <summary>
        /// Reads both elements with factor 10, matching the division in Encode.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
            {
            if (n == null)
                return;
            Input = NoahXmlReader.getShortElement(n, "Input", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 10);
            Output = NoahXmlReader.getShortElement(n, "Output", nsmgr, NoahXmlWriter.NoahOptionalDataMissing, 10);
            }

        /// <summary>
        /// Both values start as ShortUndef.
        /// </summary>
        public TIOMeasPoint()
            {
            Input = Port200Constants.ShortUndef;
            Output = Port200Constants.ShortUndef;
            parseerrors = new List<string>();
            }

        }

    /// <summary>
    /// An input/output curve: a measurement condition plus 61 points, stored in XML as Pt elements
    /// and ended by the first point whose Input is missing.
    /// </summary>
    public class TIOMeas
        {
        public TRHMeasCond MeasCond;
        public TIOMeasPoint[] IOCrv;

        private List<String> parseerrors;

        public TIOMeas()
            {
            MeasCond = new TRHMeasCond();
            // The binary layout always holds 61 pairs after the condition.
            IOCrv = new TIOMeasPoint[61];
            parseerrors = new List<string>();
            for (int i = 0; i < IOCrv.Length; i++)
                IOCrv[i] = new TIOMeasPoint();
            }

        /// <summary>
        /// Condition, then all 61 pairs, in the same order as Encode(BlobWriter).
        /// </summary>
        internal void Decode(BlobReader br)
            {
            MeasCond.Decode(br);
            for (int i = 0; i < IOCrv.Length; i++)
                {
                IOCrv[i].Decode(br);
                }
            }


        internal void Encode(BlobWriter bw)
            {
            MeasCond.Encode(bw);
            for (int i = 0; i < IOCrv.Length; i++)
                IOCrv[i].Encode(bw);
            }


        /// <summary>
        /// Writes Pt elements for points before the first missing Input, and tells EndBegin whether
        /// any of them reported data.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
            {
            Boolean anydata = false;

            stream.Begin();
            stream.WriteStartElement("MeasCondition");
            MeasCond.Encode(stream);
            stream.WriteEndElement(); // MeasCondition
            for (int i = 0; i < IOCrv.Length; i++)
                {
                // Only Input is tested, so a point with an Output but no Input ends the curve.
                if (IOCrv[i].Input == NoahXmlWriter.NoahOptionalDataMissing)
                    {
                    break;
                    }
                stream.WriteStartElement("Pt");
                if (IOCrv[i].Encode(stream))
                    anydata = true;
                stream.WriteEndElement(); // Pt
                }
            foreach (var s in parseerrors)
                {
                stream.WriteComment(s);
                }
            return stream.EndBegin(anydata);
            }


        /// <summary>
        /// Pt children fill slots from 0, and there must be no more than 61 of them.
        /// </summary>
        internal void Decode(XmlNode n, XmlNamespaceManager nsmgr)
            {
            if (n == null)
                return;
            XmlNode n2 = n.SelectSingleNode("MeasCondition", nsmgr);
            MeasCond.Decode(n2, nsmgr);
            XmlNodeList nl = n.SelectNodes("Pt", nsmgr);
            if (nl != null)
                {
                int i = 0;
                foreach (XmlNode n3 in nl)
                    {
                    IOCrv[i].Decode(n3, nsmgr);
                    i++;
                    }
                // The slot after the last decoded pair gets ShortUndef on Input as an end marker,
                // unless all 61 were filled.
                if (i < IOCrv.Length)
                    IOCrv[i].Input = Port200Constants.ShortUndef;
                }
            }
        }



    /// <summary>
    /// The whole record. It owns every section, fixes their counts and keeps any trailing bytes
    /// past the known layout so they survive a binary round trip.
    /// </summary>
    public class RemData200
        {
        public TTargetCurve[] Target;
        public TFreqMeas REUR;
        public TFreqMeas REOR;
        public TFreqMeas[] REIR;
        public TFreqMeas[] REAR;
        public TIOMeas[] IOMeas;
        public TTHDDistMeas[] HrmDistortion;
        public TOcclMeas[] Occlusion;
        public TRECMeas RECoupler;
        /// <summary>
        /// Holds whatever bytes follow the coupler section in a blob, or the decoded ExtensionData
        /// element in XML, or null when there are none.
        /// </summary>
        public byte[] extensiondata;

        private List<String> parseerrors;


        /// <summary>
        /// The counts chosen here (3 targets, 5 each of REIR, REAR and IOMeas, 3 distortion curves,
        /// 3 occlusion curves) set how many of each the binary layout holds.
        /// </summary>
        public RemData200()
            {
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

            for (int i = 0; i < Target.Length; i++)         Target[i] = new TTargetCurve();
            for (int i = 0; i < REIR.Length; i++)           REIR[i] = new TFreqMeas();
            for (int i = 0; i < REAR.Length; i++)           REAR[i] = new TFreqMeas();
            for (int i = 0; i < IOMeas.Length; i++)         IOMeas[i] = new TIOMeas();
            for (int i = 0; i < HrmDistortion.Length; i++)  HrmDistortion[i] = new TTHDDistMeas();
            for (int i = 0; i < Occlusion.Length; i++)      Occlusion[i] = new TOcclMeas();
            }


        /// <summary>
        /// Sections are read in a fixed order: targets, REUR, REOR, REIR, REAR, IOMeas,
        /// HrmDistortion, Occlusion, RECoupler. Encode(BlobWriter) must use the same order.
        /// </summary>
        internal void Decode(BlobReader br)
            {
            for (int i = 0; i < Target.Length; i++)         Target[i].Decode(br);
            REUR.Decode(br);
            REOR.Decode(br);
            for (int i = 0; i < REIR.Length; i++)           REIR[i].Decode(br);
            for (int i = 0; i < REAR.Length; i++)           REAR[i].Decode(br);
            for (int i = 0; i < IOMeas.Length; i++)         IOMeas[i].Decode(br);
            for (int i = 0; i < HrmDistortion.Length; i++)  HrmDistortion[i].Decode(br);
            for (int i = 0; i < Occlusion.Length; i++)      Occlusion[i].Decode(br);
            RECoupler.Decode(br);
            // Whatever is left after the known sections becomes extensiondata. For example, a
            // stream length of 1000 with position 960 reads 40 bytes, and exactly 960 leaves it
            // null.
            long cb = br.BaseStream.Length - br.BaseStream.Position;
            if (cb > 0)
                extensiondata = br.ReadBytes((int)cb);
            else
                extensiondata = null;
            }

        /// <summary>
        /// Writes the sections in Decode's order and then appends extensiondata. Decoding the
        /// result again reads those bytes back as the trailing remainder.
        /// </summary>
        internal void Encode(BlobWriter bw)
            {
            for (int i = 0; i < Target.Length; i++)         Target[i].Encode(bw);
            REUR.Encode(bw);
            REOR.Encode(bw);
            for (int i = 0; i < REIR.Length; i++)           REIR[i].Encode(bw);
            for (int i = 0; i < REAR.Length; i++)           REAR[i].Encode(bw);
            for (int i = 0; i < IOMeas.Length; i++)         IOMeas[i].Encode(bw);
            for (int i = 0; i < HrmDistortion.Length; i++)  HrmDistortion[i].Encode(bw);
            for (int i = 0; i < Occlusion.Length; i++)      Occlusion[i].Encode(bw);
            RECoupler.Encode(bw);
            if (extensiondata != null)
                bw.Write(extensiondata);
            }

        /// <summary>
        /// AudiologyDocument is opened outside any Begin. Each group gets an outer Begin/EndBegin
        /// with an inner pair per item, and ExtensionData goes after AudiologyDocument is closed,
        /// so it is a sibling. The method always returns true.
        /// </summary>
        internal bool Encode(NoahXmlWriter stream)
            {
            stream.WriteStartElement("AudiologyDocument");

            Boolean anydata = false;

            stream.Begin();
            for (int i = 0; i < Target.Length; i++)
                {
                // anydata2 reports one target curve, while anydata collects across the whole group
                // for the outer EndBegin.
                bool anydata2 = false;
                stream.Begin();
                stream.WriteStartElement("TargetCurve");
                if (Target[i].Encode(stream))
                    {
                    anydata2 = true;
                    anydata = true;
                    }
                stream.WriteEndElement(); // TargetCurve
                stream.EndBegin(anydata2);
                }
            stream.EndBegin(anydata);


            stream.Begin();
            stream.WriteStartElement("FreqResult_REUR");
            // Single sections assign the flag directly rather than OR-ing it, so each one's
            // EndBegin sees only its own result.
            anydata = REUR.Encode(stream);
            stream.WriteEndElement(); // FreqResult
            stream.EndBegin(anydata);

            stream.Begin();
            stream.WriteStartElement("FreqResult_REOR");
            anydata = REOR.Encode(stream);
            stream.WriteEndElement(); // FreqResult
            stream.EndBegin(anydata);


            // Reset here because anydata still holds REOR's result, which would otherwise leak
            // into the REIR group's outer flag.
            anydata = false;
            stream.Begin();
            for (int i = 0; i < REIR.Length; i++)
                {
                bool anydata2 = false;
                stream.Begin();
                stream.WriteStartElement("FreqResult");
                if (REIR[i].Encode(stream))
                    {
                    anydata2 = true;
                    anydata = true;
                    }
                stream.WriteEndElement(); // FreqResult
                stream.EndBegin(anydata2);
                }
            stream.EndBegin(anydata);

            anydata = false;
            stream.Begin();
            for (int i = 0; i < REAR.Length; i++)
                {
                bool anydata2 = false;
                stream.Begin();
                // REAR has its own name, so a decode does not read REIR's curves into it.
                stream.WriteStartElement("FreqResult_REAR");
                if (REAR[i].Encode(stream))
                    {
                    anydata2 = true;
                    anydata = true;
                    }
                stream.WriteEndElement(); // FreqResult
                stream.EndBegin(anydata2);
                }
            stream.EndBegin(anydata);

            anydata = false;
            stream.Begin();
            for (int i = 0; i < IOMeas.Length; i++)
                {
                bool anydata2 = false;
                stream.Begin();
                stream.WriteStartElement("IOCurve");
                if (IOMeas[i].Encode(stream))
                    {
                    anydata2 = true;
                    anydata = true;
                    }
                stream.WriteEndElement(); // IOCurve
                stream.EndBegin(anydata2);
                }
            stream.EndBegin(anydata);

            anydata = false;
            stream.Begin();
            for (int i = 0; i < HrmDistortion.Length; i++)
                {
                bool anydata2 = false;
                stream.Begin();
                stream.WriteStartElement("THDCurve");
                if (HrmDistortion[i].Encode(stream))
                    {
                    anydata2 = true;
                    anydata = true;
                    }
                stream.WriteEndElement(); // THDCurve
                stream.EndBegin(anydata2);
                }
            stream.EndBegin(anydata);

            anydata = false;
            stream.Begin();
            for (int i = 0; i < Occlusion.Length; i++)
                {
                bool anydata2 = false;
                stream.Begin();
                stream.WriteStartElement("OcclusionCurve");
                if (Occlusion[i].Encode(stream))
                    {
                    anydata2 = true;
                    anydata = true;
                    }
                stream.WriteEndElement(); // OcclusionCurve
                stream.EndBegin(anydata2);
                }
            stream.EndBegin(anydata);

            anydata = false;
            stream.Begin();
            stream.WriteStartElement("RECoupler");
            anydata = RECoupler.Encode(stream);
            stream.WriteEndElement(); // RECoupler
            stream.EndBegin(anydata);
            // Closes the document before the extension element, which is why Decode looks for
            // ExtensionData on the source node.
            stream.WriteEndElement(); // AudiologyDocument
            // Null or empty extension data writes no element; otherwise the bytes go out as
            // base64.
            if (extensiondata != null && extensiondata.Length > 0)
                stream.WriteBase64Element("ExtensionData", extensiondata);

            foreach (var s in parseerrors)
                {
                stream.WriteComment(s);
                }

            return true;
            }

        /// <summary>
        /// All sections except ExtensionData are looked up inside AudiologyDocument. If that
        /// element is absent, the sections are left as they were but the extension is still read.
        /// </summary>
        internal void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
            {
            if (srcnode == null)
                return;
            XmlNode n2;
            XmlNodeList nl;

            XmlNode n = srcnode.SelectSingleNode("AudiologyDocument", nsmgr);
            if (n != null)
                {
                nl = n.SelectNodes("TargetCurve", nsmgr);
                if (nl != null)
                    {
                    // Targets fill slots from 0 in document order, and there must be no more than
                    // 3. Unlike the curve classes, no end marker is set, so slots past the last
                    // node keep earlier contents.
                    int i = 0;
                    foreach (XmlNode n1 in nl)
                        {
                        Target[i++].Decode(n1, nsmgr);
                        }
                    }
                REUR.Decode(n.SelectSingleNode("FreqResult_REUR", nsmgr), nsmgr);
                REOR.Decode(n.SelectSingleNode("FreqResult_REOR", nsmgr), nsmgr);
                // An XPath name test matches only elements named exactly FreqResult, so the _REUR,
                // _REOR and _REAR elements are not picked up here.
                nl = n.SelectNodes("FreqResult", nsmgr);
                if (nl != null)
                    {
                    int i = 0;
                    foreach (XmlNode n1 in nl)
                        {
                        REIR[i++].Decode(n1, nsmgr);
                        }
                    }
                // Up to 5 FreqResult_REAR elements fill REAR from slot 0.
                nl = n.SelectNodes("FreqResult_REAR", nsmgr);
                if (nl != null)
                    {
                    int i = 0;
                    foreach (XmlNode n1 in nl)
                        {
                        REAR[i++].Decode(n1, nsmgr);
                        }
                    }
                // Up to 5 IOCurve elements, each decoded by TIOMeas.
                nl = n.SelectNodes("IOCurve", nsmgr);
                if (nl != null)
                    {
                    int i = 0;
                    foreach (XmlNode n1 in nl)
                        {
                        IOMeas[i++].Decode(n1, nsmgr);
                        }
                    }
                // Up to 3 THDCurve elements, each decoded by TTHDDistMeas.
                nl = n.SelectNodes("THDCurve", nsmgr);
                if (nl != null)
                    {
                    int i = 0;
                    foreach (XmlNode n1 in nl)
                        {
                        HrmDistortion[i++].Decode(n1, nsmgr);
                        }

                    }
                // Up to 3 OcclusionCurve elements fill Occlusion from slot 0.
                nl = n.SelectNodes("OcclusionCurve", nsmgr);
                if (nl != null)
                    {
                    int i = 0;
                    foreach (XmlNode n1 in nl)
                        {
                        Occlusion[i++].Decode(n1, nsmgr);
                        }
                    }

                n2 = n.SelectSingleNode("RECoupler", nsmgr);
                RECoupler.Decode(n2, nsmgr);
                }


            // Missing, empty or whitespace-only ExtensionData leaves extensiondata unchanged. Text
            // that is not valid base64 makes Convert.FromBase64String throw a FormatException.
            n2 = srcnode.SelectSingleNode("ExtensionData", nsmgr);
            if (n2 != null)
                {
                string data = n2.InnerText;
                if (!String.IsNullOrWhiteSpace(data))
                    extensiondata = Convert.FromBase64String(data);
                }
            return;
            }
        }

    /// <summary>
    /// Static entry points that turn a byte array into a RemData200 and back through the binary
    /// layout.
    /// </summary>
    public class ParseRemData200
        {
        private static readonly ILog log = LogManager.GetLogger(typeof(ParseRemData200));

        /// <summary>
        /// Builds a fresh RemData200 and fills it from the bytes. A null array makes the
        /// MemoryStream constructor throw, and like any other failure here it is logged and
        /// rethrown.
        /// </summary>
        public static RemData200 ParseData(Byte[] _data)
            {
            try
                {
                using (MemoryStream ms = new MemoryStream(_data))
                    {
                    using (BlobReader br = new BlobReader(ms))
                        {
                        RemData200 r2 = new RemData200();
                        r2.Decode(br);
                        return r2;
                        }
                    }
                }
            catch (Exception e)
                {
                log.ErrorFormat("Error parsing RemData200.", e);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
                }
            }

        /// <summary>
        /// Writes every section of the record, plus any extension bytes, into a new MemoryStream
        /// and returns its contents.
        /// </summary>
        public static Byte[] Encode(RemData200 _data)
            {
            try
                {
                using (MemoryStream ms = new MemoryStream())
                    {
                    using (BlobWriter bw = new BlobWriter(ms))
                        {
                        _data.Encode(bw);
                        }
                    // ToArray is called after the writer's using block ends; MemoryStream.ToArray
                    // still returns the contents even if the stream has been closed.
                    return ms.ToArray();
                    }
                }
            catch (Exception e)
                {
                log.ErrorFormat("Error parsing RemData200.", e);
                // Rethrows after logging, so callers still see the original exception.
                throw;
                }
            }
        }

    }
