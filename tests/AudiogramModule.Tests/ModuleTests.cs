using System;
using System.IO;
using System.Xml.Serialization;
using AudiogramModule.Implementation;
using AudiogramModule.ViewModel;
using Privevex.Noah.ClientIF;
using Privevex.Noah.CommonControls;
using Privevex.Noah.Modules;
using Privevex.Noah.NoahObjects4DataStandards;
using Xunit;

namespace AudiogramModule.Tests
{
    // One class: the module process has one connection to the host (and one access controller), so these run in turn.
    public class ModuleTests
    {
        private static ModuleAPI ConnectToSignedOnHost(string userInitials)
        {
            ClientCore host = (ClientCore)IoC.GetCore();
            host.SendRequest(PluginRequests.Signon, new object[] { "localhost", 8080 });
            host.SetCurrentUser(new User { Name = "Dr Lee", Initials = userInitials });
            ModuleAPI api = new ModuleAPI();
            api.Init(Implementation.Utility.NoahAud3ModuleID);
            return api;
        }

        [Fact]
        public void TheStartReadsTheModuleIdOfTheHostsCommandLine()
        {
            var cmdLine = Program.ParseCmdLine(new[] { "-NoahModuleAPI,Module=65538,Action=12,Print=true" });

            Assert.Equal(65538, cmdLine.ModuleID);
            Assert.Null(Program.ParseCmdLine(new[] { "-NoahBusinessAPI,Module=65538" }));
        }

        [Fact]
        public void ChartSettingsPutAreGotBackForTheSameUserOnly()
        {
            ModuleAPI api = ConnectToSignedOnHost("AL");
            AudiogramConfiguration configuration = new AudiogramConfiguration();
            configuration.Init(api);
            var serializer = new XmlSerializer(typeof(AudiogramChartSettingsModel));
            var stream = new MemoryStream();
            serializer.Serialize(stream, new AudiogramChartSettingsModel { PureToneGraphSettings = new GraphSettingsModel { XAxisLocationTop = true } });

            Assert.True(configuration.PutCnf(stream.ToArray()));
            var settings = (AudiogramChartSettingsModel)serializer.Deserialize(new MemoryStream(configuration.GetCnf()));
            Assert.True(settings.PureToneGraphSettings.XAxisLocationTop);
            api.Dispose();

            api = ConnectToSignedOnHost("BM");
            configuration.Init(api);
            Assert.Null(configuration.GetCnf());
            api.Dispose();
        }

        [Fact]
        public void ABlobOfAnotherVersionIsNotReadAndDeletedSettingsAreGone()
        {
            ModuleAPI api = ConnectToSignedOnHost("AL");
            AudiogramConfiguration configuration = new AudiogramConfiguration();
            configuration.Init(api);
            configuration.PutCnfGlobal(new byte[] { 7 });
            Assert.Equal(new byte[] { 7 }, configuration.GetCnfGlobal());

            // Version 1 in front of the same content.
            api.PutConfiguration("AudiogramCnf", new byte[] { 1, 0, 0, 0, 7 });
            Assert.Null(configuration.GetCnfGlobal());

            configuration.PutCnf(new byte[] { 8 });
            Assert.True(configuration.DeleteCnf());
            Assert.Null(configuration.GetCnf());
            api.Dispose();
        }

        [Fact]
        public void TheNoahVersionIsTheConnectedHosts()
        {
            ModuleAPI api = ConnectToSignedOnHost("AL");
            Version host = typeof(ClientCore).Assembly.GetName().Version;
            int major, minor;
            Assert.True(Implementation.Utility.GetNoahVersion(out major, out minor));
            Assert.Equal(host.Major, major);
            Assert.Equal(host.Minor, minor);
            api.Dispose();
        }

        [Fact]
        public void DefaultMeasurementConditionsSetAreReadBack()
        {
            ActiveChartViewModel activeChart = new ActiveChartViewModel { WarbleModFreq1 = 5, OnTime1 = 200, SiSiParm1 = 1, WordListName = "W-22" };
            activeChart.SetDefaultInitialMeasurementConditions();

            TMeasCond tone = ActiveChartViewModel.InitialToneMeasurementConditionsAsTMeasCond();
            Assert.Equal(5, tone.StimulusWarbleModulation);
            Assert.Equal(200, tone.StimulusOnTime);
            Assert.Equal(1, tone.StimulusSiSiParameter);
            Assert.Equal("W-22", tone.WordListName);

            // The active curve picks the kind of default: a speech test reads the speech conditions.
            activeChart.ActiveCurve = ComplexTestType.Speech_Left_SDu_Response;
            activeChart.WordListName = "NU-6";
            activeChart.SetDefaultInitialMeasurementConditions();
            Assert.Equal("NU-6", activeChart.GetDefaultInitialMeasurementConditionsAsTMeasCond().WordListName);

            // The conditions a caller got are a copy: changing them leaves the account's default as it was.
            tone.StimulusOnTime = 1;
            Assert.Equal(200, ActiveChartViewModel.GetMeasurementConditionFromTestType(ComplexTestType.AC_Left_Masked_Response).StimulusOnTime);
        }
    }
}
