/*
 * Holds one decay audiogram, made of a measurement-condition block and a curve of decay points,
 * and copies it, writes it to and reads it from two binary layouts, and reads and writes it as
 * XML. Every operation handles MeasCond first and then walks Curve by index from 0 to Curve.Count,
 * handing each entry to TDecayPoint. The binary streams therefore carry the condition block
 * followed by one point record per collection entry, in collection order. The public constructor
 * attaches no change handler. The internal one passes the handler to MeasCond and gives the
 * collection OnPropertyChanged.
 */
using System.Xml;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class TDecayAudiogram : NoahObjectsCommon
    {
        public TMeasCond MeasCond { get; private set; }

        public NoahObservableCollectionEx<TDecayPoint> Curve { get; private set; }
        
        public TDecayAudiogram()
            : base(null)
        {
            MeasCond = new TMeasCond();
            Curve = new NoahObservableCollectionEx<TDecayPoint>(50, null);
        }

        internal TDecayAudiogram(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
            : base(_propertyChanged)
        {
            MeasCond = new TMeasCond(_propertyChanged);
            Curve = new NoahObservableCollectionEx<TDecayPoint>(50, OnPropertyChanged);
        }

        public void Assign(TDecayAudiogram src)
        {
            InternalAssign(src);
            OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DecayAudiogram"));
        }

        /// <summary>
        /// Copies into the existing point objects rather than replacing them, over this object's
        /// Curve.Count, so src.Curve must hold at least that many entries. No notification is
        /// raised here; Assign adds a single one afterwards.
        /// </summary>
        internal void InternalAssign(TDecayAudiogram src)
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
        /// ret becomes true only when MeasCond encodes successfully and ArrayEncode then sets its
        /// flag. The wrapper name is null because each TDecayPoint writes its own DecayPoints
        /// element. The end element is written on every path so the start and end stay paired, and
        /// ret goes both to EndBegin and back to the caller.
        /// </summary>
        public override bool Encode(NoahXmlWriter stream)
        {
            stream.Begin();
            stream.WriteStartElement("DecayAudiogram");
            bool ret = MeasCond.Encode(stream);
            if (ret)
            {
                bool _autoHeader = false;
                Utils.ArrayEncode<TDecayPoint>(Curve, stream, null, ref _autoHeader);
                ret = _autoHeader;
            }
            stream.WriteEndElement();   // DecayAudiogram
            stream.EndBegin(ret);
            return ret;
        }

        public override void Decode(XmlNode srcnode, System.Xml.XmlNamespaceManager nsmgr)
        {
            if (srcnode == null)
                return;
            MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
            // Each DecayPoints node is decoded into the next existing entry in document order, so
            // the document must hold no more such nodes than Curve has entries. Entries after the
            // last node keep their previous values. A missing AudMeasurementConditions node
            // reaches MeasCond.Decode as null.
            XmlNodeList subnodes = srcnode.SelectNodes("noah:DecayPoints", nsmgr);
            if (subnodes != null)
            {
                int index = 0;
                foreach (XmlNode node in subnodes)
                    Curve[index++].Decode(node, nsmgr);
            }
        }
    }
}
