/*
 * Holds a most-comfortable-level speech result as a measurement-condition block plus a
 * speech-point collection created with 1. The class supports copying, the two binary layouts and
 * XML. Every method runs MeasCond before the points and visits the points by index up to
 * Curve.Count, delegating each to TSpeechPoint. As in the other speech audiograms, the internal
 * constructor hands the change handler to MeasCond and routes collection changes through
 * OnPropertyChanged.
 */
using System.Xml;


namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class TSpeechMCLAudiogram : NoahObjectsCommon
    {
        public TMeasCond MeasCond { get; private set; }

        public NoahObservableCollectionEx<TSpeechPoint> Curve { get; private set; }

        public TSpeechMCLAudiogram()
            : base(null)
        {
            MeasCond = new TMeasCond();
            Curve = new NoahObservableCollectionEx<TSpeechPoint>(1, null);
        }

        internal TSpeechMCLAudiogram(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
            : base(_propertyChanged)
        {
            MeasCond = new TMeasCond(_propertyChanged);
            Curve = new NoahObservableCollectionEx<TSpeechPoint>(1, OnPropertyChanged);
        }

        public void Assign(TSpeechMCLAudiogram src)
        {
            InternalAssign(src);
            OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SpeechMCLAudiogram"));
        }

        /// <summary>
        /// Copies by index into the existing points, so src.Curve needs at least as many entries as
        /// this Curve. The only notification comes from Assign afterwards.
        /// </summary>
        internal void InternalAssign(TSpeechMCLAudiogram src)
        {
            MeasCond.InternalAssign(src.MeasCond);
            for (int i = 0; i < Curve.Count; i++)
                Curve[i].InternalAssign(src.Curve[i]);
        }

        public override void Decode(BlobReader br)
        {
            MeasCond.Decode(br);
            for (int i = 0; i < Curve.Count; i++)
                Curve[i].Decode(br);
        }

        /// <summary>
        /// Writes MeasCond and then each point without any count. Decode reads the same sequence
        /// back, so both sides need the same Curve.Count.
        /// </summary>
        public override void Encode(BlobWriter bw)
        {
            MeasCond.Encode(bw);
            for (int i = 0; i < Curve.Count; i++)
                Curve[i].Encode(bw);
        }
        public override void Decode100(BlobReader br)
        {
            MeasCond.Decode100(br);
            for (int i = 0; i < Curve.Count; i++)
                Curve[i].Decode100(br);
        }

        public override void Encode100(BlobWriter bw)
        {
            MeasCond.Encode100(bw);
            for (int i = 0; i < Curve.Count; i++)
                Curve[i].Encode100(bw);
        }
        
        /// <summary>
        /// The point element name SpeechMostComfortablePoint is supplied here because TSpeechPoint
        /// writes no wrapper of its own. If MeasCond fails, ArrayEncode is skipped and ret stays
        /// false. The element is closed either way, and ret passes to EndBegin and to the caller.
        /// </summary>
        public override bool Encode(NoahXmlWriter stream)
        {
            stream.Begin();
            stream.WriteStartElement("SpeechMostComfortableLevel");
            bool ret = MeasCond.Encode(stream);
            if (ret)
            {
                bool _autoHeader = false;
                Utils.ArrayEncode<TSpeechPoint>(Curve, stream, "SpeechMostComfortablePoint", ref _autoHeader);
                ret = _autoHeader;
            }
            stream.WriteEndElement();   // SpeechMostComfortableLevel
            stream.EndBegin(ret);
            return ret;
        }

        public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
        {
            if (srcnode == null)
                return;
            MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
            // Each matching node decodes into the next entry, starting at Curve[0]. The node count
            // therefore must not exceed Curve.Count, and unmatched entries keep their values.
            XmlNodeList subnodes = srcnode.SelectNodes("noah:SpeechMostComfortablePoint", nsmgr);
            if (subnodes != null)
            {
                int index = 0;
                foreach (XmlNode node in subnodes)
                    Curve[index++].Decode(node, nsmgr);
            }
        }
    }
}
