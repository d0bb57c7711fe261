/*
 * Checks the web integration conversion and settings code from outside. Convert encodes a string
 * as UTF-8, passes it through Utility.ConvertData with a data type code, and parses the returned
 * bytes as XML. SectionText finds a numbered noah-comm-section and decodes its Base64 content.
 * Further tests cover ConvertData's null results, ValidateImportData's result string, and
 * UpdateWebConfigSettings picking up a stored export preference.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using NOAHBSIntegServerDBCore;
using NoahWebIntegration;
using Xunit;

public class WebIntegrationTests
{
    private static XmlDocument Convert(short datatypecode, string data)
    {
        var doc = new XmlDocument();
        doc.LoadXml(Encoding.UTF8.GetString(Utility.ConvertData(datatypecode, 0, 0, Encoding.UTF8.GetBytes(data))));
        return doc;
    }

    private static string SectionText(XmlDocument doc, int number)
    {
        // Sections are addressed by pid "<number>-noah-text"; for example, number 2 selects pid
        // "2-noah-text".
        XmlNode section = doc.SelectSingleNode("//noah-comm-data/noah-comm-section[@pid='" + number + "-noah-text']");
        return Encoding.UTF8.GetString(System.Convert.FromBase64String(section.InnerText));
    }

    [Fact]
    public void ConvertsATextBlockIntoParagraphsAndDataSections()
    {
        // The NUL character splits the text into two paragraphs, and markup is removed from the
        // section text, so "first <b>line</b>" becomes "first line".
        XmlDocument doc = Convert(3, "first <b>line</b>\0second");
        Assert.Equal(2, doc.SelectNodes("/noah-protoform/paragraphs/p").Count);
        Assert.Equal("2", doc.SelectSingleNode("/noah-protoform/paragraphs/p[2]/@dataref").Value);
        Assert.Equal("first line", SectionText(doc, 1));
        Assert.Equal("second", SectionText(doc, 2));
    }

    [Fact]
    public void ConvertsAProtoformIntoParagraphCopiesAndDataSections()
    {
        // Code 4 takes protoform XML: each p becomes a copy with a numbered dataref, and the text
        // of its spans is joined without spaces into a section, so "One" and "Two" give "OneTwo".
        XmlDocument doc = Convert(4, "<noah-protoform><paragraphs><p><span>One</span><span>Two</span></p><p><span>Three</span></p></paragraphs></noah-protoform>");
        Assert.Equal("noah-protoform", doc.DocumentElement.GetAttribute("type"));
        Assert.Equal("Three", doc.SelectSingleNode("/noah-protoform-data/p[@dataref='2']/span").InnerText);
        Assert.Equal("OneTwo", SectionText(doc, 1));
        Assert.Equal("Three", SectionText(doc, 2));
    }

    [Fact]
    public void ConvertDataGivesNullForAnUnknownCodeAndForAProtoformThatIsNoXml()
    {
        Assert.Null(Utility.ConvertData(1, 0, 0, new byte[] { 1 }));
        // Code 4 with text that is not XML returns null rather than throwing.
        Assert.Null(Utility.ConvertData(4, 0, 0, Encoding.UTF8.GetBytes("no xml")));
    }

    [Fact]
    public void ValidateImportDataRefusesInvalidXml()
    {
        string result = null;
        // Any result other than "success" marks a refusal; the same ref variable then receives
        // "success" for well-formed XML.
        Assert.False(WebEngine.Instance.ValidateImportData("<patient><name></patient>", ref result));
        Assert.NotEqual("success", result);
        Assert.True(WebEngine.Instance.ValidateImportData("<patient><name/></patient>", ref result));
        Assert.Equal("success", result);
    }

    [Fact]
    public void UpdateWebConfigSettingsTakesTheStoredExportSettings()
    {
        // This points preferences at the same temp folder the form tests use, so stored values may
        // carry over between the two classes.
        NoahBSIntegServerDblayer.PreferenceFolder = Path.Combine(Path.GetTempPath(), "WSI.Tests.Preferences");
        var stored = new MemoryStream();
        new XmlSerializer(typeof(ExportConfigurationSettings)).Serialize(stored, new ExportConfigurationSettings { ExportFolder = "/tmp/wsi-export" });
        NoahBSIntegServerDblayer.PutPreference((int)ConfigurationType.NoahWSExportTool, stored.ToArray());

        WebIntegrationSettings.UpdateWebConfigSettings();
        Assert.Equal("/tmp/wsi-export", WebIntegrationSettings.WebExportSettings.ExportFolder);
    }
}
