/*
 * Holds difference-limen-for-intensity results: TDLIPoint carries one stimulus and masking
 * measurement with a status, and TDLIAudiogram combines a TMeasCond with a curve of these points.
 * Each type reads and writes a fixed sequence of shorts through BlobReader/BlobWriter and builds
 * or reads XML elements under fixed names. The audiogram runs every conversion by first passing
 * the stream to MeasCond and then to each point of Curve in index order.
 * NoahObjectsConst.INVALID_SHORT marks an absent value: SetDefault assigns it, XML output omits
 * it, and XML input passes it in place of elements that are missing.
 */
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.NoahObjects4DataStandards
{
  /// <summary>
  /// TDLIPoint
  /// </summary> 
  public class TDLIPoint : NoahObjectsCommon
  {
    private short _Freq1;
    /// <summary>
    /// Frequency
    /// </summary>
    public short Freq1
    {
      get { return _Freq1; }
      // The setters go through the base Set with their names; the bulk paths (SetDefault,
      // InternalAssign, Decode) bypass them and assign fields directly.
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
    /// Resets the five numeric fields to INVALID_SHORT and Status to Normal; because Freq1 is then
    /// invalid, Encode(NoahXmlWriter) returns false for a fresh point.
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
    public TDLIPoint()
      : base(null)
    {
      SetDefault();
    }
    internal TDLIPoint(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
      : base(_propertyChanged)
    {
      SetDefault();
    }
    /// <summary>
    /// InternalAssign copies without the setters, after which one change named "DLIPoint" is
    /// raised.
    /// </summary>
    public void Assign(TDLIPoint src)
    {
      InternalAssign(src);
      OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DLIPoint"));
    }
    internal void InternalAssign(TDLIPoint src)
    {
      _Freq1 = src.Freq1;
      _Intensity1 = src.Intensity1;
      _Freq2 = src.Freq2;
      _Intensity2 = src.Intensity2;
      _ModSize = src.ModSize;
      _Status = src.Status;
    }

    /// <summary>
    /// The layout is six shorts in a fixed order (two frequencies, two levels, ModSize, status);
    /// Encode must write the same order for a blob to round-trip.
    /// </summary>
    public override void Decode(BlobReader br)
    {
      _Freq1 = br.ReadInt16();
      _Intensity1 = br.ReadInt16();
      _Freq2 = br.ReadInt16();
      _Intensity2 = br.ReadInt16();
      _ModSize = br.ReadInt16();
      // The stored short is converted to TPointStatus by TryParseEnum; its return value is
      // ignored.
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
    /// A point is treated as empty, and nothing is written, when Freq1, Intensity1, Freq2 and
    /// Intensity2 are all zero or when Freq1 is INVALID_SHORT. For example, Freq1=1000 with every
    /// other field INVALID_SHORT still writes an element that holds only StimulusFrequency and
    /// status.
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
        stream.WriteStartElement("DifferenceLimenIntensityPoints");
        if (_Freq1 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("StimulusFrequency", _Freq1);
        // Levels and ModSize are kept as multiples of Const.INTENSITY_UNIT and emitted after
        // division by it; frequencies are emitted unchanged.
        if (_Intensity1 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("StimulusLevel", _Intensity1 / (double)Const.INTENSITY_UNIT, 1);
        if (_Freq2 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("MaskingFrequency", _Freq2);
        if (_Intensity2 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("MaskingLevel", _Intensity2 / (double)Const.INTENSITY_UNIT, 1);
        if (_ModSize != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("ModulationSize", _ModSize / (double)Const.INTENSITY_UNIT, 1);
        // Status is omitted when its underlying value is 0.
        if (_Status != 0) stream.WriteElementString("DifferenceLimenIntensityPointStatus", _Status.ToString());
        stream.WriteEndElement();
        res = true;
      }
      return res;
    }
    /// <summary>
    /// A null node returns at once; otherwise every field is reassigned from the matching child
    /// element.
    /// </summary>
    public override void Decode(System.Xml.XmlNode srcnode, System.Xml.XmlNamespaceManager nsmgr)
    {
      if (srcnode == null)
        return;

      // The unit argument pairs each element with its scale: FREQ_UNIT for the two frequencies,
      // and INTENSITY_UNIT for the levels and ModSize.
      _Freq1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusFrequency", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.FREQ_UNIT);
      _Intensity1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusLevel", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.INTENSITY_UNIT);
      _Freq2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingFrequency", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.FREQ_UNIT);
      _Intensity2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingLevel", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.INTENSITY_UNIT);
      _ModSize = NoahXmlReader.getShortElement(srcnode, "noah:ModulationSize", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.INTENSITY_UNIT);
      // Reads the status name that Encode writes with ToString and parses it into TPointStatus.
      Utils.Try2Parse(_Status, NoahXmlReader.getElementData(srcnode, "noah:DifferenceLimenIntensityPointStatus", nsmgr), out _Status);
    }

    /// <summary>
    /// Only Freq1 matters: equal gives 0, an INVALID_SHORT Freq1 on other gives -1, and every other
    /// case gives 1, whatever the size of the difference.
    /// </summary>
    public int CompareTo(TDLIPoint other)
    {
      if (other._Freq1 == _Freq1)
        return 0;
      if (other._Freq1 == NoahObjectsConst.INVALID_SHORT)
        return -1;
      return 1;
    }

  }

  /// <summary>
  /// TDLIAudiogram
  ///   Modulation; level; 
  /// </summary>	
  public class TDLIAudiogram : NoahObjectsCommon
  {
    public TMeasCond MeasCond { get; private set; }
    /// <summary>
    /// Constructed with 24; the blob, assign and decode loops all run over Curve.Count.
    /// </summary>
    public NoahObservableCollectionEx<TDLIPoint> Curve { get; private set; }

    public TDLIAudiogram()
      : base(null)
    {
      MeasCond = new TMeasCond();
      Curve = new NoahObservableCollectionEx<TDLIPoint>(24, null);
    }
    internal TDLIAudiogram(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
      : base(_propertyChanged)
    {
      // The conditions report to the caller's handler, and the points report through this object's
      // OnPropertyChanged.
      MeasCond = new TMeasCond(_propertyChanged);
      Curve = new NoahObservableCollectionEx<TDLIPoint>(24, 
        new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged));
    }
    public void Assign(TDLIAudiogram src)
    {
      InternalAssign(src);
      OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DLIAudiogram"));
    }
    /// <summary>
    /// Copies in place into the existing conditions and points, so src.Curve must be at least as
    /// long as this Curve.
    /// </summary>
    internal void InternalAssign(TDLIAudiogram src)
    {
      MeasCond.InternalAssign(src.MeasCond);
      for (int i = 0; i < Curve.Count; i++)
        Curve[i].InternalAssign(src.Curve[i]);
    }
    /// <summary>
    /// Reads MeasCond, then Curve.Count points of six shorts each; the point count is not in the
    /// stream, so both sides must agree on it.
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
    /// Points are attempted only if MeasCond.Encode returns true; res ends true only when
    /// ArrayEncode also sets lres.
    /// </summary>
    public override bool Encode(NoahXmlWriter stream)
    {
      stream.Begin();
      stream.WriteStartElement("DifferenceLimenIntensity");
      bool res = MeasCond.Encode(stream);
      if (res)
      {
        bool lres = false;
        Utils.ArrayEncode(Curve, stream, null, ref lres);
        res = lres;
      }
      // Always closes DifferenceLimenIntensity before EndBegin is told whether anything was
      // written.
      stream.WriteEndElement();
      stream.EndBegin(res);
      return res;
    }
    /// <summary>
    /// The n-th DifferenceLimenIntensityPoints node is decoded into Curve[n]; extra curve entries
    /// keep their values, and the node count may not exceed Curve.Count.
    /// </summary>
    public override void Decode(System.Xml.XmlNode srcnode, System.Xml.XmlNamespaceManager nsmgr)
    {
      if (srcnode == null)
        return;
      // SelectSingleNode yields null when the conditions element is missing, and that null is
      // passed on to MeasCond.Decode.
      MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
      System.Xml.XmlNodeList records = srcnode.SelectNodes("noah:DifferenceLimenIntensityPoints", nsmgr);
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
