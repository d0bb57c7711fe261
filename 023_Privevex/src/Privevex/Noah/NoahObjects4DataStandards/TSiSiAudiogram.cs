/*
 * Holds short-increment-sensitivity-index results: TSiSiPoint stores one measurement with the
 * number of answers and increments, and TSiSiAudiogram joins a TMeasCond with a curve of these
 * points. Each type converts between its fields, a blob of shorts handled by
 * BlobReader/BlobWriter, and XML built with NoahXmlWriter or read from XmlNode children. The
 * audiogram always processes MeasCond first and then each point of Curve in index order, so the
 * blob and XML layouts depend on that order. Unlike the difference-limen points, these points have
 * no status, and all seven fields use NoahObjectsConst.INVALID_SHORT to mark an absent value.
 */
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.NoahObjects4DataStandards
{
  /// <summary>
	/// TSiSiPoint
	/// </summary>	
  public class TSiSiPoint : NoahObjectsCommon
	{
    private short _Freq1;
    /// <summary>
    /// Frequency
    /// </summary>
    public short Freq1
    {
      get { return _Freq1; }
      // Setters call the base Set with the property name; SetDefault, InternalAssign and the
      // Decode methods assign the backing fields directly.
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
    /// <summary>
    /// Written to XML as NumberOfAnswers without scaling, and read back with FREQ_UNIT like the
    /// frequencies.
    /// </summary>
    private short _NOFHits;
    /// <summary>
    /// NOFHits
    /// </summary>
    public short NOFHits
    {
      get { return _NOFHits; }
      set { this.Set("NOFHits", ref _NOFHits, value); }
    }
    /// <summary>
    /// Written to XML as NumberOfIncrements without scaling, and likewise read with FREQ_UNIT.
    /// </summary>
    private short _NOFIncrements;
    /// <summary>
    /// NOFIncrements
    /// </summary>
    public short NOFIncrements
    {
      get { return _NOFIncrements; }
      set { this.Set("NOFIncrements", ref _NOFIncrements, value); }
    }

    /// <summary>
    /// Sets all seven fields to INVALID_SHORT; both constructors run it, so Encode(NoahXmlWriter)
    /// writes nothing for a new point until Freq1 is set.
    /// </summary>
    public void SetDefault()
    {
      _Freq1 = NoahObjectsConst.INVALID_SHORT;
      _Intensity1 = NoahObjectsConst.INVALID_SHORT;
      _Freq2 = NoahObjectsConst.INVALID_SHORT;
      _Intensity2 = NoahObjectsConst.INVALID_SHORT;
      _ModSize = NoahObjectsConst.INVALID_SHORT;
      _NOFHits = NoahObjectsConst.INVALID_SHORT;
      _NOFIncrements = NoahObjectsConst.INVALID_SHORT;
    }
    public TSiSiPoint()
      : base(null)
    {
      SetDefault();
    }
    internal TSiSiPoint(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
      : base(_propertyChanged)
    {
      SetDefault();
    }
    /// <summary>
    /// Copies with InternalAssign, which skips the setters, and then raises one change named
    /// "SiSiPoint".
    /// </summary>
    public void Assign(TSiSiPoint src)
    {
      InternalAssign(src);
      OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SiSiPoint"));
    }
    internal void InternalAssign(TSiSiPoint src)
    {
      _Freq1 = src.Freq1;
      _Intensity1 = src.Intensity1;
      _Freq2 = src.Freq2;
      _Intensity2 = src.Intensity2;
      _ModSize = src.ModSize;
      _NOFHits = src.NOFHits;
      _NOFIncrements = src.NOFIncrements;
    }

    /// <summary>
    /// Seven shorts in fixed order, with the two counts last; each point in an audiogram blob takes
    /// exactly this many values, so a layout change moves every later point.
    /// </summary>
    public override void Decode(BlobReader br)
    {
      _Freq1 = br.ReadInt16();
      _Intensity1 = br.ReadInt16();
      _Freq2 = br.ReadInt16();
      _Intensity2 = br.ReadInt16();
      _ModSize = br.ReadInt16();
      _NOFHits = br.ReadInt16();
      _NOFIncrements = br.ReadInt16();
    }
    public override void Encode(BlobWriter bw)
    {
      bw.Write(_Freq1);
      bw.Write(_Intensity1);
      bw.Write(_Freq2);
      bw.Write(_Intensity2);
      bw.Write(_ModSize);
      bw.Write(_NOFHits);
      bw.Write(_NOFIncrements);
    }

    /// <summary>
    /// Decode100 and Encode100 use exactly the same seven-short layout as Decode and Encode.
    /// </summary>
    public override void Decode100(BlobReader br)
    {
      _Freq1 = br.ReadInt16();
      _Intensity1 = br.ReadInt16();
      _Freq2 = br.ReadInt16();
      _Intensity2 = br.ReadInt16();
      _ModSize = br.ReadInt16();
      _NOFHits = br.ReadInt16();
      _NOFIncrements = br.ReadInt16();
    }
    public override void Encode100(BlobWriter bw)
    {
      bw.Write(_Freq1);
      bw.Write(_Intensity1);
      bw.Write(_Freq2);
      bw.Write(_Intensity2);
      bw.Write(_ModSize);
      bw.Write(_NOFHits);
      bw.Write(_NOFIncrements);
    }
    /// <summary>
    /// Nothing is written, and false is returned, if the two frequencies and two levels are all
    /// zero or if Freq1 is INVALID_SHORT. A point with those four fields at zero but NOFHits=3 is
    /// still skipped, because the counts are not part of the test.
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
        stream.WriteStartElement("ShortIncrementSensitivityIndexPoints");
        // Freq1 is always valid at this point; the remaining fields are each written only when
        // they are not INVALID_SHORT.
        if (_Freq1 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("StimulusFrequency", _Freq1);
        // Levels and ModSize are divided by Const.INTENSITY_UNIT on output; frequencies and the
        // two counts are written as stored.
        if (_Intensity1 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("StimulusLevel", _Intensity1 / (double)Const.INTENSITY_UNIT, 1);
        if (_Freq2 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("MaskingFrequency", _Freq2);
        if (_Intensity2 != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("MaskingLevel", _Intensity2 / (double)Const.INTENSITY_UNIT, 1);
        if (_ModSize != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("ModulationSize", _ModSize / (double)Const.INTENSITY_UNIT, 1);
        // The counts go out as plain integers, for example NOFHits=7 and NOFIncrements=20, with no
        // unit division.
        if (_NOFHits != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("NumberOfAnswers", _NOFHits);
        if (_NOFIncrements != NoahObjectsConst.INVALID_SHORT) stream.WriteElementString("NumberOfIncrements", _NOFIncrements);
        stream.WriteEndElement();
        res = true;
      }
      return res;
    }
    /// <summary>
    /// Returns without change for a null node; otherwise all seven fields are replaced from child
    /// elements.
    /// </summary>
    public override void Decode(System.Xml.XmlNode srcnode, System.Xml.XmlNamespaceManager nsmgr)
    {
      if (srcnode == null)
        return;

      _Freq1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusFrequency", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.FREQ_UNIT);
      _Intensity1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusLevel", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.INTENSITY_UNIT);
      _Freq2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingFrequency", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.FREQ_UNIT);
      _Intensity2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingLevel", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.INTENSITY_UNIT);
      _ModSize = NoahXmlReader.getShortElement(srcnode, "noah:ModulationSize", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.INTENSITY_UNIT);
      // Both counts are read with FREQ_UNIT, the same scale as the frequencies, which also matches
      // the unscaled way Encode writes them.
      _NOFHits = NoahXmlReader.getShortElement(srcnode, "noah:NumberOfAnswers", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.FREQ_UNIT);
      _NOFIncrements = NoahXmlReader.getShortElement(srcnode, "noah:NumberOfIncrements", nsmgr, NoahObjectsConst.INVALID_SHORT, Const.FREQ_UNIT);
    }

    /// <summary>
    /// Compares Freq1 only: 0 when equal, -1 when other's Freq1 is INVALID_SHORT, otherwise 1.
    /// Comparing 500 against 1000 gives 1 in either direction.
    /// </summary>
    public int CompareTo(TSiSiPoint other)
    {
      if (other._Freq1 == _Freq1)
        return 0;
      if (other._Freq1 == NoahObjectsConst.INVALID_SHORT)
        return -1;
      return 1;
    }

  }

  /// <summary>
	/// TSiSiAudiogram
  ///   Modulation; level; 
	/// </summary>	
  public class TSiSiAudiogram : NoahObjectsCommon
	{
    public TMeasCond MeasCond { get; private set; }
    /// <summary>
    /// Built with 24 as its argument; Curve.Count bounds every loop in this class.
    /// </summary>
    public NoahObservableCollectionEx<TSiSiPoint> Curve { get; private set; }

    public TSiSiAudiogram()
      : base(null)
    {
      MeasCond = new TMeasCond();
      Curve = new NoahObservableCollectionEx<TSiSiPoint>(24, null);
    }
    internal TSiSiAudiogram(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
      : base(_propertyChanged)
    {
      // The conditions are wired to the caller's handler; the curve is wired to this object's
      // OnPropertyChanged.
      MeasCond = new TMeasCond(_propertyChanged);
      Curve = new NoahObservableCollectionEx<TSiSiPoint>(24, 
        new System.ComponentModel.PropertyChangedEventHandler(this.OnPropertyChanged));
    }
    public void Assign(TSiSiAudiogram src)
    {
      InternalAssign(src);
      OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SiSiAudiogram"));
    }
    /// <summary>
    /// Writes into the existing conditions and points instead of replacing them; src.Curve needs at
    /// least Curve.Count entries.
    /// </summary>
    internal void InternalAssign(TSiSiAudiogram src)
    {
      MeasCond.InternalAssign(src.MeasCond);
      for (int i = 0; i < Curve.Count; i++)
        Curve[i].InternalAssign(src.Curve[i]);
    }
    /// <summary>
    /// The blob holds MeasCond, then Curve.Count points of seven shorts each; no count is read, so
    /// the writer's point count must match.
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
    /// Begin and EndBegin bracket the element; points are encoded only after MeasCond.Encode
    /// returns true, and the result then comes from lres.
    /// </summary>
    public override bool Encode(NoahXmlWriter stream)
    {
      stream.Begin();
      stream.WriteStartElement("ShortIncrementSensitivityIndex");
      bool res = MeasCond.Encode(stream);
      if (res)
      {
        bool lres = false;
        Utils.ArrayEncode(Curve, stream, null, ref lres);
        res = lres;
      }
      // The element is closed on every path, and EndBegin then receives res.
      stream.WriteEndElement();

      stream.EndBegin(res);
      return res;
    }
    /// <summary>
    /// Points are filled by position from the ShortIncrementSensitivityIndexPoints nodes; unmatched
    /// curve entries keep old values, and there may not be more nodes than Curve.Count.
    /// </summary>
    public override void Decode(System.Xml.XmlNode srcnode, System.Xml.XmlNamespaceManager nsmgr)
    {
      if (srcnode == null)
        return;
      MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
      // Conditions come from AudMeasurementConditions above; a missing element gives null to
      // MeasCond.Decode.
      System.Xml.XmlNodeList records = srcnode.SelectNodes("noah:ShortIncrementSensitivityIndexPoints", nsmgr);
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
