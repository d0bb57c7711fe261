/*
 * Holds Stenger test results as a TMeasCond plus a curve of TTonePoint entries, converting both to
 * and from blobs and XML. Every conversion processes MeasCond first and then each curve point in
 * index order.
 */
namespace Privevex.Noah.NoahObjects4DataStandards
{
  public class TStengerAudiogram : NoahObjectsCommon
  {
    public TMeasCond MeasCond { get; private set; }
    /// <summary>
    /// Constructed with 24; all loops run over Curve.Count, so a blob carries exactly that many
    /// points.
    /// </summary>
    public NoahObservableCollectionEx<TTonePoint> Curve { get; private set; }

    public TStengerAudiogram()
      : base(null)
    {
      MeasCond = new TMeasCond();
      Curve = new NoahObservableCollectionEx<TTonePoint>(24, null);
    }
    internal TStengerAudiogram(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
        : base(_propertyChanged)
    {
      MeasCond = new TMeasCond(_propertyChanged);
      Curve = new NoahObservableCollectionEx<TTonePoint>(24, 
        new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged));
    }
    /// <summary>
    /// Copies the conditions and points in place, then raises one change named "StengerAudiogram";
    /// src.Curve needs at least Curve.Count points.
    /// </summary>
    public void Assign(TStengerAudiogram src)
    {
      InternalAssign(src);
      OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("StengerAudiogram"));
    }
    internal void InternalAssign(TStengerAudiogram src)
    {
      MeasCond.InternalAssign(src.MeasCond);
      for (int i = 0; i < Curve.Count; i++)
        Curve[i].InternalAssign(src.Curve[i]);
    }
    /// <summary>
    /// MeasCond comes first, then each TTonePoint in index order; the stream carries no point
    /// count, so the reader and writer must agree on Curve.Count.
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
    public override bool Encode(NoahXmlWriter stream)
    {
      stream.Begin();
      stream.WriteStartElement("StengerAudiogram");
      bool res = MeasCond.Encode(stream);
      if (res)
      {
        bool lres = false;
        // The element name "StengerPoints" is passed to ArrayEncode here; Decode looks for the
        // same name.
        Utils.ArrayEncode(Curve, stream, "StengerPoints", ref lres);
        res = lres;
      }

      stream.WriteEndElement();
      stream.EndBegin(res);
      return res;
    }
    /// <summary>
    /// The n-th StengerPoints node fills Curve[n]; points without a node keep their values, and
    /// there may be no more nodes than Curve.Count.
    /// </summary>
    public override void Decode(System.Xml.XmlNode srcnode, System.Xml.XmlNamespaceManager nsmgr)
    {
      if (srcnode == null)
        return;
      MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
      System.Xml.XmlNodeList records = srcnode.SelectNodes("noah:StengerPoints", nsmgr);
      if (records != null)
      {
        int index = 0;
        foreach (System.Xml.XmlNode node in records)
        {
          Curve[index++].Decode(node, nsmgr);
        }
      }

    }

  }
}
