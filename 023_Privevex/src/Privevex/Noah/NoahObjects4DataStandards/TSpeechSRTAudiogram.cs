/*
 * Holds a speech reception threshold audiogram: a measurement-condition block plus a speech-point
 * curve created with 24. The class handles copying, the two binary layouts and XML. Each method
 * processes MeasCond before the points and then goes through Curve by index up to Curve.Count,
 * with TSpeechPoint doing each entry's work. When built through the internal constructor, the
 * change handler reaches MeasCond, and collection changes go through OnPropertyChanged.
 */
using System.Xml;


namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class TSpeechSRTAudiogram : NoahObjectsCommon
    {
        public TMeasCond MeasCond { get; private set; }

        public NoahObservableCollectionEx<TSpeechPoint> Curve { get; private set; }

        public TSpeechSRTAudiogram()
            : base(null)
        {
            MeasCond = new TMeasCond();
            Curve = new NoahObservableCollectionEx<TSpeechPoint>(24, null);
        }

        internal TSpeechSRTAudiogram(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
            : base(_propertyChanged)
        {
            MeasCond = new TMeasCond(_propertyChanged);
            Curve = new NoahObservableCollectionEx<TSpeechPoint>(24, OnPropertyChanged);
        }

        public void Assign(TSpeechSRTAudiogram src)
        {
            InternalAssign(src);
            OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SpeechSRTAudiogram"));
        }

        /// <summary>
        /// Indexes src.Curve with this object's count, so the source must hold at least as many
        /// points. Point values are overwritten in place, and Assign raises one SpeechSRTAudiogram
        /// notification when done.
        /// </summary>
        internal void InternalAssign(TSpeechSRTAudiogram src)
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
        /// The stream holds the condition block followed by the point records, with no length
        /// prefix. Decode depends on Curve.Count matching what was written.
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
        /// SpeechReceptionPoints is passed as the per-point element name because TSpeechPoint emits
        /// only bare children. ret requires both a successful MeasCond encode and ArrayEncode
        /// setting its flag. The closing element is written on every path, and ret is forwarded to
        /// EndBegin and returned.
        /// </summary>
        public override bool Encode(NoahXmlWriter stream)
        {
            stream.Begin();
            stream.WriteStartElement("SpeechReceptionThresholdAudiogram");
            bool ret = MeasCond.Encode(stream);
            if (ret)
            {
                bool _autoHeader = false;
                Utils.ArrayEncode<TSpeechPoint>(Curve, stream, "SpeechReceptionPoints", ref _autoHeader);
                ret = _autoHeader;
            }
            stream.WriteEndElement();   // SpeechReceptionThresholdAudiogram
            stream.EndBegin(ret);
            return ret;
        }

        public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
        {
            if (srcnode == null)
                return;
            MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
            // Matching nodes decode into Curve[0], Curve[1] and so on in document order. The
            // document may hold at most Curve.Count such nodes, and any remaining entries keep
            // their earlier values.
            XmlNodeList subnodes = srcnode.SelectNodes("noah:SpeechReceptionPoints", nsmgr);
            if (subnodes != null)
            {
                int index = 0;
                foreach (XmlNode node in subnodes)
                    Curve[index++].Decode(node, nsmgr);
            }
        }
    }
}
