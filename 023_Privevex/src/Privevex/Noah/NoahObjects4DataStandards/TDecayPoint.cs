/*
 * Stores one decay measurement point as six 16-bit values: a stimulus frequency and level, a
 * masking frequency and level, and a start and an end time. Constants.UndefInt marks a value as
 * unset. Both binary pairs (Encode/Decode and Encode100/Decode100) move the six fields in one
 * fixed order. The XML path keeps levels in tenths and times in hundredths. The decay audiogram
 * classes call these members once per curve entry.
 */
using System.Xml;


namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class TDecayPoint : NoahObjectsCommon
    {
        private short _Freq1;
        public short Freq1
        {
            get { return _Freq1; }
            set { Set("Freq1", ref _Freq1, value); }
        }

        private short _Intensity1;
        public short Intensity1
        {
            get { return _Intensity1; }
            set { Set("Intensity1", ref _Intensity1, value); }
        }

        private short _Freq2;
        public short Freq2
        {
            get { return _Freq2; }
            set { Set("Freq2", ref _Freq2, value); }
        }

        private short _Intensity2;
        public short Intensity2
        {
            get { return _Intensity2; }
            set { Set("Intensity2", ref _Intensity2, value); }
        }

        private short _StartTimeSec;
        public short StartTimeSec
        {
            get { return _StartTimeSec; }
            set { Set("StartTimeSec", ref _StartTimeSec, value); }
        }

        private short _EndTimeSec;
        public short EndTimeSec
        {
            get { return _EndTimeSec; }
            set { Set("EndTimeSec", ref _EndTimeSec, value); }
        }

        /// <summary>
        /// Writes the backing fields directly rather than through the Set-based property setters,
        /// so a reset raises no change notification. Both constructors call it, which makes every
        /// new point start fully undefined.
        /// </summary>
        public void SetDefault()
        {
            _Freq1 = Constants.UndefInt;
            _Intensity1 = Constants.UndefInt;
            _Freq2 = Constants.UndefInt;
            _Intensity2 = Constants.UndefInt;
            _StartTimeSec = Constants.UndefInt;
            _EndTimeSec = Constants.UndefInt;
        }

        
        public TDecayPoint()
            : base(null)
        {
            SetDefault();
        }

        internal TDecayPoint(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
            : base(_propertyChanged)
        {
            SetDefault();
        }

        public void Assign(TDecayPoint src)
        {
            InternalAssign(src);
            OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DecayPoint"));
        }

        /// <summary>
        /// Fills the backing fields and bypasses Set, so no per-property notification fires. Assign
        /// follows with a single DecayPoint notification instead.
        /// </summary>
        internal void InternalAssign(TDecayPoint src)
        {
            _Freq1 = src.Freq1;
            _Intensity1 = src.Intensity1;
            _Freq2 = src.Freq2;
            _Intensity2 = src.Intensity2;
            _StartTimeSec = src.StartTimeSec;
            _EndTimeSec = src.EndTimeSec;
        }
        
        /// <summary>
        /// Reads the six Int16 values in exactly the order Encode writes them. Changing the order
        /// in only one of the two methods would shift this field and every later field and point in
        /// the stream.
        /// </summary>
        public override void Decode(BlobReader br)
        {
            _Freq1 = br.ReadInt16();
            _Intensity1 = br.ReadInt16();
            _Freq2 = br.ReadInt16();
            _Intensity2 = br.ReadInt16();
            _StartTimeSec = br.ReadInt16();
            _EndTimeSec = br.ReadInt16();
        }

        public override void Encode(BlobWriter bw)
        {
            bw.Write(_Freq1);
            bw.Write(_Intensity1);
            bw.Write(_Freq2);
            bw.Write(_Intensity2);
            bw.Write(_StartTimeSec);
            bw.Write(_EndTimeSec);
        }

        /// <summary>
        /// Uses the same six-short record as Decode, and Encode100 below writes it back in the same
        /// order.
        /// </summary>
        public override void Decode100(BlobReader br)
        {
            _Freq1 = br.ReadInt16();
            _Intensity1 = br.ReadInt16();
            _Freq2 = br.ReadInt16();
            _Intensity2 = br.ReadInt16();
            _StartTimeSec = br.ReadInt16();
            _EndTimeSec = br.ReadInt16();
        }

        public override void Encode100(BlobWriter bw)
        {
            bw.Write(_Freq1);
            bw.Write(_Intensity1);
            bw.Write(_Freq2);
            bw.Write(_Intensity2);
            bw.Write(_StartTimeSec);
            bw.Write(_EndTimeSec);
        }

        /// <summary>
        /// A point whose two frequencies and two levels are all zero counts as empty and writes
        /// nothing, whatever its times hold. Otherwise output needs a defined Freq1. Without one
        /// the method also writes nothing and returns false, and the caller can use that result to
        /// skip the point.
        /// </summary>
        public override bool Encode(NoahXmlWriter stream)
        {
            if (_Freq1 == 0 && _Intensity1 == 0 && _Freq2 == 0 && _Intensity2 == 0)
                return false;
            if (_Freq1 != Constants.UndefInt)
            {
                stream.WriteStartElement("DecayPoints");
                if (_Freq1 != Constants.UndefInt)
                    stream.WriteElementString("StimulusFrequency", _Freq1, false);
                // Levels are held in tenths and written with one decimal, so a stored 655 becomes
                // 65.5.
                if (_Intensity1 != Constants.UndefInt)
                    stream.WriteElementString("StimulusLevel", _Intensity1 / 10d, 1);
                if (_Freq2 != Constants.UndefInt)
                    stream.WriteElementString("MaskingFrequency", _Freq2, false);
                if (_Intensity2 != Constants.UndefInt)
                    stream.WriteElementString("MaskingLevel", _Intensity2 / 10d, 1);
                // Times are held in hundredths and written with two decimals, so 150 becomes 1.50.
                // An undefined time still produces its element, as 0 with an explanatory XML
                // comment. This means every written point has both StartTime and EndTime.
                if (_StartTimeSec != Constants.UndefInt)
                    stream.WriteElementString("StartTime", _StartTimeSec / 100d, 2);
                else
                {
                    stream.WriteComment("Missing StartTime inserting Zero");
                    stream.WriteElementString("StartTime", 0.0, 2);
                }
                if (_EndTimeSec != Constants.UndefInt)
                    stream.WriteElementString("EndTime", _EndTimeSec / 100d, 2);
                else
                {
                    stream.WriteComment("Missing EndTime inserting Zero");
                    stream.WriteElementString("EndTime", 0.0, 2);
                }
                stream.WriteEndElement();
                return true;
            }
            return false;
        }

        public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
        {
            if (srcnode == null)
                return;
            // An absent element leaves the field at Constants.UndefInt. The last argument of each
            // call pairs with the divisor Encode uses for that element: 1 for frequencies, 10 for
            // levels and 100 for times.
            _Freq1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusFrequency", nsmgr, Constants.UndefInt, 1);
            _Intensity1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusLevel", nsmgr, Constants.UndefInt, 10);
            _Freq2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingFrequency", nsmgr, Constants.UndefInt, 1);
            _Intensity2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingLevel", nsmgr, Constants.UndefInt, 10);
            _StartTimeSec = NoahXmlReader.getShortElement(srcnode, "noah:StartTime", nsmgr, Constants.UndefInt, 100);
            _EndTimeSec = NoahXmlReader.getShortElement(srcnode, "noah:EndTime", nsmgr, Constants.UndefInt, 100);
        }

        /// <summary>
        /// Compares Freq1 only, and only for equality. Equal frequencies give 0 and an undefined
        /// other frequency gives -1. Every other case gives 1, so with this Freq1 at 1000, another
        /// point at 500 and one at 2000 both yield 1.
        /// </summary>
        public int CompareTo(TDecayPoint other)
        {
            if (other._Freq1 == _Freq1)
                return (0);
            else if (other._Freq1 == Constants.UndefInt)
                return (-1);
            else
                return (1);
        }
    }
}
