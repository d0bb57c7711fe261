/*
 * Holds seven typed lists of audiograms for one session and moves them between three forms:
 * another session object, a binary blob and Noah XML. Every operation walks the lists in the same
 * fixed order, tone threshold, MCL and UCL first, then speech DL, SRT, MCL and UCL. Each element
 * is handed to its own method of the same kind, so the session itself only manages counts and list
 * membership. The generic helpers at the end do the per-list work; the assign and decode helpers
 * clear their list first, so they replace its contents rather than append to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    /// <summary>
    /// The audiograms of one session (format 200). Blob layout: for each list in the order below,
    /// an Int16 count followed by the audiograms. XML: the audiograms' own elements in that order.
    /// </summary>
    [Serializable()]
    public class TAudioSession200 : NoahObjectsCommon
    {
        /// <summary>
        /// Private setters keep each list instance fixed; the helpers fill the lists in place, so a
        /// reference to a list taken earlier sees later decodes and assigns.
        /// </summary>
        public List<TToneTHRAudiogram> ToneTHRAudiogram { get; private set; } = new List<TToneTHRAudiogram>();
        public List<TToneMCLAudiogram> ToneMCLAudiogram { get; private set; } = new List<TToneMCLAudiogram>();
        public List<TToneUCLAudiogram> ToneUCLAudiogram { get; private set; } = new List<TToneUCLAudiogram>();
        public List<TSpeechDLAudiogram> SpeechDLAudiogram { get; private set; } = new List<TSpeechDLAudiogram>();
        public List<TSpeechSRTAudiogram> SpeechSRTAudiogram { get; private set; } = new List<TSpeechSRTAudiogram>();
        public List<TSpeechMCLAudiogram> SpeechMCLAudiogram { get; private set; } = new List<TSpeechMCLAudiogram>();
        public List<TSpeechUCLAudiogram> SpeechUCLAudiogram { get; private set; } = new List<TSpeechUCLAudiogram>();

        public TAudioSession200()
            : base(null)
        {
        }

        /// <summary>
        /// Copies src through InternalAssign and only then raises one PropertyChanged named
        /// "AudioSession200" for the whole session, so listeners are notified after all seven lists
        /// are filled.
        /// </summary>
        public void Assign(TAudioSession200 src)
        {
            InternalAssign(src);
            OnPropertyChanged(this, new PropertyChangedEventArgs("AudioSession200"));
        }

        /// <summary>
        /// Copies without any change notification. Each destination element is a new T filled by
        /// that element's own InternalAssign, so the lists hold new audiogram objects rather than
        /// the ones in src.
        /// </summary>
        internal void InternalAssign(TAudioSession200 src)
        {
            AssignList(ToneTHRAudiogram, src.ToneTHRAudiogram, (d, s) => d.InternalAssign(s));
            AssignList(ToneMCLAudiogram, src.ToneMCLAudiogram, (d, s) => d.InternalAssign(s));
            AssignList(ToneUCLAudiogram, src.ToneUCLAudiogram, (d, s) => d.InternalAssign(s));
            AssignList(SpeechDLAudiogram, src.SpeechDLAudiogram, (d, s) => d.InternalAssign(s));
            AssignList(SpeechSRTAudiogram, src.SpeechSRTAudiogram, (d, s) => d.InternalAssign(s));
            AssignList(SpeechMCLAudiogram, src.SpeechMCLAudiogram, (d, s) => d.InternalAssign(s));
            AssignList(SpeechUCLAudiogram, src.SpeechUCLAudiogram, (d, s) => d.InternalAssign(s));
        }

        /// <summary>
        /// Reads the layout Encode writes: seven sections, each an Int16 count followed by that
        /// many audiograms, in the same list order. Changing the order here without changing
        /// Encode, or the reverse, makes every later section read the wrong bytes.
        /// </summary>
        public override void Decode(BlobReader br)
        {
            DecodeList(ToneTHRAudiogram, br, a => a.Decode(br));
            DecodeList(ToneMCLAudiogram, br, a => a.Decode(br));
            DecodeList(ToneUCLAudiogram, br, a => a.Decode(br));
            DecodeList(SpeechDLAudiogram, br, a => a.Decode(br));
            DecodeList(SpeechSRTAudiogram, br, a => a.Decode(br));
            DecodeList(SpeechMCLAudiogram, br, a => a.Decode(br));
            DecodeList(SpeechUCLAudiogram, br, a => a.Decode(br));
        }

        public override void Encode(BlobWriter bw)
        {
            EncodeList(ToneTHRAudiogram, bw, a => a.Encode(bw));
            EncodeList(ToneMCLAudiogram, bw, a => a.Encode(bw));
            EncodeList(ToneUCLAudiogram, bw, a => a.Encode(bw));
            EncodeList(SpeechDLAudiogram, bw, a => a.Encode(bw));
            EncodeList(SpeechSRTAudiogram, bw, a => a.Encode(bw));
            EncodeList(SpeechMCLAudiogram, bw, a => a.Encode(bw));
            EncodeList(SpeechUCLAudiogram, bw, a => a.Encode(bw));
        }

        /// <summary>
        /// Same section layout as Decode, but each audiogram reads its 100 form; it must stay
        /// paired with Encode100 in the same list order.
        /// </summary>
        public override void Decode100(BlobReader br)
        {
            DecodeList(ToneTHRAudiogram, br, a => a.Decode100(br));
            DecodeList(ToneMCLAudiogram, br, a => a.Decode100(br));
            DecodeList(ToneUCLAudiogram, br, a => a.Decode100(br));
            DecodeList(SpeechDLAudiogram, br, a => a.Decode100(br));
            DecodeList(SpeechSRTAudiogram, br, a => a.Decode100(br));
            DecodeList(SpeechMCLAudiogram, br, a => a.Decode100(br));
            DecodeList(SpeechUCLAudiogram, br, a => a.Decode100(br));
        }

        public override void Encode100(BlobWriter bw)
        {
            EncodeList(ToneTHRAudiogram, bw, a => a.Encode100(bw));
            EncodeList(ToneMCLAudiogram, bw, a => a.Encode100(bw));
            EncodeList(ToneUCLAudiogram, bw, a => a.Encode100(bw));
            EncodeList(SpeechDLAudiogram, bw, a => a.Encode100(bw));
            EncodeList(SpeechSRTAudiogram, bw, a => a.Encode100(bw));
            EncodeList(SpeechMCLAudiogram, bw, a => a.Encode100(bw));
            EncodeList(SpeechUCLAudiogram, bw, a => a.Encode100(bw));
        }

        /// <summary>
        /// Each audiogram drops itself when it has no data; true when any was written.
        /// </summary>
        public override bool Encode(NoahXmlWriter stream)
        {
            // Uses |= rather than || so that every audiogram's Encode still runs after one has
            // returned true; short-circuiting would leave the rest unwritten. The result stays
            // false when all lists are empty or no audiogram wrote data.
            bool hasdata = false;
            foreach (NoahObjectsCommon a in ToneTHRAudiogram) hasdata |= a.Encode(stream);
            foreach (NoahObjectsCommon a in ToneMCLAudiogram) hasdata |= a.Encode(stream);
            foreach (NoahObjectsCommon a in ToneUCLAudiogram) hasdata |= a.Encode(stream);
            foreach (NoahObjectsCommon a in SpeechDLAudiogram) hasdata |= a.Encode(stream);
            foreach (NoahObjectsCommon a in SpeechSRTAudiogram) hasdata |= a.Encode(stream);
            foreach (NoahObjectsCommon a in SpeechMCLAudiogram) hasdata |= a.Encode(stream);
            foreach (NoahObjectsCommon a in SpeechUCLAudiogram) hasdata |= a.Encode(stream);
            return hasdata;
        }

        public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
        {
            // A null node returns before any list is cleared, so the session keeps what it held; a
            // node that lacks one of the child elements empties that list instead.
            if (srcnode == null)
                return;
            // Each list is filled from its own element name under the noah prefix, which nsmgr
            // must map, so the sections may appear in any order in the XML; within a list,
            // audiograms keep document order. The element names differ from the property names,
            // e.g. ToneMCLAudiogram reads MostComfortableLevel.
            DecodeList(ToneTHRAudiogram, srcnode.SelectNodes("noah:ToneThresholdAudiogram", nsmgr), nsmgr);
            DecodeList(ToneMCLAudiogram, srcnode.SelectNodes("noah:MostComfortableLevel", nsmgr), nsmgr);
            DecodeList(ToneUCLAudiogram, srcnode.SelectNodes("noah:UncomfortableLevel", nsmgr), nsmgr);
            DecodeList(SpeechDLAudiogram, srcnode.SelectNodes("noah:SpeechDiscriminationAudiogram", nsmgr), nsmgr);
            DecodeList(SpeechSRTAudiogram, srcnode.SelectNodes("noah:SpeechReceptionThresholdAudiogram", nsmgr), nsmgr);
            DecodeList(SpeechMCLAudiogram, srcnode.SelectNodes("noah:SpeechMostComfortableLevel", nsmgr), nsmgr);
            DecodeList(SpeechUCLAudiogram, srcnode.SelectNodes("noah:SpeechUncomfortableLevel", nsmgr), nsmgr);
        }

        private static void AssignList<T>(List<T> list, List<T> src, Action<T, T> assign) where T : NoahObjectsCommon, new()
        {
            // Clears before copying, so the list ends up with exactly src's count of elements; an
            // empty src leaves it empty.
            list.Clear();
            foreach (T s in src)
            {
                T a = new T();
                assign(a, s);
                list.Add(a);
            }
        }

        private static void DecodeList<T>(List<T> list, BlobReader br, Action<T> decode) where T : NoahObjectsCommon, new()
        {
            list.Clear();
            // Reads the count first and builds that many new elements; a count of 0 or a negative
            // count gives an empty list. For example, a section starting with 2 decodes two
            // audiograms and leaves the reader after their bytes, at the next section's count.
            for (int n = br.ReadInt16(); n > 0; n--)
            {
                T a = new T();
                decode(a);
                list.Add(a);
            }
        }

        private static void EncodeList<T>(List<T> list, BlobWriter bw, Action<T> encode) where T : NoahObjectsCommon
        {
            // The count goes first so that DecodeList knows how many audiograms to read; the cast
            // keeps the count only while a list has no more than short.MaxValue (32767)
            // audiograms.
            bw.Write((short)list.Count);
            foreach (T a in list)
                encode(a);
        }

        /// <summary>
        /// Each node becomes a new element decoded by its own Decode(XmlNode, XmlNamespaceManager);
        /// the previous contents are dropped first.
        /// </summary>
        private static void DecodeList<T>(List<T> list, XmlNodeList nodes, XmlNamespaceManager nsmgr) where T : NoahObjectsCommon, new()
        {
            list.Clear();
            foreach (XmlNode node in nodes)
            {
                T a = new T();
                a.Decode(node, nsmgr);
                list.Add(a);
            }
        }
    }
}
