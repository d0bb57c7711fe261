/*
 * Holds a speech discrimination audiogram: a measurement-condition block plus a curve of speech
 * points, created here with 24. The class copies the audiogram, writes and reads it in two binary
 * layouts, and handles XML. Each operation does MeasCond first and then the Curve entries by index
 * in collection order, delegating each entry to TSpeechPoint. The internal constructor passes the
 * change handler to MeasCond and gives the collection OnPropertyChanged. The public constructor
 * wires neither.
 */
using System.Xml;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class TSpeechDLAudiogram : NoahObjectsCommon
    {
        public TMeasCond MeasCond { get; private set; }

        public NoahObservableCollectionEx<TSpeechPoint> Curve { get; private set; }

        public TSpeechDLAudiogram()
            : base(null)
        {
            MeasCond = new TMeasCond();
            Curve = new NoahObservableCollectionEx<TSpeechPoint>(24, null);
        }

        internal TSpeechDLAudiogram(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
            : base(_propertyChanged)
        {
            MeasCond = new TMeasCond(_propertyChanged);
            Curve = new NoahObservableCollectionEx<TSpeechPoint>(24, OnPropertyChanged);
        }

        public void Assign(TSpeechDLAudiogram src)
        {
            InternalAssign(src);
            OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SpeechDLAudiogram"));
        }

        /// <summary>
        /// src.Curve must hold at least Curve.Count entries. Values are copied into the existing
        /// points, and Assign then raises one SpeechDLAudiogram notification.
        /// </summary>
        internal void InternalAssign(TSpeechDLAudiogram src)
        {
            MeasCond.InternalAssign(src.MeasCond);
            for (int i = 0; i < Curve.Count; i++)
                Curve[i].InternalAssign(src.Curve[i]);
        }

        /// <summary>
        /// The binary layout is the condition block followed directly by the point records, with no
        /// count stored. Reader and writer therefore both rely on Curve.Count agreeing.
        /// </summary>
        public override void Decode(BlobReader br)
        {
            MeasCond.Decode(br);
            for (int i = 0; i < Curve.Count; i++)
                Curve[i].Decode(br);
        }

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
        /// TSpeechPoint writes bare child elements, so the name SpeechDiscriminationPoints is
        /// handed to ArrayEncode to label each point. ret is true only when MeasCond encodes and
        /// ArrayEncode sets its flag. The end element is written regardless, and ret goes to
        /// EndBegin and back to the caller.
        /// </summary>
        public override bool Encode(NoahXmlWriter stream)
        {
            stream.Begin();
            stream.WriteStartElement("SpeechDiscriminationAudiogram");
            bool ret = MeasCond.Encode(stream);
            if (ret)
            {
                bool _autoHeader = false;
                Utils.ArrayEncode<TSpeechPoint>(Curve, stream, "SpeechDiscriminationPoints", ref _autoHeader);
                ret = _autoHeader;
            }
            stream.WriteEndElement();   // SpeechDiscriminationAudiogram
            stream.EndBegin(ret);
            return ret;
        }

        public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
        {
            if (srcnode == null)
                return;
            MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
            // Nodes fill the existing entries in document order, so there must be no more
            // SpeechDiscriminationPoints nodes than Curve entries. Entries with no matching node
            // keep whatever they held before.
            XmlNodeList subnodes = srcnode.SelectNodes("noah:SpeechDiscriminationPoints", nsmgr);
            if (subnodes != null)
            {
                int index = 0;
                foreach (XmlNode node in subnodes)
                    Curve[index++].Decode(node, nsmgr);
            }
        }
    }
}
