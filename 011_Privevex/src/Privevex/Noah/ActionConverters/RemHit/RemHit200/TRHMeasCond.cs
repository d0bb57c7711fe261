/*
 * Holds the conditions under which a measurement was taken and converts them between a fixed
 * sequence of 16-bit binary values and named XML elements. Enum fields are validated on binary
 * input, and values outside the enum are recorded in a list that the XML Encode writes out as
 * comments. Several fields use sentinels, Port200Constants.ShortUndef or 32769, which the XML
 * Encode omits.
 */
namespace Privevex.Noah.ActionConverters.RemHit.RemHit200
{
    public class TRHMeasCond
    {
        
        public short ManufCode;
        public short DevTypeCode;
        public TSignalType SignalType;
        public TSignalOutput SignalOutput;
        public short SignalLevel;
        public short SignalFreq;
        public TBattType BattType;
        public TBattPill BattPill;
        public ushort BattVoltage;
        public ushort BattImp;
        public short UseRECoupler;
        public TMeasMode MeasMode;
        public TMeasurement Measurement;

        /// <summary>
        /// Collects messages from the enum conversions in the binary Decode. The constructor
        /// creates the list, and the XML Encode reads it without a null check.
        /// </summary>
        System.Collections.Generic.List<string> parseerrors;


        /// <summary>
        /// Reads thirteen 16-bit values, 26 bytes, in the same order Encode writes them.
        /// </summary>
        internal void Decode(Utility.BlobReader br)
        {
            ManufCode = br.ReadInt16();
            DevTypeCode = br.ReadInt16();
            // A code that is not a defined TSignalType becomes Undefined, and the problem is
            // appended to parseerrors instead of throwing.
            SignalType = Utility.Utils.TryParseEnumWithDefault<TSignalType>(br.ReadInt16(), TSignalType.Undefined, ref parseerrors);
            SignalOutput = Utility.Utils.TryParseEnumWithDefault<TSignalOutput>(br.ReadInt16(), TSignalOutput.Undefined, ref parseerrors);
            SignalLevel = br.ReadInt16();
            SignalFreq = br.ReadInt16();
            BattType = Utility.Utils.TryParseEnumWithDefault<TBattType>(br.ReadInt16(), TBattType.Undefined, ref parseerrors);
            BattPill = Utility.Utils.TryParseEnumWithDefault<TBattPill>(br.ReadInt16(), TBattPill.Undefined, ref parseerrors);
            BattVoltage = br.ReadUInt16();
            BattImp = br.ReadUInt16();
            UseRECoupler = br.ReadInt16();
            MeasMode = Utility.Utils.TryParseEnumWithDefault<TMeasMode>(br.ReadInt16(), TMeasMode.Undefined, ref parseerrors);
            Measurement = Utility.Utils.TryParseEnumWithDefault<TMeasurement>(br.ReadInt16(), TMeasurement.Undefined, ref parseerrors);
        }


        /// <summary>
        /// Enums are written as their short values, so unknown codes read earlier are written back
        /// as Undefined.
        /// </summary>
        internal void Encode(Utility.BlobWriter bw)
        {
            bw.Write(ManufCode);
            bw.Write(DevTypeCode);
            bw.Write((short)SignalType);
            bw.Write((short)SignalOutput);
            bw.Write(SignalLevel);
            bw.Write(SignalFreq);
            bw.Write((short)BattType);
            bw.Write((short)BattPill);
            bw.Write(BattVoltage);
            bw.Write(BattImp);
            bw.Write(UseRECoupler);
            bw.Write((short)MeasMode);
            bw.Write((short)Measurement);
        }



        internal bool Encode(Utility.NoahXmlWriter stream)
        {
            stream.Begin();

            stream.WriteElementString("ManufCode", ManufCode, true);
            stream.WriteElementString("DevTypeCode", DevTypeCode, true);


            stream.WriteElementString("SignalType", SignalType.ToString(), false);
            stream.WriteElementString("SignalOutput", SignalOutput.ToString(), false);

            // SignalLevel is kept in tenths: 705 is written as 70.5. The undefined sentinel writes
            // nothing.
            if (SignalLevel != Port200Constants.ShortUndef)
                stream.WriteElementString("SignalLevel", SignalLevel / 10.0, 1);

            stream.WriteElementString("SignalFreq", SignalFreq, true);

            stream.WriteElementString("BattType", BattType.ToString(), false);
            stream.WriteElementString("BattPill", BattPill.ToString(), false);

            // 32769 is the value the constructor gives both battery fields, so untouched battery
            // data produces no element.
            if (BattVoltage != 32769)
                stream.WriteElementString("BattVoltage", BattVoltage, 3);
            if (BattImp != 32769)
                stream.WriteElementString("BattImp", BattImp, 3);

            // Only the value 1 gives Yes; 0, the ShortUndef default and any other value give No.
            stream.WriteElementString("UseRECoupler", UseRECoupler == 1 ? "Yes" : "No", false);

            // MeasMode is omitted when Undefined, while Measurement is written even when it is
            // Undefined.
            if (MeasMode != TMeasMode.Undefined)
                stream.WriteElementString("MeasMode", MeasMode.ToString(), false);

            stream.WriteElementString("Measurement", Measurement.ToString(), false);

            // Conversion problems found during the binary Decode are kept as XML comments so the
            // output records which codes were replaced.
            if (this.parseerrors.Count != 0)
                foreach (var item in this.parseerrors)
                    stream.WriteComment(item);

            // Always passes true, so this block counts as having content even when every field is
            // undefined.
            return stream.EndBegin(true);
        }


        internal void Decode(System.Xml.XmlNode n, System.Xml.XmlNamespaceManager nsmgr)
        {
            if (n == null)
                return;

            // A missing element yields ShortUndef, so absent numeric elements become undefined
            // rather than keeping their earlier values.
            ManufCode = Utility.NoahXmlReader.getShortElement(n, "ManufCode", nsmgr, Port200Constants.ShortUndef, 1);
            DevTypeCode = Utility.NoahXmlReader.getShortElement(n, "DevTypeCode", nsmgr, Port200Constants.ShortUndef, 1);

            // The current value is passed along with the element text and the result is stored
            // back into the same field.
            Utility.Utils.Try2Parse<TSignalType>(SignalType, Utility.NoahXmlReader.getElementData(n, "SignalType", nsmgr), out SignalType);
            Utility.Utils.Try2Parse<TSignalOutput>(SignalOutput, Utility.NoahXmlReader.getElementData(n, "SignalOutput", nsmgr), out SignalOutput);

            SignalLevel = Utility.NoahXmlReader.getShortElement(n, "SignalLevel", nsmgr, Port200Constants.ShortUndef, 10);

            SignalFreq = Utility.NoahXmlReader.getShortElement(n, "SignalFreq", nsmgr, Port200Constants.ShortUndef, 1);

            Utility.Utils.Try2Parse<TBattType>(BattType, Utility.NoahXmlReader.getElementData(n, "BattType", nsmgr), out BattType);
            Utility.Utils.Try2Parse<TBattPill>(BattPill, Utility.NoahXmlReader.getElementData(n, "BattPill", nsmgr), out BattPill);

            // A missing battery element falls back to 32769, the same sentinel the XML Encode
            // skips, so the element stays absent on the next XML Encode.
            BattVoltage = Utility.NoahXmlReader.getUShortElement(n, "BattVoltage", nsmgr, 32769, 1);
            BattImp = Utility.NoahXmlReader.getUShortElement(n, "BattImp", nsmgr, 32769, 1);

            // Encode writes Yes or No. A missing element gives 0, not the -32767 the constructor sets.
            UseRECoupler = Utility.NoahXmlReader.getElementData(n, "UseRECoupler", nsmgr) == "Yes" ? (short)1 : (short)0;

            Utility.Utils.Try2Parse<TMeasMode>(MeasMode, Utility.NoahXmlReader.getElementData(n, "MeasMode", nsmgr), out MeasMode);
            Utility.Utils.Try2Parse<TMeasurement>(Measurement, Utility.NoahXmlReader.getElementData(n, "Measurement", nsmgr), out Measurement);


        }

        /// <summary>
        /// Every field starts at its undefined sentinel, so a condition block that is never decoded
        /// writes only the fields that have no sentinel check in the XML Encode.
        /// </summary>
        public TRHMeasCond()
        {
            ManufCode = Port200Constants.ShortUndef;
            DevTypeCode = Port200Constants.ShortUndef;
            SignalType = TSignalType.Undefined;
            SignalOutput = TSignalOutput.Undefined;
            SignalLevel = Port200Constants.ShortUndef;
            SignalFreq = Port200Constants.ShortUndef;
            BattType = TBattType.Undefined;
            BattPill = TBattPill.Undefined;
            BattVoltage = 32769;
            BattImp = 32769;
            UseRECoupler = Port200Constants.ShortUndef;
            MeasMode = TMeasMode.Undefined;
            Measurement = TMeasurement.Undefined;
            parseerrors = new System.Collections.Generic.List<string>();

        }
    }
}
