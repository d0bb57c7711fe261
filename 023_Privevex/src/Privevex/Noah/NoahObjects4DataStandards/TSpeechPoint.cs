/*
 * Stores one speech test point as four 16-bit values: a stimulus level, a masking level, a score
 * and a word count, with Constants.UndefInt marking an unset value. The binary methods move the
 * four fields in one fixed order, and the 100 variants use the identical layout. The XML path
 * keeps levels in tenths and the score in hundredths. CompareTo orders points by the stimulus
 * level alone. Each speech audiogram class in this folder calls these members once per curve
 * entry.
 */
using System;
using System.Xml;


namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class TSpeechPoint : NoahObjectsCommon, IComparable<TSpeechPoint>
    {
        private short _Intensity1;
        public short Intensity1
        {
            get { return _Intensity1; }
            set { Set("Intensity1", ref _Intensity1, value); }
        }

        private short _Intensity2;
        public short Intensity2
        {
            get { return _Intensity2; }
            set { Set("Intensity2", ref _Intensity2, value); }
        }

        private short _ScorePct;
        public short ScorePct
        {
            get { return _ScorePct; }
            set { Set("ScorePct", ref _ScorePct, value); }
        }

        private short _Words;
        public short Words
        {
            get { return _Words; }
            set { Set("Words", ref _Words, value); }
        }

        /// <summary>
        /// Writes the backing fields directly, so resetting fires no change notification. Both
        /// constructors call it, so each new point starts with all four values undefined.
        /// </summary>
        public void SetDefault()
        {
            _Intensity1 = Constants.UndefInt;
            _Intensity2 = Constants.UndefInt;
            _ScorePct = Constants.UndefInt;
            _Words = Constants.UndefInt;
        }

        public TSpeechPoint()
            : base(null)
        {
            SetDefault();
        }

        internal TSpeechPoint(System.ComponentModel.PropertyChangedEventHandler _propertyChanged)
            : base(_propertyChanged)
        {
            SetDefault();
        }

        public void Assign(TSpeechPoint src)
        {
            InternalAssign(src);
            OnPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SpeechPoint"));
        }

        /// <summary>
        /// Bypasses the Set-based setters, so no per-field notification fires. Assign raises one
        /// SpeechPoint notification after the copy.
        /// </summary>
        internal void InternalAssign(TSpeechPoint src)
        {
            _Intensity1 = src.Intensity1;
            _Intensity2 = src.Intensity2;
            _ScorePct = src.ScorePct;
            _Words = src.Words;
        }

        /// <summary>
        /// Reads the four Int16 values in the order Encode writes them. Reordering either method
        /// alone would misalign this point and every record after it.
        /// </summary>
        public override void Decode(BlobReader br)
        {
            _Intensity1 = br.ReadInt16();
            _Intensity2 = br.ReadInt16();
            _ScorePct = br.ReadInt16();
            _Words = br.ReadInt16();
        }

        public override void Encode(BlobWriter bw)
        {
            bw.Write(_Intensity1);
            bw.Write(_Intensity2);
            bw.Write(_ScorePct);
            bw.Write(_Words);
        }

        public override void Decode100(BlobReader br)
        {
            _Intensity1 = br.ReadInt16();
            _Intensity2 = br.ReadInt16();
            _ScorePct = br.ReadInt16();
            _Words = br.ReadInt16();
        }

        public override void Encode100(BlobWriter bw)
        {
            bw.Write(_Intensity1);
            bw.Write(_Intensity2);
            bw.Write(_ScorePct);
            bw.Write(_Words);
        }
        
        /// <summary>
        /// Writes nothing and returns false unless the stimulus level is defined and non-zero, so
        /// an unset or zeroed point is left out. No enclosing element is written; the owning
        /// audiogram supplies the point's element name through ArrayEncode.
        /// </summary>
        public override bool Encode(NoahXmlWriter stream)
        {
            if (_Intensity1 != Constants.UndefInt && _Intensity1 != 0)
            {
                // Levels are held in tenths and written with one decimal, so a stored 655 becomes
                // 65.5.
                stream.WriteElementString("StimulusLevel", _Intensity1 / 10d, 1);
                if (_Intensity2 != Constants.UndefInt)
                    stream.WriteElementString("MaskingLevel", _Intensity2 / 10d, 1);
                // The score is held in hundredths, so 4550 is written as 45.50. An undefined score
                // still emits ScorePercent, as 0 with an XML comment, so every written point has
                // the element.
                if (_ScorePct != Constants.UndefInt)
                    stream.WriteElementString("ScorePercent", _ScorePct / 100d, 2);
                else
                {
                    stream.WriteComment("Missing ScorePct inserting 0");
                    stream.WriteElementString("ScorePercent", 0.0, 2);
                }
                // The word count is written as a plain integer, and only when it is defined.
                if (_Words != Constants.UndefInt)
                    stream.WriteElementString("NumberOfWords", _Words, false);
                return true;
            }
            return false;
        }

        public override void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
        {
            if (srcnode == null)
                return;
            // A missing element leaves the field at Constants.UndefInt. Each scale argument pairs
            // with Encode's divisor: 10 for levels, 100 for the score and 1 for the word count.
            _Intensity1 = NoahXmlReader.getShortElement(srcnode, "noah:StimulusLevel", nsmgr, Constants.UndefInt, 10);
            _Intensity2 = NoahXmlReader.getShortElement(srcnode, "noah:MaskingLevel", nsmgr, Constants.UndefInt, 10);
            _ScorePct = NoahXmlReader.getShortElement(srcnode, "noah:ScorePercent", nsmgr, Constants.UndefInt, 100);
            _Words = NoahXmlReader.getShortElement(srcnode, "noah:NumberOfWords", nsmgr, Constants.UndefInt, 1);
        }

        /// <summary>
        /// Looks only at Intensity1 equality. Equal levels give 0 and an undefined other level
        /// gives -1; anything else gives 1. With this level at 500, other levels of 300 and 700
        /// both return 1.
        /// </summary>
        public int CompareTo(TSpeechPoint other)
        {
            if (other._Intensity1 == this._Intensity1)
                return (0);
            else if (other._Intensity1 == Constants.UndefInt)
                return (-1);
            else
                return (1);
        }
    }
}
