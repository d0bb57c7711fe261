/*
 * Holds an uncomfortable-level speech result as a measurement-condition block plus a speech-point
 * collection created with 1. The class supports copying, both binary layouts and XML. Every
 * operation handles MeasCond first, then visits each point by index up to Curve.Count and
 * delegates it to TSpeechPoint. Unlike the sibling audiograms, the internal constructor also
 * replaces every collection entry with a point built on the caller's handler.
 */
using System.Xml;


namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class TSpeechUCLAudiogram : NoahObjectsCommon
    {
        public TMeasCond MeasCond { get; private set; }

        public NoahObservableCollectionEx<TSpeechPoint> Curve { get; private set; }

        public TSpeechUCLAudiogram()
            : base(null)
        {
            MeasCond = new TMeasCond();
            Curve = new NoahObservableCollectionEx<TSpeechPoint>(1, null);
        }
        internal TSpeechUCLAudiogram(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
            : base(_propertyChanged)
        {
            MeasCond = new TMeasCond(_propertyChanged);
            Curve = new NoahObservableCollectionEx<TSpeechPoint>(1, OnPropertyChanged);
            // Overwrites each existing slot with a fresh TSpeechPoint holding _propertyChanged, so
            // each point is connected to the caller's handler directly. Any entry the collection
            // put there is discarded.
            for (var i = 0; i < Curve.Count; i++)
                Curve[i] = new TSpeechPoint(_propertyChanged);
        }

        public void Assign(TSpeechUCLAudiogram src)
        {
            InternalAssign(src);
            OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SpeechUCLAudiogram"));
        }

        /// <summary>
        /// src.Curve must hold at least Curve.Count points. Values are copied into the existing
        /// objects, and Assign then raises one SpeechUCLAudiogram notification.
        /// </summary>
        internal void InternalAssign(TSpeechUCLAudiogram src)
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
        /// MeasCond is written first, then each point record, with no stored count. Decode reads
        /// back the same sequence using this object's Curve.Count.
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
        /// The element name SpeechUncomfortablePoint is given to ArrayEncode because TSpeechPoint
        /// writes no wrapper. If MeasCond fails, no points are attempted and ret stays false. The
        /// element is still closed, and ret goes to EndBegin and to the caller.
        /// </summary>
        public override bool Encode(NoahXmlWriter stream)
        {
            stream.Begin();
            stream.WriteStartElement("SpeechUncomfortableLevel");
            bool ret = MeasCond.Encode(stream);
            if (ret)
            {
                bool _autoHeader = false;
                Utils.ArrayEncode<TSpeechPoint>(Curve, stream, "SpeechUncomfortablePoint", ref _autoHeader);
                ret = _autoHeader;
            }
            stream.WriteEndElement();   // SpeechUncomfortableLevel
            stream.EndBegin(ret);
            return ret;
        }

        public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
        {
            if (srcnode == null)
                return;
            MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
            // Each node fills the next existing entry, starting at Curve[0]. The document
            // therefore must not hold more matching nodes than Curve has entries, and unmatched
            // entries keep their values.
            XmlNodeList subnodes = srcnode.SelectNodes("noah:SpeechUncomfortablePoint", nsmgr);
            if (subnodes != null)
            {
                int index = 0;
                foreach (XmlNode node in subnodes)
                    Curve[index++].Decode(node, nsmgr);
            }
        }
    }
}
