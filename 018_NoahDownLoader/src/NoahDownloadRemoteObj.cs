/*
 * Runs the update work the plug-in asks for over IPC. It reads the update server's address from
 * the service's own config file and asks that server for its builds through
 * NoahUpdateServiceClient. It compares those builds with the versions stored in the Noah
 * configuration database, and downloads a chosen build with a Transferred job whose events it
 * forwards as text to the caller's ICallback. It can also serve a local folder over HTTP;
 * StartLocalHttpServer and StopLocalHttpServer share localHttpServer and localHttpPath with
 * ServeLocalFile. updateServerUrl is read in the constructor and read again only when
 * ReInitDownloadService is called.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.BITS;
using NoahDownLoader.ServiceReference2;
using NoahDownLoader.TransProc;
using NoahSystemCS_SharedLib;
using Privevex.Noah.BusinessAPI;
using RemotingTwoWay.App.Globals;
using static log4net.l;

namespace NoahDownLoader
{
    /// <summary>
    /// The object the plug-in calls over IPC: asks the update server (setting UpdateServerUrl) for new versions,
    /// downloads a build into %ProgramData%\PRIVEVEX\Noah\Downloads\Noah4 and reports through the plug-in's callback.
    /// </summary>
    public class NoahDownloadRemoteObj : MarshalByRefObject, IRemotingDistributableObject
    {
        /// <summary>
        /// Fixed texts passed to the caller's callback for the connecting, finished and failed
        /// states; download progress is sent instead as the two byte counts joined by a colon.
        /// </summary>
        public const string ConnectingMessage = "Noah software update is connecting to Privevex update server";
        public const string FinishedMessage = "Result download finished Ok";
        public const string FailedMessage = "Result download failed";
        /// <summary>
        /// The product name the update server uses for Noah itself; it keys the installed Noah
        /// version and is the product DownloadSpecifBuild uses when no program is given.
        /// </summary>
        private const string NoahProductName = "Noah 4";
        private const string SetupFileName = "setup.exe";

        /// <summary>
        /// Root of all downloads: a Noah build goes to DownloadFolder\&lt;build&gt;, a module build
        /// to DownloadFolder\&lt;program&gt;\&lt;build&gt;.
        /// </summary>
        public static readonly string DownloadFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PRIVEVEX", "Noah", "Downloads", "Noah4");

        private string updateServerUrl;
        /// <summary>
        /// Null while no local HTTP server runs; ServeLocalFile reads localHttpPath on every
        /// request, so a restart with a new path applies to later requests.
        /// </summary>
        private HttpListener localHttpServer;
        private string localHttpPath;

        public NoahDownloadRemoteObj()
        {
            ReInitDownloadService();
        }

        /// <summary>
        /// Returning null gives the marshalled object an unlimited remoting lease, so it stays
        /// reachable as long as the service keeps it published.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void ReInitDownloadService()
        {
            // Opens the config file that belongs to this assembly's location rather than the host
            // process's, so the address comes from the service's own .config; without an
            // UpdateServerUrl entry the lookup gives null and reading Value throws.
            updateServerUrl = ConfigurationManager.OpenExeConfiguration(typeof(NoahDownloadRemoteObj).Assembly.Location).AppSettings.Settings["UpdateServerUrl"].Value;
        }

        public bool IsWebServiceRunning()
        {
            try
            {
                // A full GetNoahVersions round trip is the probe: any exception, whether from the
                // address, the binding or the server, counts as not running and is logged with the
                // address.
                GetNoahVersions();
                return true;
            }
            catch (Exception ex)
            {
                log.Error("IsWebServiceRunning: " + updateServerUrl, ex);
                return false;
            }
        }

        /// <summary>
        /// Counts the server's builds newer than the installed Noah and modules (the plug-in stores the modules
        /// in UseInternetUpdate_NoahModules as "id;name;build;..."), and stores the newest of each product for the
        /// plug-in: Noah under the scope NewNoah, a module under its name.
        /// </summary>
        public int CheckForNewUpdates()
        {
            BusinessAPI businessAPI = new BusinessAPI();
            // The business API is initialized before any configuration command; the finally below
            // disposes it on every path, including when the server call throws.
            businessAPI.Initialize(null, NoahAppType.CfgDb);
            try
            {
                NoahVersion noah = BusinessAPI.GetNoahProperties().ClientVersion;
                Dictionary<string, Version> installed = new Dictionary<string, Version>();
                // Only the major, minor and build parts are kept, so an installed 4.12.3456 is
                // compared as exactly that, with no revision.
                installed[NoahProductName] = new Version(noah.FileMajorPart, noah.FileMinorPart, noah.FileBuildPart);
                // The setting holds triples of id;name;build, so the loop steps by three and
                // ignores a trailing incomplete triple: "7;Fit;2.10.;8" yields one module, Fit at
                // 2.10. A missing setting becomes an empty string, which splits into one element
                // and so gives no modules.
                string[] modules = (GetConfiguration(businessAPI, "UseInternetUpdate", "NoahModules") ?? string.Empty).Split(';');
                for (int i = 0; i + 2 < modules.Length; i += 3)
                {
                    // A module whose build text does not parse is not entered, so no server build
                    // of it is ever counted.
                    Version moduleVersion = ReadVersion(modules[i + 2]);
                    if (moduleVersion != null)
                        installed[modules[i + 1]] = moduleVersion;
                }
                int count = 0;
                // Builds are visited in ascending version order, so when several newer builds of
                // one product exist each overwrites the stored entries and the newest remains;
                // every one of them still adds to the count. Null versions sort first and are
                // skipped below.
                foreach (NoahVersionData version in GetNoahVersions().OrderBy(v => ReadVersion(v.BuildNumber)))
                {
                    Version installedVersion, served = ReadVersion(version.BuildNumber);
                    // Skipped are unreadable builds, products that are neither Noah nor in the
                    // module list, and builds not newer than the installed one: with 2.10
                    // installed, a served 2.11 is counted and a served 2.10 is not.
                    if (served == null || !installed.TryGetValue(version.ProductName, out installedVersion) || served <= installedVersion)
                        continue;
                    // Gives configuration scopes such as NewNoah_BuildNumber for Noah, or
                    // Fit_BuildNumber for a module named Fit.
                    string scope = version.ProductName == NoahProductName ? "NewNoah" : version.ProductName;
                    SaveConfiguration(businessAPI, scope, "ProductName", version.ProductName);
                    SaveConfiguration(businessAPI, scope, "BuildNumber", version.BuildNumber);
                    SaveConfiguration(businessAPI, scope, "FileName", version.FileName);
                    SaveConfiguration(businessAPI, scope, "RemoteUrl", version.RemoteUrl);
                    SaveConfiguration(businessAPI, scope, "NewVersion", "True");
                    count++;
                }
                return count;
            }
            finally
            {
                businessAPI.Dispose();
            }
        }

        /// <summary>
        /// The version a build number reads as (the plug-in cuts module versions to five characters, "2.10."), or
        /// null where it reads as none (a server folder "latest"): such entries are left out of the check.
        /// </summary>
        private static Version ReadVersion(string buildNumber)
        {
            Version version;
            return Version.TryParse(buildNumber.TrimEnd('.'), out version) ? version : null;
        }

        /// <summary>
        /// Serves the folder at http://(this machine):8080/noah4/ for the other Noah installations.
        /// </summary>
        public bool StartLocalHttpServer(string httpPath)
        {
            // A running listener is closed first, so a second call replaces the old server instead
            // of leaving two.
            StopLocalHttpServer();
            try
            {
                localHttpPath = httpPath;
                localHttpServer = new HttpListener();
                // The + wildcard binds port 8080 for every host name; if registering the prefix
                // fails, the catch returns false.
                localHttpServer.Prefixes.Add("http://+:8080/noah4/");
                localHttpServer.Start();
                // Only one request is pending at a time; ServeLocalFile queues the next one as
                // soon as it takes a request.
                localHttpServer.BeginGetContext(ServeLocalFile, localHttpServer);
                return true;
            }
            catch (Exception ex)
            {
                log.Error("StartLocalHttpServer", ex);
                localHttpServer = null;
                return false;
            }
        }

        public bool StopLocalHttpServer()
        {
            if (localHttpServer == null)
                return false;
            // Closing ends the pending BeginGetContext; ServeLocalFile then gets an exception from
            // EndGetContext and returns.
            localHttpServer.Close();
            localHttpServer = null;
            return true;
        }

        public void DownloadSpecifBuild(string build, ICallback callback)
        {
            DownloadSpecifBuild(build, string.Empty, callback);
        }

        /// <summary>
        /// Downloads the build of the program (Noah when empty) that the update server holds.
        /// </summary>
        public void DownloadSpecifBuild(string build, string program, ICallback callback)
        {
            string product = string.IsNullOrEmpty(program) ? NoahProductName : program;
            NoahVersionData version = null;
            try
            {
                // Product and build must both match exactly as text; a failed server call is
                // logged and treated as no match, so the caller still gets FailedMessage.
                version = GetNoahVersions().FirstOrDefault(v => v.ProductName == product && v.BuildNumber == build);
            }
            catch (Exception ex)
            {
                log.Error("DownloadSpecifBuild", ex);
            }
            if (version == null)
            {
                log.ErrorFormat("DownloadSpecifBuild: the update server has no build {0} of {1}", build, product);
                Send(callback, FailedMessage);
                return;
            }
            // program is passed on rather than product, so a Noah download still goes to the
            // folder without a program level.
            Download(version.RemoteUrl, build, program, version.FileName, callback);
        }

        /// <summary>
        /// Downloads the setup of the build from another distribution point (remoteUrl is the build's folder).
        /// </summary>
        public void DownloadSpecifBuild(string build, string program, string remoteUrl, ICallback callback)
        {
            // The remote file is always setup.exe inside the given build folder and is saved under
            // that name, so a remoteUrl ending in /4.12 fetches /4.12/setup.exe.
            Download(remoteUrl + "/" + SetupFileName, build, program, SetupFileName, callback);
        }

        private void Download(string remoteUrl, string build, string program, string fileName, ICallback callback)
        {
            // Example: build 4.12 with program Fit goes to DownloadFolder\Fit\4.12;
            // CreateDirectory does nothing if the folder already exists.
            string folder = string.IsNullOrEmpty(program) ? Path.Combine(DownloadFolder, build) : Path.Combine(DownloadFolder, program, build);
            Directory.CreateDirectory(folder);
            Transferred transfer = new Transferred();
            transfer.TransferEvent += (sender, e) =>
            {
                // Each transfer event becomes one callback text; event types not listed here send
                // nothing.
                switch (e.EventType)
                {
                    case TransferreArg.TransEventTypes.Connecting:
                        Send(callback, ConnectingMessage);
                        break;
                    case TransferreArg.TransEventTypes.DownloadModified:
                        BitsJob job = (BitsJob)e.jobObject;
                        Send(callback, job.BytesTotal + ":" + job.BytesTransferred);
                        break;
                    case TransferreArg.TransEventTypes.DownLoadFinsihedOk:
                        Send(callback, FinishedMessage);
                        break;
                    case TransferreArg.TransEventTypes.ErrorInDownload:
                        log.ErrorFormat("Download of {0} failed: {1}", remoteUrl, e.Error);
                        Send(callback, FailedMessage);
                        break;
                }
            };
            // The file is saved as fileName in that folder; the caller learns the outcome only
            // through the events above.
            transfer.Download(remoteUrl, Path.Combine(folder, fileName));
        }

        private static void Send(ICallback callback, string message)
        {
            try
            {
                // A failing callback, for example from a plug-in that has gone away, is only
                // logged, so the download and the service keep running.
                callback.Callback(message);
            }
            catch (Exception ex)
            {
                log.Error("Callback: " + message, ex);
            }
        }

        private NoahVersionData[] GetNoahVersions()
        {
            // A new client is made for each call and aborted in every case, so no channel stays
            // open between calls; an exception from the call still reaches the caller.
            NoahUpdateServiceClient client = new NoahUpdateServiceClient(updateServerUrl);
            try
            {
                return client.GetNoahVersions();
            }
            finally
            {
                client.Abort();
            }
        }

        private static void SaveConfiguration(BusinessAPI businessAPI, string scope, string property, string value)
        {
            // Saving removes scope_property and then adds it again, so a value is replaced rather
            // than stored twice.
            object remove = new Noah4SystemCommand { Command = Noah4SystemCommandEnum.REMOVE_CONFIG_INFODB, Data = new Noah4ConfigurationDataByPropertyValue { Scope = scope + "_" + property } };
            businessAPI.HandleNoahDataWrapper(ref remove);
            object add = new Noah4SystemCommand { Command = Noah4SystemCommandEnum.ADD_CONFIG_INFODB, Data = new Noah4ConfigurationDataByPropertyValue { Scope = scope + "_" + property, Property = property, Value = value } };
            businessAPI.HandleNoahDataWrapper(ref add);
        }

        private static string GetConfiguration(BusinessAPI businessAPI, string scope, string property)
        {
            object get = new Noah4SystemCommand { Command = Noah4SystemCommandEnum.GET_CONFIG_INFODB, Data = new Noah4ConfigurationDataByPropertyValue { Scope = scope + "_" + property } };
            businessAPI.HandleNoahDataWrapper(ref get);
            // A null result means there is no entry; otherwise the value of the first entry
            // returned is used.
            return get == null ? null : ((Noah4ConfigurationDataByPropertyValue[])get)[0].Value;
        }

        private void ServeLocalFile(IAsyncResult result)
        {
            HttpListener server = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                // EndGetContext throws once the listener is closed; the next request is queued
                // before this one is served, so several requests can be handled at the same time.
                context = server.EndGetContext(result);
                server.BeginGetContext(ServeLocalFile, server);
            }
            catch (Exception)
            {
                return; // stopped
            }
            using (HttpListenerResponse response = context.Response)
            {
                // The path after /noah4/ is unescaped, split at '/' and each segment is combined
                // under localHttpPath, so /noah4/4.12/setup.exe maps to
                // localHttpPath\4.12\setup.exe.
                string path = Path.Combine(new[] { localHttpPath }.Concat(Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring("/noah4/".Length)).Split('/')).ToArray());
                if (!File.Exists(path))
                {
                    // Disposing the response through the using sends the 404 with an empty body.
                    response.StatusCode = 404;
                    return;
                }
                using (FileStream input = File.OpenRead(path))
                {
                    // The length is set before copying so the file is sent with a Content-Length
                    // header rather than chunked.
                    response.ContentLength64 = input.Length;
                    input.CopyTo(response.OutputStream);
                }
            }
        }
    }
}
