/*
 * Models audiometry records (calibration notes, tone average flags, tone points and four kinds of
 * audiogram) and converts each between a fixed-width binary blob and namespaced XML. Every class
 * derives from NoahObjectsCommon and overrides the same Decode and Encode methods. Containers call
 * those methods on their children in a fixed order, so a blob reads back correctly only if fields
 * are visited in the order they were written. Property setters go through the base Set method,
 * while InternalAssign copies fields directly and Assign adds one notification for the whole
 * object. The XML encoders return whether they wrote any data, and parents fold that into their
 * own result and pass it to EndBegin.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using Privevex.Noah;


namespace Privevex.Noah.NoahObjects4DataStandards
{
	/// <summary>
	/// Holds a timestamp plus a free-text time differential. In the blob it takes a 25-character
	/// date field and a 7-character differential; in XML only the timestamp is written, as
	/// AudiometerLastCalibration. DateTime.MinValue marks an unset timestamp throughout.
	/// </summary>
	[Serializable()]
	public class TNOAHDateAndTime : NoahObjectsCommon
	{
		DateTime _DateAndTime;
		/// <summary>
		/// Kept as read from the blob. The XML methods neither write nor read it, so it survives
		/// only binary round trips.
		/// </summary>
		string _timeDifferential;		

		public DateTime DateAndTime
		{
			get
			{
				return _DateAndTime;
			}
			set
			{
				Set<DateTime>("DateAndTime", ref _DateAndTime, value);
			}
		}

		public string TimeDifferential
		{
			get
			{
				return _timeDifferential;
			}
			set
			{
				Set<string>("TimeDifferential", ref _timeDifferential, value);
			}
		}

		public TNOAHDateAndTime()
			: base(null)
		{
		}

		/// <summary>
		/// Used by parent objects so that changes here report through the parent's handler instead
		/// of a null one.
		/// </summary>
		internal TNOAHDateAndTime(PropertyChangedEventHandler _propertyChanged)
			: base(_propertyChanged)
		{
		}

		/// <summary>
		/// InternalAssign copies fields directly rather than through the property setters, so no
		/// per-property notifications fire. This method then raises one event named for the whole
		/// object.
		/// </summary>
		public void Assign(TNOAHDateAndTime src)
		{
			InternalAssign(src);
			OnPropertyChanged(this, new PropertyChangedEventArgs("NOAHDateAndTime"));
		}

		internal void InternalAssign(TNOAHDateAndTime src)
		{
			_DateAndTime = src.DateAndTime;
			_timeDifferential = src.TimeDifferential;
		}

		public override void Decode(BlobReader br)
		{
			// The date is stored as a string in a 25-character field. A blank field leaves
			// _DateAndTime as it was.
			string ts = br.ReadStringWCharsWithLen(25);
			if (!String.IsNullOrWhiteSpace(ts))
			{
				// Accepts either the explicit millisecond pattern used by Encode or the round-trip
				// "o" pattern, and RoundtripKind keeps the Kind implied by the offset. If neither
				// pattern matches, TryParseExact sets the out field to DateTime.MinValue, so an
				// unreadable date becomes unset rather than throwing.
				DateTime.TryParseExact(ts, new[] { "yyyy-MM-ddTHH:mm:ss.fffK", "o" }, CultureInfo.InvariantCulture,
					DateTimeStyles.RoundtripKind, out _DateAndTime);
			}
			// Read even when the date was blank, which keeps the reader aligned with the
			// 7-character field that Encode always writes.
			_timeDifferential = br.ReadStringWCharsWithLen(7);
		}

		public override void Encode(BlobWriter bw)
		{
			// An unset date is written as an empty string, so the 25-character slot still takes
			// its place in the layout.
			bw.WriteStringWCharsWithLen((_DateAndTime != DateTime.MinValue)
				? _DateAndTime.ToString("yyyy-MM-ddTHH:mm:ss.fffK",CultureInfo.InvariantCulture) : "", 25);
			bw.WriteStringWCharsWithLen(_timeDifferential, 7);

		}

		public override void Decode100(BlobReader br)
		{
			throw new NotImplementedException();
		}

		public override void Encode100(BlobWriter bw)
		{
			throw new NotImplementedException();
		}

		public override bool Encode(NoahXmlWriter stream)
		{
			// Becomes true only when a timestamp is written; TimeDifferential plays no part.
			bool hasdata = false;
			// AudiometerLastCalibration
			if (_DateAndTime != DateTime.MinValue)
			{
				hasdata = true;
				stream.WriteElementString("AudiometerLastCalibration", _DateAndTime.ToString("yyyy-MM-ddTHH:mm:ss.fffK",CultureInfo.InvariantCulture), false);
			}

			return hasdata;
		}

		public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
		{
			if (srcnode == null)
				return;
			// Only the timestamp is read; _timeDifferential keeps whatever value it had.
			_DateAndTime = NoahXmlReader.getDateElement(srcnode, "noah:AudiometerLastCalibration", nsmgr);
		}
	}

	/// <summary>
	/// Audiometer make, serial number, calibration date, test method and reliability. Both
	/// constructors create the TNOAHDateAndTime child, and InternalAssign copies into that instance
	/// rather than replacing it.
	/// </summary>
	[Serializable()]
	public class TMeasurementNotes : NoahObjectsCommon
	{
		/// <summary>
		/// _MakeModel starts empty while the other strings start null. The XML encoder treats both
		/// states as no data.
		/// </summary>
		string _MakeModel=string.Empty;
		string _SerialNo;
		TNOAHDateAndTime _DateOfLastCalibration;
		string _TestMethod;
		string _TestReliability;

		public string MakeModel
		{
			get
			{
				return _MakeModel;
			}
			set
			{
				Set<string>("MakeModel", ref _MakeModel, value);
			}
		}

		public string SerialNo
		{
			get
			{
				return _SerialNo;
			}
			set
			{
				Set<string>("SerialNo", ref _SerialNo, value);
			}
		}

		public TNOAHDateAndTime DateOfLastCalibration
		{
			get
			{
				return _DateOfLastCalibration;
			}
			set
			{
				Set<TNOAHDateAndTime>("DateOfLastCalibration", ref _DateOfLastCalibration, value);
			}
		}

		public string TestMethod
		{
			get
			{
				return _TestMethod;
			}
			set
			{
				Set<string>("TestMethod", ref _TestMethod, value);
			}
		}

		public string TestReliability
		{
			get
			{
				return _TestReliability;
			}
			set
			{
				Set<string>("TestReliability", ref _TestReliability, value);
			}
		}

		public TMeasurementNotes()
			: base(null)
		{
			_DateOfLastCalibration = new TNOAHDateAndTime();
		}
		internal TMeasurementNotes(PropertyChangedEventHandler _propertyChanged)
			: base(_propertyChanged)
		{
			// The child gets the same handler, so its changes reach the same listener.
			_DateOfLastCalibration = new TNOAHDateAndTime(_propertyChanged);
		}

		public void Assign(TMeasurementNotes src)
		{
			InternalAssign(src);
			OnPropertyChanged(this, new PropertyChangedEventArgs("MeasurementNotes"));
		}
		internal void InternalAssign(TMeasurementNotes src)
		{
			_MakeModel = src.MakeModel;
			_SerialNo = src.SerialNo;
			_DateOfLastCalibration.InternalAssign(src.DateOfLastCalibration);
			_TestMethod = src.TestMethod;
			_TestReliability = src.TestReliability;
		}
		/// <summary>
		/// Blob layout, in order: make/model (41 chars), serial number (41), the date block (25 +
		/// 7), test method (41) and test reliability (41). Encode writes the same order, so any
		/// change must be made in both.
		/// </summary>
		public override void Decode(BlobReader br)
		{
			_MakeModel = br.ReadStringWCharsWithLen(41);
			_SerialNo = br.ReadStringWCharsWithLen(41);
			_DateOfLastCalibration.Decode(br);
			_TestMethod = br.ReadStringWCharsWithLen(41);
			_TestReliability = br.ReadStringWCharsWithLen(41);
		}

		public override void Encode(BlobWriter bw)
		{
			bw.WriteStringWCharsWithLen(_MakeModel, 41);
			bw.WriteStringWCharsWithLen(_SerialNo, 41);
			_DateOfLastCalibration.Encode(bw);
			bw.WriteStringWCharsWithLen(_TestMethod, 41);
			bw.WriteStringWCharsWithLen(_TestReliability, 41);

		}

		public override void Decode100(BlobReader br)
		{
			throw new NotImplementedException();
		}

		public override void Encode100(BlobWriter bw)
		{
			throw new NotImplementedException();
		}

		public override bool Encode(NoahXmlWriter stream)
		{
			bool hasdata = false;
			// AudiometerMakeModel
			if (!String.IsNullOrWhiteSpace(_MakeModel))
			{
				stream.WriteElementString("AudiometerMakeModel", _MakeModel, false);
				hasdata = true;
			}

			// AudiometerSerialNumber
			if(!String.IsNullOrWhiteSpace(_SerialNo))
			{
				stream.WriteElementString("AudiometerSerialNumber", _SerialNo, false);
				hasdata = true;
			}

			{
				// The calibration date is encoded between Begin and EndBegin, with EndBegin told
				// whether the child wrote anything. hasdata therefore rises here only for an
				// actual timestamp.
				stream.Begin();
				bool dlc = _DateOfLastCalibration.Encode(stream);
				if (dlc)
				{
					hasdata = true;
				}
				stream.EndBegin(dlc);
			}

			// TestMethod
			if (!String.IsNullOrWhiteSpace(_TestMethod))
			{
				stream.WriteElementString("TestMethod", _TestMethod, false);
				hasdata = true;
			}

			// TestReliability
			if (!String.IsNullOrWhiteSpace(_TestReliability))
			{
				stream.WriteElementString("TestReliability", _TestReliability, false);
				hasdata = true;
			}

			return hasdata;
		}

		public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
		{
			if (srcnode == null)
				return;
			// Each text field is replaced by whatever getElementData returns for its element.
			_MakeModel = NoahXmlReader.getElementData(srcnode, "noah:AudiometerMakeModel", nsmgr);
			_SerialNo = NoahXmlReader.getElementData(srcnode, "noah:AudiometerSerialNumber", nsmgr);
			// The calibration is decoded only when its element exists; otherwise the existing date
			// is left untouched.
			if (srcnode.SelectSingleNode("noah:AudiometerLastCalibration", nsmgr) != null)
			{
				_DateOfLastCalibration.Decode(srcnode, nsmgr);
			}
			_TestMethod = NoahXmlReader.getElementData(srcnode, "noah:TestMethod", nsmgr);
			_TestReliability = NoahXmlReader.getElementData(srcnode, "noah:TestReliability", nsmgr);
		}
	}

	/// <summary>
	/// Four TToneAvg flag sets, two per ear. The blob stores each set as a 16-bit integer, while
	/// XML stores each set flag as its own repeated element carrying the flag's name.
	/// </summary>
	[Serializable()]
	public class TToneAvgCalcValues : NoahObjectsCommon
	{
		TToneAvg _LeftEar1;
		TToneAvg _LeftEar2;
		TToneAvg _RightEar1;
		TToneAvg _RightEar2;

		public TToneAvg LeftEar1
		{
			get
			{
				return _LeftEar1;
			}
			set
			{
				Set<TToneAvg>("LeftEar1", ref _LeftEar1, value);
			}
		}

		public TToneAvg LeftEar2
		{
			get
			{
				return _LeftEar2;
			}
			set
			{
				Set<TToneAvg>("LeftEar2", ref _LeftEar2, value);
			}
		}

		public TToneAvg RightEar1
		{
			get
			{
				return _RightEar1;
			}
			set
			{
				Set<TToneAvg>("RightEar1", ref _RightEar1, value);
			}
		}

		public TToneAvg RightEar2
		{
			get
			{
				return _RightEar2;
			}
			set
			{
				Set<TToneAvg>("RightEar2", ref _RightEar2, value);
			}
		}

		/// <summary>
		/// Called from both constructors so every ear starts at TToneAvg.Unknown. It assigns fields
		/// directly and raises no notifications.
		/// </summary>
		public void SetDefault()
		{
			_LeftEar1 = TToneAvg.Unknown;
			_LeftEar2 = TToneAvg.Unknown;
			_RightEar1 = TToneAvg.Unknown;
			_RightEar2 = TToneAvg.Unknown;
		}

		public TToneAvgCalcValues()
			: base(null)
		{
			SetDefault();
		}

		internal TToneAvgCalcValues(PropertyChangedEventHandler _propertyChanged)
			: base(_propertyChanged)
		{
			SetDefault();
		}

		public void Assign(TToneAvgCalcValues src)
		{
			InternalAssign(src);
			OnPropertyChanged(this, new PropertyChangedEventArgs("ToneAvgCalcValues"));
		}

		internal void InternalAssign(TToneAvgCalcValues src)
		{
			_LeftEar1 = src.LeftEar1;
			_LeftEar2 = src.LeftEar2;
			_RightEar1 = src.RightEar1;
			_RightEar2 = src.RightEar2;
		}

		public override void Decode(BlobReader br)
		{
			// The raw Int16 is cast straight to the enum, so combinations of flags pass through
			// unchanged.
			_LeftEar1 = (TToneAvg)br.ReadInt16();
			_LeftEar2 = (TToneAvg)br.ReadInt16();
			_RightEar1 = (TToneAvg)br.ReadInt16();
			_RightEar2 = (TToneAvg)br.ReadInt16();
		}

		public override void Encode(BlobWriter bw)
		{
			bw.Write((Int16)_LeftEar1);
			bw.Write((Int16)_LeftEar2);
			bw.Write((Int16)_RightEar1);
			bw.Write((Int16)_RightEar2);
		}

		public override void Decode100(BlobReader br)
		{
			throw new NotImplementedException();
		}

		public override void Encode100(BlobWriter bw)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Writes one element for every defined TToneAvg value whose bits are all present in v,
		/// skipping any value equal to zero, with leading underscores trimmed from the name.
		/// Because HasFlag tests bit inclusion, a defined value combining several bits is also
		/// written when all its bits are set. Example: with hypothetical flags A = 1 and B = 2 and
		/// v = 3, two elements are written, one naming A and one naming B.
		/// </summary>
		private bool EnumFlagsToString(NoahXmlWriter stream, string elementname, TToneAvg v)
		{
			bool hasdata = false;
			foreach(TToneAvg vt in Enum.GetValues(typeof(TToneAvg)))
			{
				if(v.HasFlag(vt) && (ushort)vt!=0)
				{
					stream.WriteElementString(elementname, vt.ToString().TrimStart("_".ToCharArray()), false);
					hasdata = true;
				}
			}

			return hasdata;
		}

		/// <summary>
		/// Reverses EnumFlagsToString. For each node, the first TToneAvg value whose
		/// underscore-trimmed name equals the node's text is ORed into the result, which starts
		/// from Unknown. Text matching no name is ignored, and a null list yields Unknown. Example:
		/// nodes naming values 1 and 4 give 5.
		/// </summary>
		private TToneAvg ParseEnumFlags(XmlNodeList nl)
		{
			TToneAvg v = TToneAvg.Unknown;

			if (nl != null)
			{
				foreach (XmlNode node in nl)
				{
					foreach(TToneAvg vt in Enum.GetValues(typeof(TToneAvg)))
					{
						if(node.InnerText == vt.ToString().TrimStart("_".ToCharArray()))
						{
							v = (TToneAvg)((ushort)v | (ushort)vt);
							break;
						}
					}
				}
			}

			return v;
		}

		public override bool Encode(NoahXmlWriter stream)
		{
			bool hasdata = false;

			// An ear is written only when its value is non-zero, and any such ear makes the result
			// true.
			if((ushort)this._LeftEar1 != 0)
			{
				EnumFlagsToString(stream, "LeftEar1", this._LeftEar1);
				hasdata = true;
			}

			if ((ushort)this._LeftEar2 != 0)
			{
				EnumFlagsToString(stream, "LeftEar2", this._LeftEar2);
				hasdata = true;
			}

			if ((ushort)this._RightEar1 != 0)
			{
				EnumFlagsToString(stream, "RightEar1", this._RightEar1);
				hasdata = true;
			}

			if ((ushort)this._RightEar2 != 0)
			{
				EnumFlagsToString(stream, "RightEar2", this._RightEar2);
				hasdata = true;
			}

			return hasdata;
		}

		public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
		{
			if (srcnode == null)
				return;
			// Each ear collects all elements of its name, so repeated elements combine into one
			// flag set. An ear with no elements decodes to Unknown.
			this._LeftEar1 = ParseEnumFlags(srcnode.SelectNodes("noah:LeftEar1", nsmgr));
			this._LeftEar2 = ParseEnumFlags(srcnode.SelectNodes("noah:LeftEar2", nsmgr));
			this._RightEar1 = ParseEnumFlags(srcnode.SelectNodes("noah:RightEar1", nsmgr));
			this._RightEar2 = ParseEnumFlags(srcnode.SelectNodes("noah:RightEar2", nsmgr));
		}
	}

	/// <summary>
	/// One audiogram point: stimulus frequency and level, masking frequency and level, and a
	/// status. Levels are held as integers in tenths, and Constants.UndefInt marks a numeric field
	/// with no value. SetDefault puts every field into that state.
	/// </summary>
	[Serializable()]
	public class TTonePoint : NoahObjectsCommon, IComparable<TTonePoint>
	{
		short _Freq1;
		short _Intensity1;
		short _Freq2;
		short _Intensity2;
		TPointStatus _Status;

		public short Freq1
		{
			get
			{
				return _Freq1;
			}
			set
			{
				Set<short>("Freq1", ref _Freq1, value);
			}
		}

		public short Intensity1
		{
			get
			{
				return _Intensity1;
			}
			set
			{
				Set<short>("Intensity1", ref _Intensity1, value);
			}
		}

		public short Freq2
		{
			get
			{
				return _Freq2;
			}
			set
			{
				Set<short>("Freq2", ref _Freq2, value);
			}
		}

		public short Intensity2
		{
			get
			{
				return _Intensity2;
			}
			set
			{
				Set<short>("Intensity2", ref _Intensity2, value);
			}
		}

		public TPointStatus Status
		{
			get
			{
				return _Status;
			}
			set
			{
				Set<TPointStatus>("Status", ref _Status, value);
			}
		}

		public void SetDefault()
		{
			_Freq1 = Constants.UndefInt;
			_Intensity1 = Constants.UndefInt;
			_Freq2 = Constants.UndefInt;
			_Intensity2 = Constants.UndefInt;
			_Status = TPointStatus.Unknown;
		}

		public TTonePoint()
			: base(null)
		{
			SetDefault();
		}

		internal TTonePoint(PropertyChangedEventHandler _propertyChanged)
			: base(_propertyChanged)
		{
			SetDefault();
		}

		public void Assign(TTonePoint src)
		{
			InternalAssign(src);
			OnPropertyChanged(this, new PropertyChangedEventArgs("TonePoint"));
		}

		internal void InternalAssign(TTonePoint src)
		{
			_Freq1 = src.Freq1;
			_Intensity1 = src.Intensity1;
			_Freq2 = src.Freq2;
			_Intensity2 = src.Intensity2;
			_Status = src.Status;
		}

		/// <summary>
		/// The blob layout is five Int16 values: Freq1, Intensity1, Freq2, Intensity2, then Status.
		/// The status goes through Utils.TryParseEnum rather than a bare cast.
		/// </summary>
		public override void Decode(BlobReader br)
		{
			_Freq1 = br.ReadInt16();
			_Intensity1 = br.ReadInt16();
			_Freq2 = br.ReadInt16();
			_Intensity2 = br.ReadInt16();
			Utils.TryParseEnum(br.ReadInt16(), out _Status);
		}

		public override void Encode(BlobWriter bw)
		{
			bw.Write(_Freq1);
			bw.Write(_Intensity1);
			bw.Write(_Freq2);
			bw.Write(_Intensity2);
			bw.Write((short)_Status);

		}

		/// <summary>
		/// Uses the same five-field layout as Decode, so the two binary formats match for a tone
		/// point.
		/// </summary>
		public override void Decode100(BlobReader br)
		{
			_Freq1 = br.ReadInt16();
			_Intensity1 = br.ReadInt16();
			_Freq2 = br.ReadInt16();
			_Intensity2 = br.ReadInt16();
			Utils.TryParseEnum(br.ReadInt16(), out _Status);
		}

		public override void Encode100(BlobWriter bw)
		{
			bw.Write(_Freq1);
			bw.Write(_Intensity1);
			bw.Write(_Freq2);
			bw.Write(_Intensity2);
			bw.Write((short)_Status);
		}

		public override bool Encode(NoahXmlWriter stream)
		{
			// A point whose four numbers are all zero counts as empty and writes nothing.
			if ((_Freq1 == 0) && (_Intensity1 == 0) && (_Freq2 == 0) && (_Intensity2 == 0))
			{
				return false;
			}

			// The stimulus frequency gates the whole point. When it is undefined, nothing is
			// written and the point reports no data, even if other fields hold values. Each
			// remaining field is then written only if it is defined.
			if (_Freq1 != Constants.UndefInt)
			{
				// StimulusFrequency
				stream.WriteElementString("StimulusFrequency", _Freq1, false);

				// StimulusLevel
				if (_Intensity1 != Constants.UndefInt)
				{
					// Stored tenths are written with one decimal, so 455 becomes 45.5.
					stream.WriteElementString("StimulusLevel", _Intensity1 / 10.0, 1);
				}

				// MaskingFrequency
				if (_Freq2 != Constants.UndefInt)
				{
					stream.WriteElementString("MaskingFrequency", _Freq2, false);
				}

				// MaskingLevel
				if (_Intensity2 != Constants.UndefInt)
				{
					stream.WriteElementString("MaskingLevel", _Intensity2 / 10.0, 1);
				}

				// TonePointStatus
				if (_Status != TPointStatus.Unknown)
				{
					// The status is written by its enum name, which Decode parses back from the
					// same element.
					stream.WriteElementString("TonePointStatus", this._Status.ToString(), false);
				}

				return true;
			}
			else
			{
				return false;
			}
		}

		public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
		{
			if (srcnode == null)
				return;
			_Freq1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusFrequency", nsmgr, Constants.UndefInt, 1);
			// The factor 10 mirrors the division by 10.0 in Encode, bringing levels back to
			// tenths. The UndefInt argument matches the value Encode treats as no data.
			_Intensity1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusLevel", nsmgr, Constants.UndefInt, 10);
			_Freq2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingFrequency", nsmgr, Constants.UndefInt, 1);
			_Intensity2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingLevel", nsmgr, Constants.UndefInt, 10);
			// Utils.Try2Parse receives the current status and the element text, and writes its
			// result back into _Status.
			Utils.Try2Parse(this._Status, NoahXmlReader.getElementData(srcnode, "noah:TonePointStatus", nsmgr), out _Status);
		}

		public int CompareTo(TTonePoint other)
		{
			return (other._Freq1 == _Freq1) ? 0 : (other._Freq1 == Constants.UndefInt) ? -1 : 1;
		}
	}

	/// <summary>
	/// Threshold audiogram: measurement conditions plus a curve of tone points created with 24.
	/// MeasCond and Curve have private setters, so InternalAssign and the decoders update the
	/// existing objects in place.
	/// </summary>
	[Serializable()]
	public class TToneTHRAudiogram : NoahObjectsCommon
	{
		public TMeasCond MeasCond { get; private set; }
		public NoahObservableCollectionEx<TTonePoint> Curve { get; private set; }

		public TToneTHRAudiogram()
			: base(null)
		{
			this.MeasCond = new TMeasCond();
			this.Curve = new NoahObservableCollectionEx<TTonePoint>(24);
		}

		internal TToneTHRAudiogram(PropertyChangedEventHandler _propertyChanged)
			: base(_propertyChanged)
		{
			this.MeasCond = new TMeasCond(_propertyChanged);
			// Curve changes are routed through this object's OnPropertyChanged, while MeasCond
			// receives the handler itself.
			Curve = new NoahObservableCollectionEx<TTonePoint>(24, OnPropertyChanged);
		}

		public void Assign(TToneTHRAudiogram src)
		{
			InternalAssign(src);
			OnPropertyChanged(this, new PropertyChangedEventArgs("ToneTHRAudiogram"));
		}

		internal void InternalAssign(TToneTHRAudiogram src)
		{
			this.MeasCond.InternalAssign(src.MeasCond);
			// Copies point by point up to this curve's Count, reading src.Curve at the same index.
			for (int x = 0; x < Curve.Count; x++)
			{
				Curve[x].InternalAssign(src.Curve[x]);
			}
		}

		/// <summary>
		/// Blob layout is the measurement conditions first, then each point of the curve in index
		/// order. The number of points read equals Curve.Count, so reader and writer depend on
		/// collections of the same size.
		/// </summary>
		public override void Decode(BlobReader br)
		{
			this.MeasCond.Decode(br);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Decode(br);
			}
		}

		public override void Encode(BlobWriter bw)
		{
			this.MeasCond.Encode(bw);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Encode(bw);
			}
		}

		public override void Decode100(BlobReader br)
		{
			this.MeasCond.Decode100(br);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Decode100(br);
			}

		}
		public override void Encode100(BlobWriter bw)
		{
			this.MeasCond.Encode100(bw);
			for (int x = 0; x < Curve.Count; x++)
			{
				Curve[x].Encode100(bw);
			}
		}

		public override bool Encode(NoahXmlWriter stream)
		{
			bool hasdata;
			// The element is bracketed by Begin and EndBegin, and EndBegin receives the final
			// hasdata. This is the same bracket used around nested data elsewhere in this file.
			stream.Begin();
			stream.WriteStartElement("ToneThresholdAudiogram");

			// Tone points are written only when the measurement conditions report data. The result
			// then depends solely on the points, so conditions with no written points give false.
			hasdata = this.MeasCond.Encode(stream);
			if (hasdata)
			{
				bool hasmdata = false;
				Utils.ArrayEncode<TTonePoint>(Curve, stream, "TonePoints", ref hasmdata);
				hasdata = hasmdata;
			}

			stream.WriteEndElement();
			stream.EndBegin(hasdata);
			return hasdata;
		}

		public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
		{
			if (srcnode == null)
				return;
			this.MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
			// Points fill Curve from index 0 in document order. Entries past the number of
			// elements keep their earlier values.
			XmlNodeList nl = srcnode.SelectNodes("noah:TonePoints", nsmgr);
			if (nl != null)
			{
				int i = 0;
				foreach (XmlNode node in nl)
				{
					Curve[i++].Decode(node, nsmgr);
				}
			}
		}
	}

	/// <summary>
	/// Most-comfortable-level audiogram with the same structure and methods as the threshold
	/// audiogram, a 24-point curve, written under MostComfortableLevel.
	/// </summary>
	[Serializable()]
	public class TToneMCLAudiogram : NoahObjectsCommon
	{
		public TMeasCond MeasCond { get; private set; }
		public NoahObservableCollectionEx<TTonePoint> Curve { get; private set; }

		public TToneMCLAudiogram()
			: base(null)
		{
			this.MeasCond = new TMeasCond();
			this.Curve = new NoahObservableCollectionEx<TTonePoint>(24);
		}

		internal TToneMCLAudiogram(PropertyChangedEventHandler _propertyChanged)
			: base(_propertyChanged)
		{
			this.MeasCond = new TMeasCond(_propertyChanged);
			this.Curve = new NoahObservableCollectionEx<TTonePoint>(24, OnPropertyChanged);
		}

		public void Assign(TToneMCLAudiogram src)
		{
			InternalAssign(src);
			OnPropertyChanged(this, new PropertyChangedEventArgs("ToneMCLAudiogram"));
		}

		internal void InternalAssign(TToneMCLAudiogram src)
		{
			this.MeasCond.InternalAssign(src.MeasCond);
			for (int x = 0; x < Curve.Count; x++)
			{
				Curve[x].InternalAssign(src.Curve[x]);
			}
		}

		/// <summary>
		/// The blob layout matches the threshold audiogram: conditions, then Curve.Count points.
		/// </summary>
		public override void Decode(BlobReader br)
		{
			this.MeasCond.Decode(br);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Decode(br);
			}
		}

		public override void Encode(BlobWriter bw)
		{
			this.MeasCond.Encode(bw);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Encode(bw);
			}
		}
		public override void Decode100(BlobReader br)
		{
			this.MeasCond.Decode100(br);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Decode100(br);
			}
		}
		public override void Encode100(BlobWriter bw)
		{
			this.MeasCond.Encode100(bw);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Encode100(bw);
			}
		}

		public override bool Encode(NoahXmlWriter stream)
		{
			bool hasdata;
			stream.Begin();
			stream.WriteStartElement("MostComfortableLevel");

			// As in the threshold audiogram, the conditions gate the points, and the points alone
			// decide the result.
			hasdata = this.MeasCond.Encode(stream);
			if (hasdata)
			{
				bool hasmdata = false;
				Utils.ArrayEncode<TTonePoint>(Curve, stream, "TonePoints", ref hasmdata);
				hasdata = hasmdata;
			}
			stream.WriteEndElement();
			stream.EndBegin(hasdata);
			return hasdata;
		}

		public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
		{
			if (srcnode == null)
				return;
			this.MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
			// Point elements share the TonePoints name with the other tone audiograms; only the
			// enclosing element differs.
			XmlNodeList nl = srcnode.SelectNodes("noah:TonePoints", nsmgr);
			if (nl != null)
			{
				int i = 0;
				foreach (XmlNode node in nl)
				{
					Curve[i++].Decode(node, nsmgr);
				}
			}
		}
	}

	/// <summary>
	/// Uncomfortable-level audiogram, built like the other 24-point tone audiograms and written
	/// under UncomfortableLevel.
	/// </summary>
	[Serializable()]
	public class TToneUCLAudiogram : NoahObjectsCommon
	{
		public TMeasCond MeasCond { get; private set; }
		public NoahObservableCollectionEx<TTonePoint> Curve { get; private set; }

		public TToneUCLAudiogram()
			: base(null)
		{
			this.MeasCond = new TMeasCond();
			this.Curve = new NoahObservableCollectionEx<TTonePoint>(24);
		}

		internal TToneUCLAudiogram(PropertyChangedEventHandler _propertyChanged)
			: base(_propertyChanged)
		{
			this.MeasCond = new TMeasCond(_propertyChanged);
			Curve = new NoahObservableCollectionEx<TTonePoint>(24, OnPropertyChanged);
		}

		public void Assign(TToneUCLAudiogram src)
		{
			InternalAssign(src);
			OnPropertyChanged(this, new PropertyChangedEventArgs("ToneUCLAudiogram"));
		}

		internal void InternalAssign(TToneUCLAudiogram src)
		{
			this.MeasCond.InternalAssign(src.MeasCond);
			for (int x = 0; x < Curve.Count; x++)
			{
				Curve[x].InternalAssign(src.Curve[x]);
			}
		}

		/// <summary>
		/// Takes a most-comfortable-level audiogram as its source. Both types hold a TMeasCond and
		/// a curve created with 24, so conditions and points copy across one for one. No
		/// notification is raised here.
		/// </summary>
		internal void InternalAssign(TToneMCLAudiogram src)
		{
			this.MeasCond.InternalAssign(src.MeasCond);
			for (int x = 0; x < Curve.Count; x++)
			{
				Curve[x].InternalAssign(src.Curve[x]);
			}
		}

		public override void Decode(BlobReader br)
		{
			this.MeasCond.Decode(br);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Decode(br);
			}
		}

		public override void Encode(BlobWriter bw)
		{
			this.MeasCond.Encode(bw);
			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Encode(bw);
			}
		}

		public override void Decode100(BlobReader br)
		{
			this.MeasCond.Decode100(br);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Decode100(br);
			}

		}
		public override void Encode100(BlobWriter bw)
		{
			this.MeasCond.Encode100(bw);
			for (int x = 0; x < Curve.Count; x++)
			{
				Curve[x].Encode100(bw);
			}
		}

		public override bool Encode(NoahXmlWriter stream)
		{
			bool hasdata;
			stream.Begin();
			stream.WriteStartElement("UncomfortableLevel");

			// Measurement Conditions
			hasdata = this.MeasCond.Encode(stream);
			if (hasdata)
			{
				bool hasmdata = false;
				Utils.ArrayEncode(Curve, stream, "TonePoints", ref hasmdata);
				hasdata = hasmdata;
			}
			stream.WriteEndElement();
			stream.EndBegin(hasdata);
			return hasdata;
		}

		public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
		{
			if (srcnode == null)
				return;
			this.MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
			XmlNodeList nl = srcnode.SelectNodes("noah:TonePoints", nsmgr);
			if (nl != null)
			{
				int i = 0;
				foreach (XmlNode node in nl)
				{
					Curve[i++].Decode(node, nsmgr);
				}
			}
		}
	}

	/// <summary>
	/// Balance audiogram whose curve is created with 192 instead of 24. Its blob holds the
	/// conditions followed by Curve.Count points.
	/// </summary>
	[Serializable()]
	public class TABLBAudiogram : NoahObjectsCommon
	{
		public TMeasCond MeasCond { get; private set; }
		public NoahObservableCollectionEx<TTonePoint> Curve { get; private set; }

		public TABLBAudiogram()
			: base(null)
		{
			this.MeasCond = new TMeasCond();
			this.Curve = new NoahObservableCollectionEx<TTonePoint>(192);
		}

		internal TABLBAudiogram(PropertyChangedEventHandler _propertyChanged)
			: base(_propertyChanged)
		{
			this.MeasCond = new TMeasCond(_propertyChanged);
			Curve = new NoahObservableCollectionEx<TTonePoint>(192, OnPropertyChanged);
		}

		public void Assign(TABLBAudiogram src)
		{
			InternalAssign(src);
			OnPropertyChanged(this, new PropertyChangedEventArgs("ABLBAudiogram"));
		}

		internal void InternalAssign(TABLBAudiogram src)
		{
			this.MeasCond.InternalAssign(src.MeasCond);
			for (int x = 0; x < Curve.Count; x++)
			{
				Curve[x].InternalAssign(src.Curve[x]);
			}
		}

		public override void Decode(BlobReader br)
		{
			this.MeasCond.Decode(br);
			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Decode(br);
			}
		}

		public override void Encode(BlobWriter bw)
		{
			this.MeasCond.Encode(bw);
			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Encode(bw);
			}
		}

		public override void Decode100(BlobReader br)
		{
			this.MeasCond.Decode100(br);

			for (int x = 0; x < this.Curve.Count; x++)
			{
				Curve[x].Decode100(br);
			}

		}

		public override void Encode100(BlobWriter bw)
		{
			this.MeasCond.Encode100(bw);
			for (int x = 0; x < Curve.Count; x++)
			{
				Curve[x].Encode100(bw);
			}
		}

		public override bool Encode(NoahXmlWriter stream)
		{
			bool hasdata;
			stream.Begin();
			stream.WriteStartElement("AlternateBinauralLoudnessBalanceAudiogram");

			hasdata = this.MeasCond.Encode(stream);
			if (hasdata)
			{
				bool hasmdata = false;
				// Points use the element name AlternateBinauralLoudnessBalancePoints instead of
				// TonePoints, and Decode selects the same name.
				Utils.ArrayEncode<TTonePoint>(Curve, stream, "AlternateBinauralLoudnessBalancePoints", ref hasmdata);
				hasdata = hasmdata;
			}
			stream.WriteEndElement();
			stream.EndBegin(hasdata);
			return hasdata;
		}

		public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
		{
			if (srcnode == null)
				return;
			this.MeasCond.Decode(srcnode.SelectSingleNode("noah:AudMeasurementConditions", nsmgr), nsmgr);
			// Fills the larger curve from index 0 in document order, as the tone audiograms do.
			XmlNodeList nl = srcnode.SelectNodes("noah:AlternateBinauralLoudnessBalancePoints", nsmgr);
			if (nl != null)
			{
				int i = 0;
				foreach (XmlNode node in nl)
				{
					Curve[i++].Decode(node, nsmgr);
				}
			}
		}
	}
}
