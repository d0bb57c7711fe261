/*
 * Integration tests run the audiogram module against the client core. A loopback listener stands
 * as the Noah server; the core signs on to it with a chosen user and version, and a ModuleAPI is
 * opened on it. The tests then check the command-line start, opening an action's session blob,
 * per-user and global configuration, the host's Noah version and saving default measurement
 * conditions. Each test that connects disposes its API before the next connection is made.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;
using AudiogramModule.Implementation;
using AudiogramModule.Model;
using AudiogramModule.ViewModel;
using Privevex.Noah.AudiogramModule.Access;
using Privevex.Noah.ClientIF;
using Privevex.Noah.CommonControls;
using Privevex.Noah.Modules;
using Privevex.Noah.NoahObjects4DataStandards;
using Privevex.Noah.SharedInterfaces.Objects.Account;
using Xunit;

namespace AudiogramModule.Tests
{
    // One class: the module process has one connection to the host (and one access controller), so these run in turn.
    public class ModuleTests
    {
        // The Noah server the host signs on to: its backlog accepts the client core's connections unasked.
        private static readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);

        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint for the
        /// sign-on. Only the initials vary between calls, and the version set here is the one the
        /// version test expects.
        /// </summary>
        private static ModuleAPI ConnectToSignedOnHost(string userInitials)
        {
            server.Start();
            ClientCore host = (ClientCore)IoC.GetCore();
            host.SendRequest(PluginRequests.Signon, new object[] { "localhost", ((IPEndPoint)server.LocalEndpoint).Port });
            host.SetCurrentUser(new User { Name = "Dr Lee", Initials = userInitials });
            host.SetNoahVersion(new Version(4, 15, 1, 6210));
            ModuleAPI api = new ModuleAPI();
            api.Init(Implementation.Utility.NoahAud3ModuleID);
            return api;
        }

        [Fact]
        public void TheStartReadsTheHostsCommandLineAndReportsABadModuleId()
        {
            // The module, action and print settings all travel in one comma-separated argument
            // after -NoahModuleAPI. Another prefix gives null, and a module that is no number
            // makes Main return the Error code.
            var cmdLine = Program.ParseCmdLine(new[] { "-NoahModuleAPI,Module=65538,Action=12,Print=true" });

            Assert.Equal(65538, cmdLine.ModuleID);
            Assert.Equal(12, cmdLine.ActionID);
            Assert.True(cmdLine.Print);
            Assert.Null(Program.ParseCmdLine(new[] { "-NoahBusinessAPI,Module=65538" }));
            Assert.Equal((int)AudConnectRes.Error, Program.Main(new[] { "-NoahModuleAPI,Module=abc" }));
        }

        [Fact]
        public void TheStartOpensTheActionTheHostHoldsAndReportsAnUnknownOne()
        {
            TAudioSession200 session = new TAudioSession200();
            session.ToneTHRAudiogram.Add(new TToneTHRAudiogram());
            session.ToneTHRAudiogram[0].Curve[0].Freq1 = 1000;
            session.ToneTHRAudiogram[0].Curve[0].Intensity1 = 400;
            MemoryStream blob = new MemoryStream();
            session.Encode(new BlobWriter(blob));
            ModuleAPI api = ConnectToSignedOnHost("AL");
            ((ClientCore)IoC.GetCore()).SetActionData(12, blob.ToArray());

            TTonePoint point = Assert.Single(Program.OpenAction(api, 12).Audiogram.ToneTHRAudiogram).Curve[0];
            Assert.Equal(1000, point.Freq1);
            Assert.Equal(400, point.Intensity1);
            api.Dispose();

            TextWriter stderr = Console.Error;
            StringWriter report = new StringWriter();
            // Standard error is redirected to capture Main's report for an action the host doesn't
            // hold, then put back.
            Console.SetError(report);
            Assert.Equal((int)AudConnectRes.Error, Program.Main(new[] { "-NoahModuleAPI,Module=65538,Action=13" }));
            Console.SetError(stderr);
            Assert.StartsWith("No action 13.", report.ToString());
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

            // The second user differs from the first only in initials, yet sees none of the first
            // user's settings.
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
            // The global settings round-trip as the bytes given.
            Assert.Equal(new byte[] { 7 }, configuration.GetCnfGlobal());

            // Version 1 in front of the same content.
            api.PutConfiguration("AudiogramCnf", new byte[] { 1, 0, 0, 0, 7 });
            // GetCnfGlobal reads this same entry, and with a version field it doesn't accept in
            // front of the content it gives null rather than the content.
            Assert.Null(configuration.GetCnfGlobal());

            configuration.PutCnf(new byte[] { 8 });
            // DeleteCnf reports success, and afterwards the user's settings read back as null.
            Assert.True(configuration.DeleteCnf());
            Assert.Null(configuration.GetCnf());
            api.Dispose();
        }

        [Fact]
        public void TheNoahVersionIsTheConnectedHosts()
        {
            ModuleAPI api = ConnectToSignedOnHost("AL");
            int major, minor;
            // Major and minor come from the 4.15 version the helper set on the host; the build and
            // revision are not returned.
            Assert.True(Implementation.Utility.GetNoahVersion(out major, out minor));
            Assert.Equal(4, major);
            Assert.Equal(15, minor);
            api.Dispose();
        }

        [Fact]
        public void SavingAsDefaultStoresTheConditionsInUse()
        {
            // The main window's conditions in use start as the tone default.
            TMeasCond inUse = ActiveChartViewModel.InitialToneMeasurementConditionsAsTMeasCond();
            inUse.StimulusWarbleModulation = 5;
            inUse.StimulusOnTime = 200;
            inUse.WordListName = "W-22";
            ActiveChartViewModel activeChart = new ActiveChartViewModel();
            activeChart.SetDefaultInitialMeasurementConditions(inUse);

            // Saving as default is expected to change what the tone default gives from now on, for
            // all three fields set above.
            TMeasCond tone = ActiveChartViewModel.InitialToneMeasurementConditionsAsTMeasCond();
            Assert.Equal(5, tone.StimulusWarbleModulation);
            Assert.Equal(200, tone.StimulusOnTime);
            Assert.Equal("W-22", tone.WordListName);

            // The active curve picks the kind of default: a speech test reads the speech conditions.
            activeChart.ActiveCurve = ComplexTestType.Speech_Left_SDu_Response;
            AccessControllerFactory.AccessController.Trans.SetTMeasCondAsDefault(new TMeasCond { WordListName = "NU-6" }, ECondType.SPEECH);
            Assert.Equal("NU-6", activeChart.GetDefaultInitialMeasurementConditionsAsTMeasCond().WordListName);

            // The conditions a caller got are a copy: changing them leaves the account's default as it was.
            tone.StimulusOnTime = 1;
            // AC left masked is a tone test, so it reads the tone default saved above, still 200
            // after the copy was set to 1.
            Assert.Equal(200, ActiveChartViewModel.GetMeasurementConditionFromTestType(ComplexTestType.AC_Left_Masked_Response).StimulusOnTime);
        }
    }
}
