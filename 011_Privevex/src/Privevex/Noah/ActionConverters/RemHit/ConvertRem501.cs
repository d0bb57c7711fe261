/*
 * Converts REM measurement data between format-500 XML and the REM standard 501 XML, in both
 * directions, by way of a RemData200 record. From 500 to 501, the XML is decoded into the record
 * and its curves are mapped onto the 501 classes for XmlSerializer. From 501 to 500, the standard
 * is deserialized, a new record's curves are filled from it and the record is encoded under a
 * RemHit root. The record keeps levels in tenths of a dB and the standard keeps them in dB, so
 * each direction scales by ten.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Privevex.Noah.ActionConverters.RemHit.PRIVEVEXRemStandard501;
using Privevex.Noah.ActionConverters.RemHit.RemHit200;
using Privevex.Noah.ActionConverters.Utility;

namespace NoahActionConverters.RemHit
{
    /// <summary>
    /// REM format 500 (the XML of a RemData200 record) to the REM standard 501: the unaided, occluded and
    /// first aided curve and the RECD go to RealEarData, the record's extension data to PrivateREM.
    /// </summary>
    internal class ConvertRem500To501
    {
        internal byte[] Convert(byte[] publicData)
        {
            // The whole array is parsed as one XML document, so input that is not well-formed XML
            // throws here.
            XmlDocument doc = new XmlDocument();
            using (MemoryStream stream = new MemoryStream(publicData))
                doc.Load(stream);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            RemData200 remdata = new RemData200();
            // Decode is handed the root element, found by its unprefixed name RemHit.
            remdata.Decode(doc.SelectSingleNode(Xml500.ROOT_NODE, nsmgr), nsmgr);

            // ConvertedFromDataStandard records "500". XmlSerializer leaves out any measurement
            // that Measurement returned as null.
            PRIVEVEXRemStandard standard = new PRIVEVEXRemStandard
            {
                ConvertedFromDataStandard = NoahDataFormats.Format_500.ToString(),
                RealEarData = new PRIVEVEXRemStandardRealEarData
                {
                    Unaided = Measurement(remdata.REUR.MeasCond, remdata.REUR.FreqCrv, (c, p) => new UnaidedMeasurement { MeasurementConditions = c, Points = p }),
                    Occluded = Measurement(remdata.REOR.MeasCond, remdata.REOR.FreqCrv, (c, p) => new OccludedMeasurement { MeasurementConditions = c, Points = p }),
                    Aided = Measurement(remdata.REAR[0].MeasCond, remdata.REAR[0].FreqCrv, (c, p) => new AidedMeasurement { MeasurementConditions = c, Points = p }),
                    RECD = Measurement(remdata.RECoupler.MeasCond, remdata.RECoupler.RECDCrv, (c, p) => new RealEarCouplerDifference { MeasurementConditions = c, Points = p })
                },
                PrivateREM = remdata.extensiondata
            };

            using (MemoryStream stream = new MemoryStream())
            {
                new XmlSerializer(typeof(PRIVEVEXRemStandard)).Serialize(stream, standard);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The measurement made of the conditions and the points up to the first undefined frequency, or null
        /// when there are no points.
        /// </summary>
        private static T Measurement<T>(TRHMeasCond measCond, TFreqMeasPoint[] curve, Func<MeasurementConditions, MeasurementPointPercentile[], T> make) where T : class
        {
            // Points are read up to the first frequency equal to ShortUndef (-32767), so a curve
            // that starts undefined gives no measurement. Record levels are tenths: an input of
            // 655 and an output of 982 become 65.5 and 98.2.
            MeasurementPointPercentile[] points = curve.TakeWhile(p => p.Freq != Port200Constants.ShortUndef)
                .Select(p => new MeasurementPointPercentile { Frequency = p.Freq, Input = p.Input / 10d, Output = p.Output / 10d }).ToArray();
            // The signal level is scaled the same way, so 700 becomes 70.0.
            return points.Length == 0 ? null : make(new MeasurementConditions { SignalLevel = measCond.SignalLevel / 10d }, points);
        }
    }

    /// <summary>
    /// REM standard 501 back to format 500: RealEarData fills a RemData200 record, which is written as the
    /// format-500 XML that Rem.ConvertData writes for a format-200 record.
    /// </summary>
    internal class ConvertRem501To500
    {
        internal byte[] Convert(byte[] publicData)
        {
            PRIVEVEXRemStandard standard;
            using (MemoryStream stream = new MemoryStream(publicData))
                standard = (PRIVEVEXRemStandard)new XmlSerializer(typeof(PRIVEVEXRemStandard)).Deserialize(stream);

            RemData200 remdata = new RemData200();
            // With no RealEarData, and for each measurement that is null, the new record's curve
            // stays as the RemData200 constructor left it.
            PRIVEVEXRemStandardRealEarData realEar = standard.RealEarData ?? new PRIVEVEXRemStandardRealEarData();
            if (realEar.Unaided != null)
                Fill(remdata.REUR.MeasCond, remdata.REUR.FreqCrv, realEar.Unaided.MeasurementConditions, realEar.Unaided.Points);
            if (realEar.Occluded != null)
                Fill(remdata.REOR.MeasCond, remdata.REOR.FreqCrv, realEar.Occluded.MeasurementConditions, realEar.Occluded.Points);
            if (realEar.Aided != null)
                Fill(remdata.REAR[0].MeasCond, remdata.REAR[0].FreqCrv, realEar.Aided.MeasurementConditions, realEar.Aided.Points);
            if (realEar.RECD != null)
                Fill(remdata.RECoupler.MeasCond, remdata.RECoupler.RECDCrv, realEar.RECD.MeasurementConditions, realEar.RECD.Points);
            // PrivateREM goes back into the record's extension data, as the 500-to-501 direction
            // took it out.
            remdata.extensiondata = standard.PrivateREM;

            using (MemoryStream memStrm = new MemoryStream())
            {
                using (NoahXmlWriter w = new NoahXmlWriter(memStrm))
                {
                    w.WriteStartDocument();
                    w.WriteStartElement(Xml500.ROOT_NODE);
                    // The root declares the format namespace under the xfd prefix. The attributes
                    // mark the result as format 500, not a copy, converted from 501.
                    w.WriteNS("xfd", Xml500.NSURI_500);
                    w.WriteAttributeString(Xml500.ATTR_FORMAT, NoahDataFormats.Format_500);
                    w.WriteAttributeString(Xml500.ATTR_COPY, false);
                    w.WriteAttributeString(Xml500.ATTR_ORIGFORMAT, NoahDataFormats.Format_501);

                    remdata.Encode(w);

                    w.WriteEndElement();
                    w.WriteEndDocument();
                    w.Close();
                }
                // MemoryStream.ToArray still returns the bytes after the stream is closed, so it
                // does not matter whether closing the writer also closed memStrm.
                return memStrm.ToArray();
            }
        }

        private static void Fill(TRHMeasCond measCond, TFreqMeasPoint[] curve, MeasurementConditions conditions, MeasurementPointPercentile[] points)
        {
            // Without conditions, the record's signal level is kept. Levels go back to tenths, so
            // 65.5 dB becomes 655.
            if (conditions != null)
                measCond.SignalLevel = (short)Math.Round(conditions.SignalLevel * 10);
            // More points than the fixed curve holds are dropped.
            for (int i = 0; points != null && i < points.Length && i < curve.Length; i++)
            {
                // When the list is shorter than the curve, the entries past its end keep the
                // values they had.
                curve[i].Freq = (short)points[i].Frequency;
                // Math.Round rounds halves to even by default, so 65.25 dB gives 652, not 653.
                curve[i].Input = (short)Math.Round(points[i].Input * 10);
                curve[i].Output = (short)Math.Round(points[i].Output * 10);
            }
        }
    }
}
