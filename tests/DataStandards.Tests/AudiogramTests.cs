/*
 * Round-trips audiograms and their measurement conditions through binary blobs, in both the
 * current and the older 100 layout, and through namespaced XML. Each test compares the re-encoded
 * output with the first encoding, so any field lost or changed on the way shows up. Helpers build
 * sample audiograms, wrap blob readers and writers around memory streams, and write objects inside
 * a Session element. Other tests cover Assign, a status outside the enum, the rule that conditions
 * with only defaults keep an audiogram out of XML, and date read-back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Privevex.Noah.NoahObjects4DataStandards;
using Xunit;

// 023's jobs: audiograms and measurement conditions written to the blob and to XML and read back,
// Assign, and the checks the decoders rest on. Text is ASCII (Encoding.Default is UTF-8 under Mono).
public class AudiogramTests
{
    const string Ns = "urn:noah:test";

    /// <summary>
    /// Sets both numeric and text conditions so each kind is checked. This also makes the
    /// conditions non-default, which keeps the audiogram in the XML output.
    /// </summary>
    static void FillMeasCond(TMeasCond c)
    {
        c.StimulusTransducerType = TTransType.TTRight;
        c.StimulusOnTime = 250;
        c.StimulusSiSiParameter = 25;
        c.StimulusWarbleModulationSize = 125;
        c.TransducerDescription = "TDH39";
        c.WordListName = "List 1";
    }

    static void SetTone(TTonePoint p, short freq, short level, TPointStatus status)
    {
        p.Freq1 = freq;
        p.Intensity1 = level;
        p.Status = status;
    }

    static TToneTHRAudiogram ToneAudiogram()
    {
        var a = new TToneTHRAudiogram();
        FillMeasCond(a.MeasCond);
        // Each point gets a different status, and the second point also gets a second frequency
        // and intensity, so all those fields are checked.
        SetTone(a.Curve[0], 250, 150, TPointStatus.psRegular);
        SetTone(a.Curve[1], 1000, 300, TPointStatus.psNotReachable);
        a.Curve[1].Freq2 = 1000;
        a.Curve[1].Intensity2 = 500;
        SetTone(a.Curve[2], 4000, 655, TPointStatus.psUnmeasurable);
        return a;
    }

    static TSpeechDLAudiogram SpeechAudiogram()
    {
        var a = new TSpeechDLAudiogram();
        FillMeasCond(a.MeasCond);
        a.Curve[0].Intensity1 = 400;
        a.Curve[0].ScorePct = 8050;
        a.Curve[0].Words = 25;
        a.Curve[1].Intensity1 = 600;
        a.Curve[1].Intensity2 = 300;
        a.Curve[1].ScorePct = 9600;
        return a;
    }

    static byte[] Blob(Action<BlobWriter> encode)
    {
        var ms = new MemoryStream();
        encode(new BlobWriter(ms));
        return ms.ToArray();
    }

    static void ReadBlob(byte[] data, Action<BlobReader> decode)
    {
        var ms = new MemoryStream(data);
        decode(new BlobReader(ms));
        // Requiring the stream position to equal the data length fails a decoder that stops short,
        // even when the values it did read match.
        Assert.Equal(data.Length, ms.Position);
    }

    static string Xml(params NoahObjectsCommon[] items)
    {
        var ms = new MemoryStream();
        var w = new NoahXmlWriter(ms) { DefaultNameSpace = Ns, Prefix = "noah" };
        w.WriteStartElement("Session");
        foreach (var item in items)
            item.Encode(w);
        w.WriteEndElement();
        w.Close();
        // UTF8.GetString keeps the byte-order mark as a leading U+FEFF character. Trimming it lets
        // two outputs compare as equal strings and lets XmlDocument parse the text.
        return Encoding.UTF8.GetString(ms.ToArray()).TrimStart('\uFEFF');
    }

    static XmlNode Node(string xml, string name, out XmlNamespaceManager nsmgr)
    {
        var doc = new XmlDocument();
        doc.LoadXml(xml);
        nsmgr = new XmlNamespaceManager(doc.NameTable);
        nsmgr.AddNamespace("noah", Ns);
        // SelectSingleNode returns null when the element is absent, which the default-conditions
        // test relies on.
        return doc.DocumentElement.SelectSingleNode("noah:" + name, nsmgr);
    }

    [Fact]
    public void AudiogramsAndConditionsGoThroughTheBlob()
    {
        TToneTHRAudiogram tone = ToneAudiogram();
        TSpeechDLAudiogram speech = SpeechAudiogram();
        // Both objects are encoded back to back, so the second decode must start exactly where the
        // first ended.
        byte[] data = Blob(bw => { tone.Encode(bw); speech.Encode(bw); });

        var toneBack = new TToneTHRAudiogram();
        var speechBack = new TSpeechDLAudiogram();
        ReadBlob(data, br => { toneBack.Decode(br); speechBack.Decode(br); });

        Assert.Equal(data, Blob(bw => { toneBack.Encode(bw); speechBack.Encode(bw); }));
        Assert.Equal(4000, toneBack.Curve[2].Freq1);
        Assert.Equal(TPointStatus.psNotReachable, toneBack.Curve[1].Status);
        Assert.Equal(9600, speechBack.Curve[1].ScorePct);
        Assert.Equal("TDH39", speechBack.MeasCond.TransducerDescription);
        Assert.Equal(TTransType.TTRight, toneBack.MeasCond.StimulusTransducerType);
    }

    [Fact]
    public void OlderLayoutCarriesPointsAndNumericConditions()
    {
        TToneTHRAudiogram tone = ToneAudiogram();
        byte[] data = Blob(tone.Encode100);

        var back = new TToneTHRAudiogram();
        // The 100 layout carries the numeric conditions but not the text ones, so StimulusOnTime
        // survives and TransducerDescription comes back empty.
        ReadBlob(data, back.Decode100);

        Assert.Equal(data, Blob(back.Encode100));
        Assert.Equal(250, back.MeasCond.StimulusOnTime);
        Assert.Equal("", back.MeasCond.TransducerDescription);
    }

    [Fact]
    public void AudiogramsAndConditionsGoThroughXml()
    {
        var decay = new TDecayAudiogram();
        FillMeasCond(decay.MeasCond);
        decay.Curve[0].Freq1 = 1000;
        decay.Curve[0].StartTimeSec = 0;
        decay.Curve[0].EndTimeSec = 6000;
        string xml = Xml(ToneAudiogram(), SpeechAudiogram(), decay);

        var toneBack = new TToneTHRAudiogram();
        var speechBack = new TSpeechDLAudiogram();
        var decayBack = new TDecayAudiogram();
        XmlNamespaceManager nsmgr;
        toneBack.Decode(Node(xml, "ToneThresholdAudiogram", out nsmgr), nsmgr);
        speechBack.Decode(Node(xml, "SpeechDiscriminationAudiogram", out nsmgr), nsmgr);
        decayBack.Decode(Node(xml, "DecayAudiogram", out nsmgr), nsmgr);

        // All three audiograms must re-encode to the identical XML string.
        Assert.Equal(xml, Xml(toneBack, speechBack, decayBack));
        Assert.Equal(655, toneBack.Curve[2].Intensity1);
        Assert.Equal(TPointStatus.psUnmeasurable, toneBack.Curve[2].Status);
        // Curve[3] was never set, so it keeps -32767 after the trip through XML.
        Assert.Equal(-32767, toneBack.Curve[3].Freq1);
        Assert.Equal(8050, speechBack.Curve[0].ScorePct);
        Assert.Equal(125, speechBack.MeasCond.StimulusWarbleModulationSize);
        Assert.Equal("List 1", speechBack.MeasCond.WordListName);
    }

    [Fact]
    public void AssignCopiesIntoTheTargetWithOneNotice()
    {
        TToneTHRAudiogram src = ToneAudiogram();
        var dst = new TToneTHRAudiogram();
        TTonePoint slot = dst.Curve[1];
        var notices = new List<string>();
        dst.PropertyChanged += (s, e) => notices.Add(e.PropertyName);

        // Assign copies values into the target's existing point objects instead of replacing them.
        // It raises a single PropertyChanged named "ToneTHRAudiogram". Changing the source
        // afterwards does not reach the target.
        dst.Assign(src);

        Assert.Equal(Blob(src.Encode), Blob(dst.Encode));
        Assert.Same(slot, dst.Curve[1]);
        Assert.Equal(new[] { "ToneTHRAudiogram" }, notices);
        src.Curve[0].Freq1 = 500;
        Assert.Equal(250, dst.Curve[0].Freq1);
    }

    [Fact]
    public void StatusOutsideTheEnumIsReadBackAsDefault()
    {
        var p = new TTonePoint();
        SetTone(p, 1000, 200, TPointStatus.psRegular);
        byte[] data = Blob(p.Encode);
        // Overwrites a byte that the test expects to belong to the status with 99, a value outside
        // TPointStatus.
        data[data.Length - 2] = 99;

        var back = new TTonePoint();
        // Setting a status first shows that decoding replaces it with Unknown instead of leaving
        // the old value, while Intensity1 still reads correctly.
        back.Status = TPointStatus.psNotReachable;
        ReadBlob(data, back.Decode);

        Assert.Equal(TPointStatus.Unknown, back.Status);
        Assert.Equal(200, back.Intensity1);
    }

    [Fact]
    public void ConditionsWithOnlyDefaultsDropTheAudiogramFromXml()
    {
        var a = new TToneTHRAudiogram();
        SetTone(a.Curve[0], 1000, 200, TPointStatus.psRegular);
        Assert.True(a.MeasCond.HasDefaultValuesOnly());
        // A point alone does not get a new audiogram into XML while its conditions hold only
        // defaults. One non-default condition brings the element back.
        Assert.Null(Node(Xml(a), "ToneThresholdAudiogram", out _));

        a.MeasCond.StimulusOnTime = 250;
        Assert.False(a.MeasCond.HasDefaultValuesOnly());
        Assert.NotNull(Node(Xml(a), "ToneThresholdAudiogram", out _));
    }

    [Fact]
    public void DifferenceLimenPointStatusIsReadBackFromXml()
    {
        var dlf = new TDLFAudiogram();
        var dli = new TDLIAudiogram();
        FillMeasCond(dlf.MeasCond);
        FillMeasCond(dli.MeasCond);
        dlf.Curve[0].Freq1 = dli.Curve[0].Freq1 = 1000;
        dlf.Curve[0].Status = dli.Curve[0].Status = TPointStatus.psRegular;
        string xml = Xml(dlf, dli);

        var dlfBack = new TDLFAudiogram();
        var dliBack = new TDLIAudiogram();
        XmlNamespaceManager nsmgr;
        dlfBack.Decode(Node(xml, "DifferenceLimenFrequency", out nsmgr), nsmgr);
        dliBack.Decode(Node(xml, "DifferenceLimenIntensity", out nsmgr), nsmgr);

        Assert.Equal(TPointStatus.psRegular, dlfBack.Curve[0].Status);
        Assert.Equal(TPointStatus.psRegular, dliBack.Curve[0].Status);
    }

    [Fact]
    public void AfternoonCalibrationDateIsReadBackFromTheBlobAndXml()
    {
        // An afternoon hour with milliseconds checks that the hour and the sub-second part both
        // survive.
        var date = new TNOAHDateAndTime { DateAndTime = new DateTime(2026, 12, 13, 15, 30, 0, 250, DateTimeKind.Utc), TimeDifferential = "+01:00" };

        var fromBlob = new TNOAHDateAndTime();
        ReadBlob(Blob(date.Encode), fromBlob.Decode);
        Assert.Equal(date.DateAndTime, fromBlob.DateAndTime);

        var fromXml = new TNOAHDateAndTime();
        XmlNamespaceManager nsmgr;
        // The element is found by name and its parent is passed, since Decode is given the node
        // that contains the date element.
        fromXml.Decode(Node(Xml(date), "AudiometerLastCalibration", out nsmgr).ParentNode, nsmgr);
        // The XML path is compared after ToUniversalTime, so the decoded value may come back in a
        // different kind, while the blob path must match as written.
        Assert.Equal(date.DateAndTime, fromXml.DateAndTime.ToUniversalTime());
    }
}
