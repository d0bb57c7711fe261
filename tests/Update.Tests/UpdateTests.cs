/*
 * Exercises RemotingClient against the download service that the fixture starts; one fixture
 * instance is shared by every test in the class. The tests check whether the service reports the
 * update server as reachable, how CheckForNewUpdates counts newer builds and records them in the
 * BusinessAPI configuration store, what messages a download raises and what file it leaves, and
 * how Program.Arguments parses switches. Some tests change shared state: the reachability test
 * stops the server, and the update-count test adds folders to the server folder that remain there
 * for later tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NoahDownLoader;
using NoahInternetUpdatePlugin;
using NoahSystemCS_SharedLib;
using Privevex.Noah.BusinessAPI;
using Xunit;

namespace Update.Tests
{
    /// <summary>
    /// The plug-in's (020) RemotingClient against the running download service (018) over IPC.
    /// </summary>
    public class UpdateTests : IClassFixture<UpdateServiceFixture>
    {
        private readonly UpdateServiceFixture fixture;

        public UpdateTests(UpdateServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void IsWebServiceRunning_is_true_while_the_update_server_answers()
        {
            Assert.True(new RemotingClient().IsWebServiceRunning());
        }

        [Fact]
        public void IsWebServiceRunning_is_false_while_the_update_server_does_not_answer()
        {
            // Stopping the shared server affects every test in the class, so finally restarts it
            // even if the assertion fails.
            fixture.StopServer();
            try
            {
                Assert.False(new RemotingClient().IsWebServiceRunning());
            }
            finally
            {
                fixture.StartServer();
            }
        }

        [Fact]
        public void CheckForNewUpdates_counts_only_the_newer_builds_of_what_reads_as_a_version_and_stores_them_for_the_plugin()
        {
            // Worked count: Noah 4 has 9.9.1 (newer than the installed 1.0.0), 0.9.0 (older) and
            // "latest" (not a version); Audiogram has 2.11.0 against the stored "2.10.". That
            // makes two updates expected.
            foreach (var build in new[] { "Noah 4/latest", "Audiogram/2.11.0" })
            {
                Directory.CreateDirectory(Path.Combine(fixture.ServerFolder, build));
                File.WriteAllBytes(Path.Combine(fixture.ServerFolder, build, "setup.exe"), new byte[10]);
            }
            var api = new BusinessAPI();
            // This uses the configuration data file the fixture named in
            // BusinessAPI.ConfigurationDataFile.
            api.Initialize(null, NoahAppType.CfgDb);
            // The plug-in stores a module at 2.10.3 cut to five characters.
            object add = new Noah4SystemCommand { Command = Noah4SystemCommandEnum.ADD_CONFIG_INFODB, Data = new Noah4ConfigurationDataByPropertyValue { Scope = "UseInternetUpdate_NoahModules", Property = "NoahModules", Value = "65538;Audiogram;2.10." } };
            // The command is passed by ref; this call stores the module entry that
            // CheckForNewUpdates compares against.
            api.HandleNoahDataWrapper(ref add);

            Assert.Equal(2, new RemotingClient().CheckForNewUpdates());

            foreach (var (scope, build) in new[] { ("NewNoah", UpdateServiceFixture.NewBuild), ("Audiogram", "2.11.0") })
            {
                // The read names only the scope "<name>_BuildNumber". Through ref, the reply
                // replaces the command object with an array of stored entries, and the first
                // entry's value must be the build found.
                object command = new Noah4SystemCommand { Command = Noah4SystemCommandEnum.GET_CONFIG_INFODB, Data = new Noah4ConfigurationDataByPropertyValue { Scope = scope + "_BuildNumber" } };
                api.HandleNoahDataWrapper(ref command);
                Assert.Equal(build, ((Noah4ConfigurationDataByPropertyValue[])command)[0].Value);
            }
        }

        [Fact]
        public void DownloadSpecifBuild_delivers_the_setup_with_progress_and_the_finished_message()
        {
            var messages = new List<string>();
            var client = new RemotingClient();
            client.MessageFromService += messages.Add;

            client.DownloadSpecifBuild(UpdateServiceFixture.NewBuild);

            Assert.Equal("Noah software update is connecting to Privevex update server", messages.First());
            Assert.Equal("Result download finished Ok", messages.Last());
            // Progress messages are those containing a colon, each holding two numbers. The last
            // one must read 300000:300000, the full size of Setup on both sides.
            var progress = messages.Where(m => m.Contains(":")).Select(m => m.Split(':').Select(long.Parse).ToArray()).ToList();
            Assert.NotEmpty(progress);
            Assert.Equal(new[] { fixture.Setup.LongLength, fixture.Setup.LongLength }, progress.Last());
            Assert.Equal(fixture.Setup, File.ReadAllBytes(Path.Combine(fixture.DownloadedBuildFolder(UpdateServiceFixture.NewBuild), "setup.exe")));
        }

        [Fact]
        public void DownloadSpecifBuild_from_another_distribution_point_fetches_the_builds_setup_from_its_folder()
        {
            var messages = new List<string>();
            var client = new RemotingClient();
            client.MessageFromService += messages.Add;

            // The third argument is a full URL to the build's folder under FilesUrl, with the
            // space in "Noah 4" escaped as %20.
            client.DownloadSpecifBuild(UpdateServiceFixture.NewBuild, string.Empty, fixture.FilesUrl + "Noah%204/" + UpdateServiceFixture.NewBuild);

            Assert.Equal("Result download finished Ok", messages.Last());
            Assert.Equal(fixture.Setup, File.ReadAllBytes(Path.Combine(fixture.DownloadedBuildFolder(UpdateServiceFixture.NewBuild), "setup.exe")));
        }

        [Fact]
        public void DownloadSpecifBuild_of_a_build_the_server_lacks_is_reported_as_failed()
        {
            var messages = new List<string>();
            var client = new RemotingClient();
            client.MessageFromService += messages.Add;

            client.DownloadSpecifBuild("9.9.7");

            // A missing build produces exactly this one message, without the connecting message
            // that a successful download begins with.
            Assert.Equal(new[] { "Result download failed" }, messages);
            Assert.False(File.Exists(Path.Combine(fixture.DownloadedBuildFolder("9.9.7"), "setup.exe")));
        }

        [Fact]
        public void Arguments_take_dash_and_slash_switches_and_count_them()
        {
            // One switch is given with "-" and one with "/". Lookups use the name without its
            // prefix and return null for a switch that was not given.
            var arguments = new Program.Arguments(new[] { "-live", "/u" });

            Assert.NotNull(arguments["live"]);
            Assert.NotNull(arguments["u"]);
            Assert.Null(arguments["make_transfer"]);
            Assert.Equal(2, arguments.Count);
            Assert.Equal(0, new Program.Arguments(new string[0]).Count);
        }
    }
}
