/*
 * Drives the WSI property dialog against settings files written to the temp folder. Preferences
 * are stored under a temp folder set in the constructor, which xUnit runs for each test. One test
 * loads controller settings, edits the grid's selected object, presses OK and reads back the saved
 * preference. Another marks the dialog dirty, presses Cancel and uses a timer to close the prompt
 * that appears. The last checks which exceptions the constructor lets through for a missing file
 * and for a non-XML file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using NOAHBSIntegServerDBCore;
using NoahWSISetup;
using Xunit;

public class NoahWSIPropertyFormTests
{
    public NoahWSIPropertyFormTests()
    {
        NoahBSIntegServerDblayer.PreferenceFolder = Path.Combine(Path.GetTempPath(), "WSI.Tests.Preferences");
    }

    private static string SettingsFile(string xml)
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        File.WriteAllText(file, xml);
        return file;
    }

    [Fact]
    public void LoadsControllerSettingsAndOkSavesTheEditedValueAsItsPreference()
    {
        string file = SettingsFile("<ConfigurationSettings><Name>Site A</Name><NoahSiteIdentification>A1</NoahSiteIdentification>" +
                                   "<BackEndWebServiceUrl>http://localhost/a</BackEndWebServiceUrl></ConfigurationSettings>");
        using (var form = new NoahWSIPropertyForm(file, ConfigurationType.NoahWSControllerTool))
        {
            form.Show();
            // The grid is looked up by its control name, and its SelectedObject is the settings
            // instance the form edits, so changes made to it are what OK saves.
            var settings = (ConfigurationSettings)((PropertyGrid)form.Controls["propertyGrid1"]).SelectedObject;
            // The identity and back-end name are this machine's; the other values come from the file.
            Assert.Equal("Noah Test Setup", settings.Name);
            Assert.Equal(Environment.MachineName, settings.NoahSiteIdentification);
            Assert.Equal("http://localhost/a", settings.BackEndWebServiceUrl);

            settings.BackEndWebServiceUrl = "http://localhost/b";
            // The value is changed on the object rather than through the grid, so the test sets
            // IsDirty itself; OK clears the flag after saving.
            form.IsDirty = true;
            ((Button)form.Controls["bntOk"]).PerformClick();
            Assert.False(form.IsDirty);
        }

        // The preference is keyed by the configuration type's integer value and holds the settings
        // as XmlSerializer output.
        byte[] saved = NoahBSIntegServerDblayer.GetPreference((int)ConfigurationType.NoahWSControllerTool);
        var read = (ConfigurationSettings)new XmlSerializer(typeof(ConfigurationSettings)).Deserialize(new MemoryStream(saved));
        Assert.Equal("http://localhost/b", read.BackEndWebServiceUrl);
        // The saved name comes from this machine, since the file held no BackEndWebServiceName.
        Assert.Equal(Environment.MachineName, read.BackEndWebServiceName);
    }

    [Fact]
    public void CancelWithUnsavedEditsKeepsTheDialogOpenWhenThePromptIsCancelled()
    {
        string file = SettingsFile("<ExportConfigurationSettings><ExportFolder>/tmp/a</ExportFolder></ExportConfigurationSettings>");
        using (var form = new NoahWSIPropertyForm(file, ConfigurationType.NoahWSExportTool))
        {
            bool openAfterPrompt = false;
            int step = 0;
            // A WinForms timer ticks on the UI message loop, so it keeps running while ShowDialog
            // and the prompt block.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                step++;
                // At step 4, about 800 ms after start, the form's visibility is read before
                // everything closes, showing whether the Cancel answer kept the dialog open.
                if (step == 4) { openAfterPrompt = form.Visible; timer.Stop(); }
                // The prompt is open at step 2: closing it answers Cancel. At step 4 everything closes.
                if (step == 2 || step == 4) foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToList()) if (open != form || step == 4) open.Close();
            };
            // Cancel is clicked from Shown so that the dialog's loop is already running when the
            // prompt opens.
            form.Shown += (s, e) => { timer.Start(); form.IsDirty = true; ((Button)form.Controls["bntCancel"]).PerformClick(); };
            form.ShowDialog();
            Assert.True(openAfterPrompt);
        }
    }

    [Fact]
    public void AnUnreadableSettingsFileLeavesTheConstructor()
    {
        Assert.Throws<FileNotFoundException>(() => new NoahWSIPropertyForm(Path.Combine(Path.GetTempPath(), "missing-wsi.xml"), ConfigurationType.NoahWSImportTool));
        // Content that is not XML surfaces as InvalidOperationException, the type XmlSerializer
        // throws for input it cannot read.
        Assert.Throws<InvalidOperationException>(() => new NoahWSIPropertyForm(SettingsFile("not xml"), ConfigurationType.NoahWSImportTool));
    }
}
