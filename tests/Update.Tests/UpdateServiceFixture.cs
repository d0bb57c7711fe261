/*
 * Sets up one shared environment for the update tests. It creates a server folder holding two Noah
 * 4 builds, a configuration data file naming the installed version, an update server listening on
 * the address read from the download service's own exe config, and that service started under
 * mono-service. The constructor blocks until the service answers IsWebServiceRunning through
 * RemotingClient. StartServer and StopServer let a test take the update server down and bring it
 * back on the same folder and address. Dispose signals the service, kills it if it is still
 * running after ten seconds, stops the server, and deletes the server folder and any downloaded
 * build folders.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NoahDownLoader;
using NoahInternetUpdatePlugin;
using NoahUpdateServer;
using Privevex.Noah.BusinessAPI;

namespace Update.Tests
{
    /// <summary>
    /// The download service (018) run as a service in a process of its own (mono-service, as the README starts it)
    /// and, at the address its config names, a stand-in update server whose folder holds an older and a newer
    /// Noah 4 build. Both processes keep the configuration data in a temporary file, which holds the installed Noah's
    /// version (InstalledNoah).
    /// </summary>
    public sealed class UpdateServiceFixture : IDisposable
    {
        public const string NewBuild = "9.9.1";
        public const string OldBuild = "0.9.0";
        public const string InstalledNoah = "1.0.0";

        public readonly string ServerFolder = Path.Combine(Path.GetTempPath(), "UpdateTests_" + Guid.NewGuid().ToString("N"));
        public readonly byte[] Setup = new byte[300000];
        public readonly string FilesUrl;
        private UpdateServer server;
        private readonly string serverAddress;
        private readonly Process service;

        public UpdateServiceFixture()
        {
            // The fixed seed gives Setup the same content on every run, and the tests compare
            // downloaded files with it byte for byte.
            new Random(7).NextBytes(Setup);
            Directory.CreateDirectory(Path.Combine(ServerFolder, "Noah 4", NewBuild));
            Directory.CreateDirectory(Path.Combine(ServerFolder, "Noah 4", OldBuild));
            File.WriteAllBytes(Path.Combine(ServerFolder, "Noah 4", NewBuild, "setup.exe"), Setup);
            // This build's version is below InstalledNoah, so it should not count as an update.
            File.WriteAllBytes(Path.Combine(ServerFolder, "Noah 4", OldBuild, "setup.exe"), new byte[10]);
            // The path is set before the service starts and is handed to it through
            // NOAH_CONFIGURATION_DATA, so both processes use the same file.
            BusinessAPI.ConfigurationDataFile = Path.Combine(ServerFolder, "ConfigurationData.xml");
            File.WriteAllText(BusinessAPI.ConfigurationDataFile, "<ConfigurationData><Noah Version=\"" + InstalledNoah + "\" /></ConfigurationData>");

            var exe = typeof(NoahDownLoadService).Assembly.Location;
            var address = new Uri(ConfigurationManager.OpenExeConfiguration(exe).AppSettings.Settings["UpdateServerUrl"].Value);
            // Only the scheme, host and port are kept; the server is started on that root and
            // FilesUrl is built from it.
            serverAddress = address.GetLeftPart(UriPartial.Authority);
            StartServer();
            FilesUrl = serverAddress + "/" + UpdateServer.FilesPath;

            // --no-daemon keeps mono-service in the foreground, so the returned Process stays the
            // service that Dispose waits on and kills. The lock file lives in this fixture's own
            // folder.
            var start = new ProcessStartInfo("mono-service", "--no-daemon -l:\"" + Path.Combine(ServerFolder, "service.lock") + "\" \"" + exe + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["NOAH_CONFIGURATION_DATA"] = BusinessAPI.ConfigurationDataFile;
            service = Process.Start(start);
            // Each failed call is caught and retried after 200 ms while tries is below 100; the
            // exception from the 101st failure escapes the constructor.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new RemotingClient().IsWebServiceRunning();
                    break;
                }
                catch (Exception) when (tries < 100)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public void StartServer()
        {
            // A new UpdateServer is created on every call rather than restarting the stopped one,
            // and it serves ServerFolder at serverAddress.
            server = new UpdateServer(ServerFolder, serverAddress);
            server.Start();
        }

        public void StopServer()
        {
            server.Stop();
        }

        public string DownloadedBuildFolder(string build)
        {
            return Path.Combine(NoahDownloadRemoteObj.DownloadFolder, build);
        }

        public void Dispose()
        {
            // mono-service stops the service (OnStop) on SIGTERM.
            Process.Start("kill", service.Id.ToString()).WaitForExit();
            // This gives the service's stop handling ten seconds before the process is forced
            // down.
            if (!service.WaitForExit(10000))
                service.Kill();
            server.Stop();
            Directory.Delete(ServerFolder, true);
            // These are the build the download tests fetch and the build that is requested but
            // absent from the server.
            foreach (var build in new[] { NewBuild, "9.9.7" })
            {
                if (Directory.Exists(DownloadedBuildFolder(build)))
                    Directory.Delete(DownloadedBuildFolder(build), true);
            }
        }
    }
}
