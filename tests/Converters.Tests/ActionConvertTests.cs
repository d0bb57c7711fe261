/*
 * Drives the action converters through ActionConvert, using a fixed list of data type codes and
 * the formats each one allows. Binary records start as the empty record the converter writes for a
 * childless root element. Tests then overwrite 16-bit fields at byte offsets worked out from the
 * record layout. Most tests convert to XML and back, then compare the bytes or check chosen XML
 * values. Other tests check the converter list, reloading the host from another folder, and
 * refusal of unknown data types or formats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using PRIVEVEX.Noah.CommonUtil;
using Xunit;

namespace Converters.Tests
{
    /// <summary>
    /// The converters of NoahActionConverters.dll as the host in CommonUtil finds and calls them.
    /// </summary>
    public class ActionConvertTests
    {
        /// <summary>
        /// Every Convert call passes this list. A format not listed for a code has no route, and
        /// the call returns null. Between two listed formats the host may pass through 500, as with
        /// 200 to 501 for code 3.
        /// </summary>
        private static readonly List<CDataType> DataTypes = new List<CDataType>
        {
            new CDataType { Code = 1, Formats = new short[] { 500, 502 } },
            new CDataType { Code = 3, Formats = new short[] { 200, 500, 501 } },
            new CDataType { Code = 4, Formats = new short[] { 100, 500 } },
            new CDataType { Code = 5, Formats = new short[] { 100, 500 } },
            new CDataType { Code = 15, Formats = new short[] { 500, 501 } },
            new CDataType { Code = 129, Formats = new short[] { 100, 500 } },
            new CDataType { Code = 131, Formats = new short[] { 100, 500 } },
            new CDataType { Code = 133, Formats = new short[] { 100, 500 } },
        };

        private static byte[] Convert(short dataType, short from, short to, byte[] data)
        {
            return ActionConvert.Convert(DataTypes, dataType, from, to, data);
        }

        private static XDocument Xml(byte[] data)
        {
            // The stream is disposed once Load has read it.
            using (var stream = new MemoryStream(data))
                return XDocument.Load(stream);
        }

        /// <summary>A record of all-undefined values, as the converter writes it for an empty document.</summary>
        private static byte[] EmptyRecord(short dataType, short format)
        {
            // The root element has no children, so the record's size comes from the format alone.
            // Tests write into this base with Put, and its length fixes the offsets they use.
            return Convert(dataType, 500, format, Encoding.UTF8.GetBytes("<RemHit/>"));
        }

        /// <summary>A fixed-width text field padded with NULs.</summary>
        private static byte[] Text(string text, int width)
        {
            // PadRight never shortens, so a text longer than width gives more than width bytes and
            // callers pass short strings.
            return Encoding.ASCII.GetBytes(text.PadRight(width, '\0'));
        }

        /// <summary>Writes the 16-bit values from the byte offset on.</summary>
        private static byte[] Put(byte[] record, int offset, params short[] values)
        {
            // BinaryWriter writes little-endian shorts into the array in place, so the returned
            // record is the same array. A MemoryStream over a fixed array cannot grow, so a write
            // past the end throws instead of growing the record.
            var writer = new BinaryWriter(new MemoryStream(record));
            writer.Seek(offset, SeekOrigin.Begin);
            foreach (short value in values)
                writer.Write(value);
            return record;
        }

        // TRHMeasCond: ManufCode, DevTypeCode, SignalType, SignalOutput, SignalLevel, SignalFreq, BattType, BattPill,
        // BattVoltage, BattImp, UseRECoupler, MeasMode, Measurement; then Freq, Input, Output per point.
        private static readonly short[] MeasuredCurve = { 12, 34, -32767, -32767, 650, 1000, -32767, -32767, 1300, 5, 1, -32767, -32767,
            250, 600, 755, 500, 650, 802 };

        [Fact]
        public void HostListsTheConvertersOfTheAttributes()
        {
            var converters = ActionConvert.GetActionConverters(true);

            // Only entries under the one ProgID are counted, so converters from any other source
            // do not change the expected 48.
            Assert.Equal(48, converters.Count(c => c.ProgID == "Privevex.Noah.ActionConverters.ConvertAction"));
            Assert.Contains(converters, c => c.DataType == 16 && c.FromDataFmt == 501 && c.ToDataFmt == 500 && !c.isCOMConverter);
            Assert.Equal(500, ActionConvert.ConvertionToXMLExists(5));
            Assert.Equal(0, ActionConvert.ConvertionToXMLExists(1));
        }

        [Fact]
        public void HostReloadReachesActionConvert()
        {
            // The host is a singleton, so its current folder is saved and reloaded in finally.
            // Otherwise every later test would see no converters.
            var host = global::CommonUtil.ActionConverterHost.Instance;
            string folder = host.ConverterFolder;
            string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // Listing before the swap means the empty result afterwards follows a list already
            // loaded from the real folder, which shows the reload reaches ActionConvert.
            ActionConvert.GetActionConverters(true);
            try
            {
                host.Load(empty);
                Assert.Empty(ActionConvert.GetActionConverters(true));
            }
            finally
            {
                host.Load(folder);
                // Delete without the recursive flag only works because loading leaves the
                // temporary folder empty.
                Directory.Delete(empty);
            }
        }

        [Fact]
        public void Audiogram500To502AndBack()
        {
            const string ns500 = "http://www.privevex.com/Measurement/Audiogram/500";
            string audiogram = "<Audiogram xmlns='" + ns500 + "' Version='500'><ToneThresholdAudiogram><TonePoints>"
                + "<StimulusFrequency>1000</StimulusFrequency><StimulusLevel>35.0</StimulusLevel><TonePointStatus>Normal</TonePointStatus>"
                + "</TonePoints></ToneThresholdAudiogram><MCLSPL><StimulusLevel>60.0</StimulusLevel></MCLSPL></Audiogram>";

            // Going from 500 to 502 changes the namespace and Version, and MCLSPL gains one
            // AdditionalStimulusLevel of "0" for its single level.
            XDocument doc502 = Xml(Convert(1, 500, 502, Encoding.UTF8.GetBytes(audiogram)));
            XNamespace ns502 = "http://www.privevex.com/Measurement/Audiogram/502";
            Assert.Equal(ns502 + "Audiogram", doc502.Root.Name);
            Assert.Equal("502", (string)doc502.Root.Attribute("Version"));
            Assert.Equal(new[] { "0" }, doc502.Root.Element(ns502 + "MCLSPL").Elements(ns502 + "AdditionalStimulusLevel").Select(e => e.Value));

            // Going back to 500 restores the version, keeps the tone point's level and drops every
            // AdditionalStimulusLevel.
            XDocument doc500 = Xml(Convert(1, 502, 500, Encoding.UTF8.GetBytes(doc502.ToString())));
            XNamespace ns = ns500;
            Assert.Equal("500", (string)doc500.Root.Attribute("Version"));
            Assert.Equal("35.0", (string)doc500.Root.Element(ns + "ToneThresholdAudiogram").Element(ns + "TonePoints").Element(ns + "StimulusLevel"));
            Assert.Empty(doc500.Descendants(ns + "AdditionalStimulusLevel"));
        }

        [Fact]
        public void Audiogram502StimulusFoldsIntoThePoint()
        {
            const string ns502 = "http://www.privevex.com/Measurement/Audiogram/502";
            string audiogram = "<Audiogram xmlns='" + ns502 + "' Version='502'><TonePoints><StimulusLevel>35.0</StimulusLevel>"
                + "<TonePointStatus>Normal</TonePointStatus><Stimulus><AdditionalStimulusLevel>40.0</AdditionalStimulusLevel>"
                + "<AdditionalMaskingLevel>20.0</AdditionalMaskingLevel><AdditionalMaskingPointStatus>Masked</AdditionalMaskingPointStatus>"
                + "</Stimulus></TonePoints></Audiogram>";

            XDocument doc500 = Xml(Convert(1, 502, 500, Encoding.UTF8.GetBytes(audiogram)));

            XNamespace ns = "http://www.privevex.com/Measurement/Audiogram/500";
            // The point's children come out as exactly the three Stimulus values, in order. The
            // point's own 35.0 level and Normal status are not among the 500 output's children.
            Assert.Equal(new[] { "40.0", "20.0", "Masked" }, doc500.Root.Element(ns + "TonePoints").Elements().Select(e => e.Value));
        }

        [Fact]
        public void Hit100To500To100GivesTheSameRecord()
        {
            // Condition values go at the start of the record. The second Put goes 2 * 1040 + 4 *
            // 1064 = 6336 bytes before the end, writing the same 13 condition values, then 50 and
            // two samples, 653 and 702.
            byte[] record = Put(EmptyRecord(5, 100), 0, MeasuredCurve);
            // The first attack/release measurement (condition, LevelStep, 256 attack samples and three scalars, the same for
            // release: 1064 bytes each of four) comes before the two induction-coil measurements of 1040 bytes.
            Put(record, record.Length - 2 * 1040 - 4 * 1064, MeasuredCurve.Take(13).Concat(new short[] { 50, 653, 702 }).ToArray());

            byte[] xml = Convert(5, 100, 500, record);
            // Values are stored in tenths: 650 reads back as "65.0". The first OutputCurve holds
            // only the two samples written second (65.3 and 70.2), not the 755 and 802 written at
            // the start.
            Assert.Equal("65.0", (string)Xml(xml).Descendants("SignalLevel").First());
            Assert.Equal(new[] { "65.3", "70.2" }, Xml(xml).Descendants("OutputCurve").First().Elements("Output").Select(o => (string)o));

            // Byte equality means every field left at its empty value must also survive the trip
            // to XML and back.
            Assert.Equal(record, Convert(5, 500, 100, xml));
        }

        [Fact]
        public void Rem200To500To200KeepsTheMeasurement()
        {
            // RemData200: three target curves (9 + 24 * 2 shorts and a 51-byte rule name) come before REUR.
            byte[] record = Put(EmptyRecord(3, 200), 3 * (18 + 96 + 51), MeasuredCurve);
            // The first aided curve (REAR) comes after REUR, REOR and five REIR curves of 13 + 169 * 3 shorts.
            Put(record, 3 * (18 + 96 + 51) + 7 * 1040, MeasuredCurve);

            // REUR starts at 3 * 165 = 495 bytes, and REAR at 495 + 7 * 1040 = 7775, where 1040 =
            // (13 + 169 * 3) * 2.
            byte[] xml = Convert(3, 200, 500, record);
            // The eleventh value, UseRECoupler = 1, appears as "Yes", and only one such element
            // sits under FreqResult_REUR.
            Assert.Equal("Yes", (string)Xml(xml).Descendants("FreqResult_REUR").Descendants("UseRECoupler").Single());

            Assert.Equal(record, Convert(3, 500, 200, xml));
        }

        [Fact]
        public void Rem100To500To100KeepsTheTargetCurve()
        {
            // The first target curve: ManufCode, DevTypeCode, FittingRule, HIType, VentDiam, VentLen, ResGain,
            // CouplerType, SignalLevel, then Freq and Gain per point.
            byte[] record = Put(EmptyRecord(4, 100), 0, 12, 34, -32767, -32767, 20, 150, 55, -32767, 650, 250, 105, 500, 120);

            byte[] xml = Convert(4, 100, 500, record);
            // The gains 105 and 120 come out in tenths as "10.5" and "12.0".
            Assert.Equal(new[] { "10.5", "12.0" }, Xml(xml).Descendants("Target").Elements("Target").Select(t => (string)t.Element("Gain")));

            Assert.Equal(record, Convert(4, 500, 100, xml));
        }

        [Fact]
        public void Rem500To501To500KeepsTheUnaidedCurve()
        {
            // Formats 200, 500, 501: the host converts 200 to 501 by way of 500.
            byte[] xml501 = Convert(3, 200, 501, Put(EmptyRecord(3, 200), 3 * (18 + 96 + 51), MeasuredCurve));
            // Only the REUR curve was filled, so it becomes the Unaided data, with its frequencies
            // 250 and 500 kept as written.
            XNamespace ns = "http://www.privevex.com/Measurement/RealEar/501";
            XElement unaided = Xml(xml501).Root.Element(ns + "RealEarData").Element(ns + "Unaided");
            Assert.Equal(new[] { "250", "500" }, unaided.Elements(ns + "Points").Select(p => (string)p.Element(ns + "Frequency")));

            XElement back = Xml(Convert(3, 501, 500, xml501)).Descendants("FreqResult_REUR").Single();
            // Converting back to 500 gives the REUR outputs 755 and 802 as "75.5" and "80.2" and
            // keeps the signal level, so no values were lost in 501.
            Assert.Equal(new[] { "75.5", "80.2" }, back.Elements("Pt").Select(p => (string)p.Element("Output")));
            Assert.Equal("65.0", (string)back.Descendants("SignalLevel").Single());
        }

        [Fact]
        public void HearingInstrumentFit100To500To100GivesTheSameRecord()
        {
            // The 23-byte record is eight date digits and a NUL, then bytes 1 to 11 and 9, 8, 7,
            // so the bytes after the date must round-trip too.
            byte[] record = Encoding.ASCII.GetBytes("20150307\0").Concat(Enumerable.Range(1, 11).Select(i => (byte)i)).Concat(new byte[] { 9, 8, 7 }).ToArray();

            byte[] xml = Convert(131, 100, 500, record);
            // The eight digits are written to XML as year-month-day with hyphens.
            Assert.Equal("2015-03-07", (string)Xml(xml).Root.Element("DateOfAudiogram"));

            Assert.Equal(record, Convert(131, 500, 100, xml));
        }

        [Fact]
        public void HearingInstrumentSelect100To500To100GivesTheSameRecord()
        {
            // TypeName, DeviceCategory, VentType, EarMoldForm, SoundCanalType, BatteryType, EarMoldText, SerialNo, Reserved.
            byte[] record = Put(Text("HI-1", 51).Concat(Text("Mold", 61)).Concat(Text("SN-7", 21)).Concat(new byte[11]).ToArray(), 41, 1, 2, 3, 4, 13);

            // The record is 51 + 61 + 21 + 11 = 144 bytes. The Put at byte 41 overwrites the last
            // ten bytes of the first text with five shorts, so TypeName is 41 bytes and
            // BatteryType (13) sits at bytes 49 and 50.
            byte[] xml = Convert(129, 100, 500, record);
            Assert.Equal("13", (string)Xml(xml).Root.Element("BatteryType").Element("Type"));

            Assert.Equal(record, Convert(129, 500, 100, xml));

            // A name longer than its 41-byte field is cut, so the fields after it keep their place.
            XDocument longName = Xml(xml);
            // Sixty characters is 19 more than the field holds.
            longName.Root.Element("TypeName").Value = new string('N', 60);
            byte[] cut = Convert(129, 500, 100, Encoding.UTF8.GetBytes(longName.ToString()));
            // The record keeps its 144 bytes, and BatteryType still decodes as 13, so the cut name
            // did not push later fields along.
            Assert.Equal(record.Length, cut.Length);
            Assert.Equal("13", (string)Xml(Convert(129, 100, 500, cut)).Root.Element("BatteryType").Element("Type"));
        }

        [Fact]
        public void RemoteControl100To500To100GivesTheSameRecord()
        {
            // TypeName, SerialNo, BatteryType, Reserved, then extension bytes.
            byte[] record = Put(Text("RC-2", 41).Concat(Text("SN-9", 23)).Concat(Enumerable.Repeat((byte)5, 13)).ToArray(), 62, 1);

            // The record is 41 + 23 + 13 = 77 bytes. The short at byte 62 overwrites the last two
            // bytes of the 23-byte text, leaving SerialNo 21 bytes and BatteryType at 62 and 63,
            // followed by the thirteen bytes of 5.
            byte[] xml = Convert(133, 100, 500, record);
            XNamespace ns = "http://www.privevex.com/ahs/NOAH/format/";
            Assert.Equal("SN-9", (string)Xml(xml).Root.Element(ns + "SerialNumber"));

            Assert.Equal(record, Convert(133, 500, 100, xml));
        }

        [Fact]
        public void Impedance500To501()
        {
            string impedance = "<EnpActionStateConfig xmlns='http://ixmerex.de/Noah/Impedance/3.63' version='500'>"
                + "<TympTestData><TypePxPeakValue>0.8</TypePxPeakValue></TympTestData></EnpActionStateConfig>";

            // Going from 500 to 501 renames the root and moves it to the 501 namespace.
            // convertedFromDataStandard records the source format, and child values are carried
            // over unchanged.
            XDocument doc501 = Xml(Convert(15, 500, 501, Encoding.UTF8.GetBytes(impedance)));

            XNamespace ns = "http://ixmerex.de/Noah/Impedance/501";
            Assert.Equal(ns + "ImpedanceActionStateConfig", doc501.Root.Name);
            Assert.Equal("500", (string)doc501.Root.Attribute("convertedFromDataStandard"));
            Assert.Equal("0.8", (string)doc501.Root.Element(ns + "TympTestData").Element(ns + "TypePxPeakValue"));
        }

        [Fact]
        public void UnknownDataTypeIsRefused()
        {
            // The two layers refuse differently: the host throws InvalidOperationException for a
            // code missing from its list, and the converter itself throws
            // ArgumentOutOfRangeException.
            Assert.Throws<InvalidOperationException>(() => Convert(99, 100, 500, new byte[] { 1 }));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Privevex.Noah.ActionConverters.ConvertAction().ConvertData(99, 100, 500, new byte[] { 1 }));
        }

        [Fact]
        public void FormatOutsideTheDataTypeGivesNothing()
        {
            // Code 5 lists only 100 and 500, so a request for 200 has no route and returns null
            // instead of throwing.
            Assert.Null(Convert(5, 100, 200, new byte[] { 1 }));
        }
    }
}
