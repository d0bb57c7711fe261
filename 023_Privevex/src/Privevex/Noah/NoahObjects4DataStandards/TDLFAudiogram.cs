/*
 * Holds difference-limen-for-frequency results: TDLFPoint stores one stimulus and masking
 * measurement, and TDLFAudiogram pairs a TMeasCond with a curve of such points. Both types convert
 * between their fields, a blob of shorts read and written through BlobReader/BlobWriter, and XML
 * written through NoahXmlWriter and read by XmlNode lookups. The audiogram drives each conversion:
 * it hands the stream to MeasCond first and then loops over Curve, so each point reads or writes
 * its own slice in turn. Absent values are carried as NoahObjectsConst.INVALID_SHORT, which
 * SetDefault assigns and XML encoding skips.
 */
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.NoahObjects4DataStandards
{
  /// <summary>
  /// TDLFPoint
  /// </summary> 
  public class TDLFPoint : NoahObjectsCommon
  {
    private short _Freq1;
    /// <summary>
    /// Frequency
    /// </summary>
    public short Freq1
    {
      get { return _Freq1; }
      // Each setter passes its property name to the base Set, while SetDefault, InternalAssign and
      // every Decode write the backing fields directly.
      set { this.Set("Freq1", ref _Freq1, value); }
    }
    private short _Intensity1;
    /// <summary>
    /// dBHL
    /// </summary>
    public short Intensity1
    {
      get { return _Intensity1; }
      set { this.Set("Intensity1", ref _Intensity1, value); }
    }
    private short _Freq2;
    /// <summary>
    /// Frequency
    /// </summary>
    public short Freq2
    {
      get { return _Freq2; }
      set { this.Set("Freq2", ref _Freq2, value); }
    }
    private short _Intensity2;
    /// <summary>
    /// dBHL
    /// </summary>
    public short Intensity2
    {
      get { return _Intensity2; }
      set { this.Set("Intensity2", ref _Intensity2, value); }
    }
    /// <summary>
    /// In XML, ModSize is scaled like the levels: it is divided by Const.INTENSITY_UNIT when
    /// written and read back with INTENSITY_UNIT.
    /// </summary>
    private short _ModSize;
    /// <summary>
    /// ModSize in % div 10
    /// </summary>
    public short ModSize
    {
      get { return _ModSize; }
      set { this.Set("ModSize", ref _ModSize, value); }
    }
    private TPointStatus _Status;
    /// <summary>
    /// TPointStatus
    /// </summary>
    public TPointStatus Status
    {
      get { return _Status; }
      set { this.Set("Status", ref _Status, value); }
    }

    /// <summary>
    /// Both constructors call this, so a new point has Freq1 at INVALID_SHORT and produces no XML
    /// element until Freq1 gets another value.
    /// </summary>
    public void SetDefault()
    {
      _Freq1 = NoahObjectsConst.INVALID_SHORT;
      _Intensity1 = NoahObjectsConst.INVALID_SHORT;
      _Freq2 = NoahObjectsConst.INVALID_SHORT;
      _Intensity2 = NoahObjectsConst.INVALID_SHORT;
      _ModSize = NoahObjectsConst.INVALID_SHORT;
      _Status = TPointStatus.Normal;
    }
    public TDLFPoint()
      : base(null)
    {
      SetDefault();
    }
    internal TDLFPoint(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
      : base(_propertyChanged)
    {
      SetDefault();
    }
    /// <summary>
    /// Copies src through the fields rather than the setters, then raises a single change named
    /// "DLFPoint" for the whole point.
    /// </summary>
    public void Assign(TDLFPoint src)
    {
      InternalAssign(src);
      OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DLFPoint"));
    }
    internal void InternalAssign(TDLFPoint src)
    {
      _Freq1 = src.Freq1;
      _Intensity1 = src.Intensity1;
      _Freq2 = src.Freq2;
      _Intensity2 = src.Intensity2;
      _ModSize = src.ModSize;
      _Status = src.Status;
    }

    /// <summary>
    /// Reads six shorts in the order Encode writes them; changing that order or count shifts every
    /// later point in an audiogram blob.
    /// </summary>
    public override void Decode(BlobReader br)
    {
      _Freq1 = br.ReadInt16();
      _Intensity1 = br.ReadInt16();
      _Freq2 = br.ReadInt16();
      _Intensity2 = br.ReadInt16();
      _ModSize = br.ReadInt16();
      // Status travels as a short and is mapped back to TPointStatus; the parse result is not
      // checked.
      Utils.TryParseEnum(br.ReadInt16(), out _Status);
    }
    public override void Encode(BlobWriter bw)
    {
      bw.Write(_Freq1);
      bw.Write(_Intensity1);
      bw.Write(_Freq2);
      bw.Write(_Intensity2);
      bw.Write(_ModSize);
      bw.Write((short)_Status);
    }

    public override void Decode100(BlobReader br)
    {
      _Freq1 = br.ReadInt16();
      _Intensity1 = br.ReadInt16();
      _Freq2 = br.ReadInt16();
      _Intensity2 = br.ReadInt16();
      _ModSize = br.ReadInt16();
      Utils.TryParseEnum(br.ReadInt16(), out _Status);
    }
    public override void Encode100(BlobWriter bw)
    {
      bw.Write(_Freq1);
      bw.Write(_Intensity1);
      bw.Write(_Freq2);
      bw.Write(_Intensity2);
      bw.Write(_ModSize);
      bw.Write((short)_Status);
    }
    /// <summary>
    /// Returns false and writes nothing when the point counts as empty: all four frequency and
    /// level fields are zero, or Freq1 is INVALID_SHORT. For example, Freq1=0, Intensity1=0,
    /// Freq2=0, Intensity2=0 with ModSize=5 is still skipped.
    /// </summary>
    public override bool Encode(NoahXmlWriter stream)
    {
      bool res;
      if ((_Freq1 == 0) && (_Intensity1 == 0) && (_Freq2 == 0) && (_Intensity2 == 0))
        res = false;
      else if (_Freq1 == NoahObjectsConst.INVALID_SHORT)
        res = false;
      else
      {
        stream.WriteStartElement("DifferenceLimenFrequencyPoints");
        // Freq1 always passes this test here, because an invalid Freq1 returned false above; each
        // other field is written only when it is not INVALID_SHORT.
        if (_Freq1 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("StimulusFrequency", _Freq1);
        // Levels are stored as multiples of Const.INTENSITY_UNIT and written divided by it, while
        // frequencies are written as stored.
        if (_Intensity1 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("StimulusLevel", _Intensity1 / (double)Const.INTENSITY_UNIT, 1);
        if (_Freq2 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("MaskingFrequency", _Freq2);
        if (_Intensity2 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("MaskingLevel", _Intensity2 / (double)Const.INTENSITY_UNIT, 1);
        if (_ModSize != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("ModulationSize", _ModSize / (double)Const.INTENSITY_UNIT, 1);
        // Status is written for every point that passes the empty check, including the Normal
        // value that SetDefault sets.
        stream.WriteElementString("DifferenceLimenFrequencyPointStatus", _Status.ToString());
        stream.WriteEndElement();
        res = true;
      }
      return res;
    }
    public override void Decode(System.Xml.XmlNode srcnode, System.Xml.XmlNamespaceManager nsmgr)
    {
      if (srcnode == null)
        return;

      // Each field passes INVALID_SHORT, the marker Encode skips, together with its unit:
      // FREQ_UNIT for frequencies and INTENSITY_UNIT for levels and ModSize.
      _Freq1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusFrequency", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.FREQ_UNIT);
      _Intensity1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusLevel", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.INTENSITY_UNIT);
      _Freq2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingFrequency", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.FREQ_UNIT);
      _Intensity2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingLevel", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.INTENSITY_UNIT);
      _ModSize = NoahXmlReader.getShortElement(srcnode, "noah:ModulationSize", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.INTENSITY_UNIT);
      Utils.Try2Parse(_Status, NoahXmlReader.getElementData(srcnode, "noah:DifferenceLimenFrequencyPointStatus", nsmgr), out _Status);
    }

    /// <summary>
    /// Looks only at Freq1: equal values give 0, INVALID_SHORT in other gives -1, and any other
    /// difference gives 1. With this at 1000, another point at 500 or at 2000 gives 1 in both
    /// cases.
    /// </summary>
    public int CompareTo(TDLFPoint other)
    {
      if (other._Freq1 == _Freq1)
        return 0;
      if (other._Freq1 == NoahObjectsConst.INVALID_SHORT)
        return -1;
      return 1;
    }

  }

  /// <summary>
  /// TDLFAudiogram
  ///   Modulation; level; 
  /// </summary>	
  public class TDLFAudiogram : NoahObjectsCommon
  {
    public TMeasCond MeasCond { get; private set; }
    /// <summary>
    /// Created with 24 as its argument. Every loop below runs over Curve.Count, so that count fixes
    /// how many points a blob holds.
    /// </summary>
    public NoahObservableCollectionEx<TDLFPoint> Curve { get; private set; }

    public TDLFAudiogram()
      : base(null)
    {
      MeasCond = new TMeasCond();
      Curve = new NoahObservableCollectionEx<TDLFPoint>(24, null);
    }
    /// <summary>
    /// MeasCond is given the caller's handler directly, while the curve reports through this
    /// object's OnPropertyChanged.
    /// </summary>
    internal TDLFAudiogram(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
      : base(_propertyChanged)
    {
      MeasCond = new TMeasCond(_propertyChanged);
      Curve = new NoahObservableCollectionEx<TDLFPoint>(24, 
        new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged));
    }
    public void Assign(TDLFAudiogram src)
    {
      InternalAssign(src);
      OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DLFAudiogram"));
    }
    /// <summary>
    /// src must hold at least Curve.Count points, because each index of this curve is copied from
    /// the same index of src.Curve.
    /// </summary>
    internal void InternalAssign(TDLFAudiogram src)
    {
      MeasCond.InternalAssign(src.MeasCond);
      for (int i = 0; i < Curve.Count; i++)
        Curve[i].InternalAssign(src.Curve[i]);
    }
    /// <summary>
    /// The blob is MeasCond followed by Curve.Count points of six shorts each; this loop reads no
    /// count, so reader and writer must hold the same number of points.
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
    /// Points are written only when MeasCond.Encode returns true, and the result is true only if
    /// ArrayEncode then sets lres.
    /// </summary>
    public override bool Encode(NoahXmlWriter stream)
    {
      stream.Begin();
      stream.WriteStartElement("DifferenceLimenFrequency");
      bool res = MeasCond.Encode(stream);
      if (res)
      {
        bool lres = false;
        Utils.ArrayEncode(Curve, stream, null, ref lres);
        res = lres;
      }
      // The end element is written on every path, so it always pairs with the start element;
      // EndBegin then receives the final result, closing the Begin above.
      stream.WriteEndElement();

      stream.EndBegin(res);
      return res;
    }
    /// <summary>
    /// Conditions are decoded first, then points by position, so the n-th
    /// DifferenceLimenFrequencyPoints node fills Curve[n]. Points without a node keep their earlier
    /// values, and the document may hold no more point nodes than Curve.Count.
    /// </summary>
    public override void Decode(System.Xml.XmlNode srcnode, System.Xml.XmlNamespaceManager nsmgr)
    {
      if (srcnode == null)
        return;
      MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
      System.Xml.XmlNodeList records = srcnode.SelectNodes("noah:DifferenceLimenFrequencyPoints", nsmgr);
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
