/*
 * Implements a settings plugin page that lets a user with the develop role turn on automatic
 * updates, check a remote update service for newer builds, and download and run setup programs for
 * the main program and for add-on modules. Settings live in a configuration store behind the
 * business API as keys of the form scope_property, written by SaveConfiguration and read by
 * GetConfiguration. Most refreshes run the same sequence: GetDatabaseValues loads the stored
 * options and build number, GetInstalledPrivevexNoah4Modules rebuilds the module list from
 * installed modules, and InsertValuesInDataGrid fills the grid from both. Check and install work
 * runs on a BackgroundWorker, while download progress and completion arrive as text messages from
 * RemotingClient and are marshalled onto the UI dispatcher. The last selected grid row, held in
 * _internetUpdatable, decides which setup program is run and which version is recorded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Forms;
using Microsoft.Win32;
using NOAHConsoleLib.Common;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using UserManager;
using System.Windows.Threading;
using log4net;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using NoahSystemCS_SharedLib;
using Privevex.Noah.BusinessAPI;
using BusinessSystemExternalControlsLibrary;

namespace NoahInternetUpdatePlugin
{
    [Serializable]
    public partial class NoahInternetUpdate : IPlugin
    {
        /// <summary>
        /// Console object handed in by the host through the NOAHConsoleObject property; the page
        /// only stores and returns it.
        /// </summary>
        private INOAHConsoleObject _NOAHConsoleObject;
        /// <summary>
        /// Logger created in InitLogging; nearly every method logs through it, and the catch blocks
        /// assume it is already set.
        /// </summary>
        private log4net.ILog _log;
        /// <summary>
        /// Menu whose child items AddTrayMenu clones into a host tray item.
        /// </summary>
        private ContextMenu _pluginMenu;
        /// <summary>
        /// Properties fetched by GetNoahVersion; ClientVersion supplies the installed version
        /// compared against stored builds.
        /// </summary>
        private NoahProperties _NoahProperties;
        /// <summary>
        /// Folder served by the local HTTP distribution server; loaded from the store and written
        /// back by SaveToCfgDb.
        /// </summary>
        private string _LocalHttpServerPath = string.Empty;
        /// <summary>
        /// Base URL for downloads from a local distribution point; when non-empty, the install
        /// worker downloads from it instead of the update service.
        /// </summary>
        private string _RemoteHttpServerPath = string.Empty;
        /// <summary>
        /// Flat "id;name;build" list of installed modules, rebuilt on each refresh and saved under
        /// UseInternetUpdate_NoahModules.
        /// </summary>
        private string _InstalledPrivevexNoah4Modules;
        /// <summary>
        /// Build number of the main-program entry; read from the store and replaced by
        /// CompareBuildNumbers when a newer build is listed.
        /// </summary>
        private string _buildNumber;
        /// <summary>
        /// Download folder; Loaded sets it to a folder under CommonApplicationData, and
        /// GetDatabaseValues replaces it when a stored value exists.
        /// </summary>
        private string _DownloadFolder;
        private bool _UseInternetUpdate;
        private bool _AutomaticDownlaod;
        /// <summary>
        /// These four arrays hold at most one element each, set in GetDatabaseValues from the
        /// product-specific scope.
        /// </summary>
        private string[] _ProductNames;
        private string[] _BuildNumbers;
        private string[] _FileNames;
        private string[] _RemoteUrls;
        /// <summary>
        /// Modules with a newer build than the installed one, rebuilt by
        /// GetInstalledPrivevexNoah4Modules and extended by GetAllModulesInDb before rows are added
        /// to the grid.
        /// </summary>
        private List<InternetUpdatable> listPrivevexNoah4Modules = new List<InternetUpdatable>();
        /// <summary>
        /// True while this page has started the local HTTP distribution server; SetHttpServer_Click
        /// uses it to toggle between start and stop.
        /// </summary>
        private bool _isRunningLocalDistPoint;
        /// <summary>
        /// Client for the update service; it downloads builds, starts the local HTTP server and
        /// raises MessageFromService with progress and result text.
        /// </summary>
        private RemotingClient _ServerObj;
        /// <summary>
        /// Role of the current user, filled by Init; only the develop role can change anything on
        /// the page.
        /// </summary>
        private UserManager.UserRole _userRole;
        /// <summary>
        /// Count of new versions reported by the last CheckForNewUpdates; written on the worker
        /// thread and read in the completed handler.
        /// </summary>
        private int NoOfVersions;
        /// <summary>
        /// Property names handled by GetDatabaseValues and SaveToCfgDb; the switch statements in
        /// both methods key on these exact strings, so a new setting needs a name here and a case
        /// there.
        /// </summary>
        private readonly List<string> _propertyInfos = new List<string>()
                                                               {"DownloadFolder","UseInternetUpdate",
                                                                "AutomaticDownload","Email",
                                                                "ProductName","BuildNumber","FileName","RemoteUrl",
                                                                "LocalHttpServerPath","RemoteHttpServerPath"};
        /// <summary>
        /// The last selected row found by GetListOfSelectedProgramsToUpdate; InstallDownloadedFiles
        /// and the install completed handler both read it to pick the program and build.
        /// </summary>
        private InternetUpdatable _internetUpdatable;
        /// <summary>
        /// Worker for the current check or install run; replaced with a new instance on each button
        /// click.
        /// </summary>
        private BackgroundWorker mWorker;
        /// <summary>
        /// Backing field for the lazy _businessAPI property; CloseBusinessAPI disposes it and sets
        /// it back to null.
        /// </summary>
        private Privevex.Noah.BusinessAPI.BusinessAPI m_businessAPI;

        /// <summary>
        /// Builds the page, sets up logging, and subscribes to service messages and load and unload
        /// events; the real data loading waits for Loaded.
        /// </summary>
        public NoahInternetUpdate()
        {
            try
            {
               
                // The wait cursor covers component setup, and the line after the catch block
                // restores the arrow whether or not setup failed.
                this.Cursor = System.Windows.Input.Cursors.Wait;
                InitializeComponent();
               
                // Logging is configured after InitializeComponent, so _log does not exist yet if
                // that earlier call throws.
                InitLogging();
                
                // The service message handler is attached once here and stays subscribed for the
                // life of the page.
                _ServerObj = new RemotingClient();
                _ServerObj.MessageFromService += _ServerObj_MessageFromService;
				
				this.Loaded += NoahInternetUpdate_Loaded;
                this.Unloaded += NoahInternetUpdate_Unloaded;
            }
            catch (Exception ex)
            {
                _log.Error("NoahInternetUpdate()", ex);
            }
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

      
        /// <summary>
        /// Loads user, language and stored settings when the page appears, then decides whether
        /// editing is allowed. Any user other than develop, or a last-used server that is not this
        /// machine, gets the disabled panel.
        /// </summary>
        private void NoahInternetUpdate_Loaded(object sender, RoutedEventArgs e)
         {
            try
            {
               
                if (_log.IsInfoEnabled)
                {
                    _log.InfoFormat("NoahInternetUpdate.NoahInternetUpdate_Loaded: ");
                }
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("NoahInternetUpdate.NoahInternetUpdate_Loaded: User level: {0}", _userRole != null ? _userRole.RoleID.ToString() : "No current role");
                }

                // Init yields 0 when the API reports no language; 0 is replaced by 1033 before it
                // is passed to SetLanguage.
                int languageID = Init();
                if (languageID == 0)
                    languageID = 1033;
                PRIVEVEX.Noah.CommonUtil.Text.SetLanguage(languageID);
                // Both boxes start unchecked so that a user who gets the disabled panel sees no
                // stale stored state; GetDatabaseValues sets them again on the editable path.
                chkAutomaticInternetUpdate.IsChecked = false;
                chkAutomaticDownload.IsChecked = false;
                if (_userRole != null)
                {
                    // Returning here leaves the controls disabled and skips all database reads for
                    // non-develop roles.
                    if (_userRole.RoleID != NoahSystemCS_SharedLib.RoleID.develop)
                    {
                        EnableDisable(false);
                        return;
                    }


                    if (GetSettingsInfo())
                    {
                        // Sets the default download folder before GetDatabaseValues, which
                        // replaces it only when the store holds a DownloadFolder value.
                        _DownloadFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"PRIVEVEX\Noah\Downloads\Noah4");
                        EnableDisable(true);
                        // Order matters here: GetDatabaseValues fills _buildNumber and
                        // _BuildNumbers, GetInstalledPrivevexNoah4Modules rebuilds the module
                        // list, and InsertValuesInDataGrid reads both.
                        GetDatabaseValues();
                        GetNoahVersion();

                        _InstalledPrivevexNoah4Modules = GetInstalledPrivevexNoah4Modules();
                        // Publishes the installed-module list to the store under
                        // UseInternetUpdate_NoahModules on every load.
                        SaveConfiguration("UseInternetUpdate", "NoahModules", _InstalledPrivevexNoah4Modules);
                        InsertValuesInDataGrid(false);
                    }
                    else
                    {
                        EnableDisable(false);
                    }
                }
                else
                {
                    EnableDisable(false);
                }
            }
            catch (Exception ex)
            {
                _log.Error("NoahInternetUpdate_Loaded()", ex);
            }
        }

        /// <summary>
        /// Disposes the business API when the page leaves the visual tree; a later access through
        /// _businessAPI creates a new instance.
        /// </summary>
        private void NoahInternetUpdate_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_log.IsInfoEnabled)
                {_log.Info("NoahInternetUpdate_Unloaded()");}
                CloseBusinessAPI();
            }
            catch (Exception ex)
            {
                _log.Error("NoahInternetUpdate_Unloaded()", ex);
            }
        }

       
        
        /// <summary>
        /// Gets the current user's role through UserManager into _userRole and returns the API
        /// language ID. On any failure it logs, shows the connection error and returns 1033,
        /// leaving _userRole as it was, which on first load is null, so Loaded then disables the
        /// page.
        /// </summary>
        private int Init()
        {
            try
            {

                UserManager.UserManager manager = new UserManager.UserManager(_businessAPI, null); 
                manager.SetCurrentUserUM(out _userRole);
                return _businessAPI.LanguageID;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("NoahInternetUpdate.Init: Exception caught: {0}", ex);
                ShowErrorMsg("PluginFailedToConnectToNoah");
                return 1033;
            }
        }

        /// <summary>
        /// Handles text from the update service. Text with no colon is a status: the connecting
        /// text only changes the label, the finished-OK text hides the progress bar and runs
        /// InstallDownloadedFiles, and any other status hides it and shows a failure box. Text with
        /// a colon is read as "total:transferred" progress.
        /// </summary>
        private void _ServerObj_MessageFromService(string status)
        {
            // Example: "1000:250" splits into total "1000" and transferred "250"; "Connecting..."
            // stays one element and is handled as a status.
            string[] message = status.Split(':');
            if (message.Length == 1)
            {
                if (status == "Noah software update is connecting to Privevex update server")
                {
                    // This event may come from a non-UI thread, so every control change goes
                    // through InvokeIfRequired on the control's dispatcher.
                    circularProgressBar.Dispatcher.InvokeIfRequired(() => circularProgressBar.lbStatus.Content = "Connecting", DispatcherPriority.Normal);
                }
                else
                {
                    circularProgressBar.Dispatcher.InvokeIfRequired(() =>
                                                                        {
                                                                            circularProgressBar.Visibility = System.Windows.Visibility.Hidden;
                                                                            EnableDisable(true);
                                                                        }, DispatcherPriority.Normal);   
                    // The match is on the exact text, so any other final status, including a
                    // success worded differently, ends up in the failure branch.
                    if (status == "Result download finished Ok")
                    {
                          // Called directly on the event's thread, not through the dispatcher,
                          // after the dispatcher call above that re-enables the controls.
                          InstallDownloadedFiles();
                    }
                    else
                    {
                        circularProgressBar.Dispatcher.InvokeIfRequired(() =>
                                                                           {
                                                                               BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show("Download failed or connection to the Privevex web server was interupted - Please try again later");
                                                                               return;
                                                                           }, DispatcherPriority.Normal);
                    }
                    return;
                }
            }
            else
            {
                // Only the first two parts are used; extra colon-separated parts are ignored.
                string totbytes = message[0];
                string tranfered = message[1];
                circularProgressBar.Dispatcher.InvokeIfRequired(() =>
                                                                    {
                                                                        circularProgressBar.lbStatus.Content = "Downloading";
                                                                        circularProgressBar.UpdateDialog(totbytes, tranfered);
                                                                        
                                                                       
                                                                        return;
                                                                    }, DispatcherPriority.Normal);
                
            }
        }

        /// <summary>
        /// Runs the setup program for the row held in _internetUpdatable and then refreshes the
        /// grid. A module setup is started from a folder named after the program and build, and the
        /// call waits for it to exit. The main-program setup sits in a folder named by
        /// _buildNumber, gets a fixed argument string, and is not waited on.
        /// </summary>
        private void InstallDownloadedFiles()
        {
            try
            {
                string setupPath = string.Empty;
                ProcessStartInfo procStartInfo;

                // _internetUpdatable must already be set by GetListOfSelectedProgramsToUpdate; the
                // program name is compared in upper case against the fixed main-program name.
                if (_internetUpdatable.PrgName.ToUpper() != "NOAH 4")
                {

                    // Example: program "ModA" build "1.2.3" runs
                    // CommonApplicationData\PRIVEVEX\Noah\Downloads\Noah4\ModA\1.2.3\setup.exe;
                    // this path is fixed and does not follow _DownloadFolder.
                    setupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"PRIVEVEX\Noah\Downloads\Noah4\" + _internetUpdatable.PrgName + @"\" + _internetUpdatable.Build + @"\" + @"setup.exe");
                    procStartInfo = new ProcessStartInfo
                    {
                        FileName = setupPath
                    };
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("NoahInternetUpdate.InstallDownloadedFiles: Setup path file: {0}", setupPath);
                    }
                    // A failed start or wait of a module setup is only logged, so the refresh
                    // below still runs.
                    try
                    {
                        using (Process proc = Process.Start(procStartInfo))
                        {
                            proc.WaitForExit();
                        }
                    }
                    catch (Exception Exc)
                    {
                        _log.ErrorFormat("NoahInternetUpdatePlugin.NoahInternetUpdate::InstallDownloadedFiles: {0}", Exc);
                    }
                }

                else
                {
                    // Uses _buildNumber rather than _internetUpdatable.Build, so the folder comes
                    // from the stored main-program build.
                    setupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"PRIVEVEX\Noah\Downloads\Noah4\" + _buildNumber + @"\" + @"setup.exe");
                    procStartInfo = new ProcessStartInfo
                    {
                        FileName = setupPath,
                        Arguments = "/v\"INTERNETUPDATE=1\""
                    };
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("NoahInternetUpdate.InstallDownloadedFiles: Setup path file: {0}", setupPath);
                    }


                    Process.Start(procStartInfo);
                }

                // Reloads stored values and rebuilds the module list and grid so that rows
                // installed just now drop out.
                GetDatabaseValues();
                
                GetNoahVersion();

                _InstalledPrivevexNoah4Modules = GetInstalledPrivevexNoah4Modules();
                SaveConfiguration("UseInternetUpdate", "NoahModules", _InstalledPrivevexNoah4Modules);
                InsertValuesInDataGrid(false);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("InstallDownloadedFiles: {0}", ex);
                // Rethrown after logging, so the caller, the service event or the dispatcher
                // action in the install worker, sees the failure.
                throw;
            }
        }

        #region IPlugin Members

        /// <summary>
        /// Configures log4net from a shared copy of this assembly's .config file under
        /// CommonApplicationData\PRIVEVEX\Noah\ConfigFiles, falling back to the file beside the
        /// assembly. ConfigureAndWatch reloads it when it changes. If neither file exists, the
        /// logger is still created, just without this configuration.
        /// </summary>
        private void InitLogging()
        {
            string configFile = Assembly.GetExecutingAssembly().Location + ".config";
            FileInfo config = new System.IO.FileInfo(Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), String.Format(@"PRIVEVEX{0}Noah{0}ConfigFiles{0}{1}", System.IO.Path.DirectorySeparatorChar, System.IO.Path.GetFileName(configFile))));
            if (!config.Exists) config = new System.IO.FileInfo(configFile);
            if (config.Exists) log4net.Config.XmlConfigurator.ConfigureAndWatch(log4net.LogManager.GetRepository(), config);
            _log = LogManager.GetLogger(
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Loads the icon from the embedded resource; returns null when the resource is missing or
        /// the icon cannot be built.
        /// </summary>
        public System.Drawing.Icon CaptionIcon
        {
            get
            {
                try
                {
                    Assembly myExecutingAssembly = Assembly.GetExecutingAssembly();
                    // The stream is fetched once for the null test and again for the icon, so the
                    // icon gets a stream of its own.
                    if (myExecutingAssembly.GetManifestResourceStream("NoahInternetUpdatePlugin.Plugin.ico") == null)
                    {
                        
                        return null;
                    }
                    else
                    {
                        return new System.Drawing.Icon(myExecutingAssembly.GetManifestResourceStream("NoahInternetUpdatePlugin.Plugin.ico"));
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("NoahInternetUpdate.CaptionIcon: " + ex);
                    
                    return null;
                }
            }
        }

        /// <summary>
        /// Caption and GroupCaption are localized lookups, so they follow the language set in
        /// Loaded.
        /// </summary>
        public string Caption
        {
            get
            {
                return PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:Caption");
            }
        }

        public int SubIndex
        {
            get { return 0; }
        }

        public bool HasTrayMenu
        {
            get { return false; }
        }

        public bool CanClose()
        {
            return true;
        }

        public INOAHConsoleObject NOAHConsoleObject
        {
            get { return _NOAHConsoleObject; }
            set { _NOAHConsoleObject = value; }
        }

        public string GroupCaption
        {
            get { return PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:GroupCaption"); }
        }

        /// <summary>
        /// Sets the tray item's text and copies the children of _pluginMenu into it only when it
        /// has none yet, so calling it again does not add duplicates.
        /// </summary>
        public void AddTrayMenu(System.Windows.Forms.MenuItem itm)
        {
            try
            {
                itm.Text = this.Caption;
                if (itm.MenuItems.Count == 0)
                {
                    foreach (System.Windows.Forms.MenuItem child in this._pluginMenu.MenuItems)
                    {
                        // CloneMenu is used because a menu item can belong to only one parent
                        // menu.
                        itm.MenuItems.Add(child.CloneMenu());
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("NoahInternetUpdate.AddTrayMenu: " + ex);
            }
        }

        /// <summary>
        /// Fixed group number given to the host; the value is used as is.
        /// </summary>
        public int Group
        {
            get { return 6; }
        }

        /// <summary>
        /// Returns a new empty list on every call; the page offers no sub-items.
        /// </summary>
        public List<SubItem> SubItems
        {
            get
            {
                try
                {
                    return new List<SubItem>();
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("NoahInternetUpdate.SubItems: " + ex);
                    throw;
                }
            }
        }

        public void ActivateSubItem(Guid guid)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine("ActivateSubItem(" + guid.ToString() + ")");
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("NoahInternetUpdate.ActivateSubItem: " + ex);
                throw;
            }
        }

        public bool Initialize()
        {
            return true;
        }

        public PluginType Plugin
        {
            get { return PluginType.Noah4Settings; }
        }

        /// <summary>
        /// Ignores every plugin message and returns null.
        /// </summary>
        public object SendMessage(PluginMsg Msg)
        {
            return null;
        }

        #endregion

        #region Helper methods
        
        /// <summary>
        /// Creates the business API on first use and opens it with the CfgDb application type. If
        /// initialization throws, the field is reset to null before rethrowing, so a half-built
        /// instance is never cached and the next access tries again.
        /// </summary>
        private Privevex.Noah.BusinessAPI.BusinessAPI _businessAPI
        {
            get
            {
                if (m_businessAPI == null)
                {
                    try
                    {
                        m_businessAPI = new Privevex.Noah.BusinessAPI.BusinessAPI();
                        m_businessAPI.Initialize(null, Privevex.Noah.BusinessAPI.NoahAppType.CfgDb);
                    }
                    catch (Exception)
                    {
                        m_businessAPI = null;
                        throw;
                    }
                }
                return m_businessAPI;
            }
        }

        /// <summary>
        /// Disposing and nulling together let the lazy property create a fresh instance on the next
        /// access after an unload.
        /// </summary>
        private void CloseBusinessAPI()
        {
            if (m_businessAPI != null)
            {
                m_businessAPI.Dispose();
                m_businessAPI = null;
            }
        }

        /// <summary>
        /// Refreshes _NoahProperties and returns the client version as "major.minor.build", for
        /// example 4.12.3 gives "4.12.3"; the revision part is dropped so the string matches the
        /// three-part build numbers kept in the store.
        /// </summary>
        private string GetNoahVersion()
        {
            _NoahProperties = Privevex.Noah.BusinessAPI.BusinessAPI.GetNoahProperties();
            return _NoahProperties.ClientVersion.FileMajorPart + "." + _NoahProperties.ClientVersion.FileMinorPart + "." + _NoahProperties.ClientVersion.FileBuildPart;
        }

        /// <summary>
        /// Adds a row for each module found only through configuration scopes: the scope prefix
        /// must not already match a listed program name or equal NEWNOAH, ProductName and
        /// BuildNumber must be non-empty, NewVersion must be the text "True", and IsModuleInstalled
        /// must not find that build installed.
        /// </summary>
        private void GetAllModulesInDb()
        {
            if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("NoahInternetUpdate.GetAllModulesInDb: ");
            }
            foreach (string scope in GetAllScopesInCfgDb())
            {
                // Only keys with exactly one underscore are used; "ModA_BuildNumber" gives prefix
                // "ModA", while "Mod_A_BuildNumber" splits into three parts and is skipped.
                string[] dbScope = scope.Split('_');
                if (dbScope.Length == 2)
                {
                    if (listPrivevexNoah4Modules.Find(item => item.PrgName == dbScope[0]) == null)
                    {
                        if (dbScope[0].ToUpper() != "NEWNOAH")
                        {
                            // One variable serves all three lookups, and GetConfiguration leaves
                            // it unchanged when a key is missing, so a missing ProductName or
                            // NewVersion keeps the value read just before.
                            object objProp = null;
                            GetConfiguration(dbScope[0], "BuildNumber", ref objProp);
                            string buildNo = Convert.ToString(objProp);
                            GetConfiguration(dbScope[0], "ProductName", ref objProp);
                            string prgName = Convert.ToString(objProp);
                            GetConfiguration(dbScope[0], "NewVersion", ref objProp);
                            string newVersion = Convert.ToString(objProp);
                           
                            // NewVersion must equal the exact string "True", the form
                            // bool.ToString produces; "true" or "1" do not count.
                            if (!String.IsNullOrEmpty(prgName) && !string.IsNullOrEmpty(buildNo) && newVersion == "True")
                            {
                                if (!IsModuleInstalled(buildNo, dbScope[0]))
                                {
                                    if (_log.IsDebugEnabled)
                                    {
                                        _log.DebugFormat("GetModulesInDb Adding: {0} ", prgName);
                                    }
                                    listPrivevexNoah4Modules.Add(new InternetUpdatable
                                                                  {
                                                                      PrgName = prgName,
                                                                      Build = buildNo,
                                                                      IsDownloaded = false,
                                                                      Selected = false
                                                                  });
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool IsModuleInstalled(string buildNo, string prgName)
        {
            if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("IsModuleInstalled buildno: {0} moduleid: {1} ", buildNo, prgName);
            }
            foreach (Privevex.Noah.BusinessAPI.Module module in _businessAPI.Modules)
            {
                if (UseManufacture(module.Manufacturer.Code))
                {
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("IsModuleInstalled Module.name {0} ", module.Name);
                    }
                    if (module.Name.ToUpper() == prgName.ToUpper())
                    {
                        // A module with no version number becomes empty here and cannot match a
                        // non-empty build.
                        string installedVersion = module.ModuleVersionNumber ?? string.Empty;
                        if (installedVersion.Length > 5)
                        {
                            installedVersion = installedVersion.Remove(5);
                        }
                        if (installedVersion == buildNo)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private string GetInstalledPrivevexNoah4Modules()
        {
            string _noahcollection = string.Empty;
            // A new list replaces the old one, so rows added earlier by GetAllModulesInDb are
            // dropped; InsertValuesInDataGrid calls GetAllModulesInDb again to add them back.
            listPrivevexNoah4Modules = new List<InternetUpdatable>();
            foreach (Privevex.Noah.BusinessAPI.Module module in _businessAPI.Modules)
            {
                if (UseManufacture(module.Manufacturer.Code))
                {
                    // The separator goes in before each entry after the first, so the result has
                    // no leading or trailing semicolon.
                    if (_noahcollection != string.Empty)
                    {
                        _noahcollection += ";";
                    }
                    object objProp = null;
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("Saving: {0} {1} Noah 4", module.Name, "ProductName");
                    }
                    GetConfiguration(module.Name, "ProductName", ref objProp);
                    // A missing ProductName key marks the module as unseen; the keys written below
                    // seed its scope with the installed build and NewVersion "False".
                    if (objProp == null)
                    {
                        SaveConfiguration(module.Name, "ProductName", module.Name);
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} {2}", module.Name, "BuildNumber", module.ModuleVersionNumber);
                        }
                        string installedVersion;
                        if (module.ModuleVersionNumber != null)
                        {
                            installedVersion = module.ModuleVersionNumber;
                             if (module.ModuleVersionNumber.Length > 5)
                            {
                                installedVersion = module.ModuleVersionNumber.Remove(5);
                            }
                                
                        }
                        else
                        {
                            installedVersion = "1.0.0";
                        }
                        
                        SaveConfiguration(module.Name, "BuildNumber", installedVersion);
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} Setup.exe", module.Name, "FileName");
                        }
                        SaveConfiguration(module.Name, "FileName", "Setup.exe");
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} http://localhost/BITStest/Noah4.zip", module.Name, "RemoteUrl");
                        }
                        SaveConfiguration(module.Name, "RemoteUrl", "http://localhost/BITStest/Noah4.zip");
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} False", module.Name, "NewVersion");
                        }
                        SaveConfiguration(module.Name, "NewVersion", "False");
                    }
                    else
                    {
                        // objProp still holds the ProductName read above; this call replaces it
                        // with BuildNumber when that key exists.
                        GetConfiguration(module.Name, "BuildNumber", ref objProp);
                        string modulInDBBuildNo = Convert.ToString(objProp);
                        string[] buildNoString = modulInDBBuildNo.Split('.');
                        
                        // Only a stored build with exactly three dot-separated parts is compared;
                        // other shapes never add a row.
                        if (buildNoString.Length == 3)
                        {
                            if (module.ModuleVersionNumber != null)
                            {
                                if (_log.IsDebugEnabled)
                                {
                                    _log.DebugFormat("Val2: {0} Val1: {1} ", modulInDBBuildNo, module.ModuleVersionNumber);
                                }
                                if (CompareVersionStrings(modulInDBBuildNo, module.ModuleVersionNumber) > 0)
                                {
                                    GetConfiguration(module.Name, "ProductName", ref objProp);
                                    string prdctName = Convert.ToString(objProp);
                                    if (_log.IsDebugEnabled)
                                    {
                                        _log.DebugFormat("GetInstalledPrivevexNoah4Modules Adding: {0} ", prdctName);
                                    }
                                    listPrivevexNoah4Modules.Add(new InternetUpdatable
                                                                  {
                                                                      Build = modulInDBBuildNo,
                                                                      IsDownloaded = false,
                                                                      PrgName = prdctName,
                                                                      Selected = false
                                                                  });
                                }
                            }
                        }
                    }
                    // The list entry uses the same five-character cut and "1.0.0" default as the
                    // seeding above.
                    if (String.IsNullOrEmpty(module.ModuleVersionNumber))
                    {
                        _noahcollection += module.ModuleID + ";" + module.Name + ";" + "1.0.0";
                    }
                    else
                    {
                        string buildNo = module.ModuleVersionNumber;
                        if (module.ModuleVersionNumber.Length > 5)
                        {
                            buildNo = module.ModuleVersionNumber.Remove(5);
                        }
                        _noahcollection += module.ModuleID + ";" + module.Name + ";" + buildNo; 
                    }
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("Result: {0} ", _noahcollection);
                    }
                }
            }
            if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("Return result: {0}", _noahcollection);
            }
            return _noahcollection;
        }

        /// <summary>
        /// Returns true when the manufacturer code appears in the ManufactureIds app setting, split
        /// on every character of ManufactureIdsDelimiter. With no setting the delimiter is ";" and
        /// the list is "1", so only code 1 is accepted. Entries that are not integers are skipped:
        /// "1;x;5" accepts 1 and 5.
        /// </summary>
        private bool UseManufacture(short code)
        {
            if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("NoahInternetUpdate.UseManufacture: ");
            }
            // Both settings are read from the app configuration on every call, so a change to the
            // config file applies without reloading the page.
            string del = System.Configuration.ConfigurationManager.AppSettings[@"ManufactureIdsDelimiter"];
            if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("NoahInternetUpdate.UseManufacture: Manufacture Del: {0}", del);
            }
            string manufactureids = System.Configuration.ConfigurationManager.AppSettings[@"ManufactureIds"];
            if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("NoahInternetUpdate.UseManufacture: Manufacture Ids: {0}", manufactureids);
            }
            if (del == null)
                del = ";";
            if (manufactureids == null)
                manufactureids = "1";
            char[] chatdel = del.ToCharArray();
            string[] ids = manufactureids.Split(chatdel);
            foreach (string id in ids)
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("NoahInternetUpdate.UseManufacture: Manufacture Id: {0}", id);
                }
                int intid;
                if (int.TryParse(id, out intid))
                {
                    if (intid == code)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the grid, adds a main-program row when the stored build is newer than the
        /// installed client and its setup is not already downloaded, then adds the module rows from
        /// listPrivevexNoah4Modules. GetDatabaseValues and GetInstalledPrivevexNoah4Modules must
        /// have run first. The selected argument only sets the main-program row's check state.
        /// </summary>
        private void InsertValuesInDataGrid(bool selected)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("NoahInternetUpdate.InsertValuesInDataGrid: ");
                }
                // Clearing goes through the dispatcher because this method also runs on the
                // background worker.
                ProgramInstalled.Dispatcher.InvokeIfRequired(() =>
                                                                 {
                                                                     if (ProgramInstalled != null)
                                                                     {
                                                                         if (_log.IsDebugEnabled)
                                                                         {
                                                                             _log.DebugFormat("ProgramInstalled not null");
                                                                         }
                                                                         if (ProgramInstalled.Items != null)
                                                                         {
                                                                             ProgramInstalled.Items.Clear();
                                                                         }
                                                                         if (_log.IsDebugEnabled)
                                                                         {
                                                                             _log.DebugFormat("ProgramInstalled items was cleared");
                                                                         }
                                                                     }
                                                                 }, DispatcherPriority.Normal);
                InternetUpdatable internetUpdatable = new InternetUpdatable();
                // _BuildNumbers stays null until a BuildNumber key has been read; in that case
                // only the module rows are added.
                if (_BuildNumbers == null)
                {
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("_buildbumber: Null");
                    }
                }
                else
                {
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("_buildbumber: {0} {1}", _buildNumber, GetNoahVersion());
                    }
                    // An empty build number returns before the module block, so the grid stays
                    // empty of module rows as well.
                    if (_buildNumber == string.Empty)
                    {
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("_buildbumber: empty");
                        }
                        return;
                    }

                    // True only when the stored build is strictly newer than the installed client
                    // version; equal or older adds no row.
                    if (GetLastestNumber(GetNoahVersion(), _buildNumber))
                    {

                        string buildNumber = _buildNumber;
                        string progName = "Noah4";
                        // Chooses between the stored build and _buildNumber; since both come from
                        // the same stored value in GetDatabaseValues, this is normally that value.
                        buildNumber = CompareBuildNumbers(_BuildNumbers[0]);
                        internetUpdatable.Build = buildNumber;
                        if (_ProductNames != null)
                        {
                            internetUpdatable.PrgName = _ProductNames[0];
                        }
                        else
                        {
                            internetUpdatable.PrgName = progName;
                        }
                        internetUpdatable.Selected = selected;
                        // Already downloaded builds get no row; the folder checked is the one in
                        // _DownloadFolder.
                        if (!isDownloaded(internetUpdatable.PrgName, buildNumber))
                        {
                            if (_log.IsDebugEnabled)
                            {
                                _log.DebugFormat("isDownloaded returned false");
                                _log.DebugFormat("internetUpdatable prgName: {0} build: {1}", internetUpdatable.PrgName,
                                                 internetUpdatable.Build);
                            }

                            ProgramInstalled.Dispatcher.InvokeIfRequired(() => ProgramInstalled.Items.Add(internetUpdatable), DispatcherPriority.Normal);
                            
                            // Keeps _buildNumber in step with the build that was offered, since
                            // InstallDownloadedFiles and the install completed handler both read
                            // it.
                            _buildNumber = buildNumber;
                        }
                    }
                }
                // The module scan runs inside the dispatcher call, so its database reads run on
                // the UI thread even when this method was called from a worker.
                ProgramInstalled.Dispatcher.InvokeIfRequired(() =>
                                                                 {
                                                                     GetAllModulesInDb();
                                                                     if (listPrivevexNoah4Modules.Count > 0)
                                                                     {
                                                                         foreach (InternetUpdatable updatable in listPrivevexNoah4Modules)
                                                                         {
                                                                             ProgramInstalled.Items.Add(updatable);
                                                                         }
                                                                     }
                                                                 }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("InsertValuesindataGrid: {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Returns dBBuildNumber when its major part is larger than that of _buildNumber, else when
        /// its minor part is larger, else when its build part is larger, and otherwise
        /// _buildNumber. Example: "2.0.0" against "1.5.3" returns "2.0.0" from the first test. Both
        /// strings need at least three numeric parts, or Convert.ToInt32 and the indexing throw.
        /// </summary>
        private string CompareBuildNumbers(string dBBuildNumber)
        {
            string local = _buildNumber;
            char[] c = new char[] { '.' };
            string[] dBBuildNumbers = dBBuildNumber.Split(c);
            string[] _locals = _buildNumber.Split(c);
                if (Convert.ToInt32(dBBuildNumbers[0], 10) > (Convert.ToInt32(_locals[0], 10)))
                {
                    return dBBuildNumber;
                }
                else if (Convert.ToInt32(dBBuildNumbers[1], 10) > (Convert.ToInt32(_locals[1], 10)))
                {
                    return dBBuildNumber;
                }
                else if (Convert.ToInt32(dBBuildNumbers[2], 10) > (Convert.ToInt32(_locals[2], 10)))
                {
                    return dBBuildNumber;
                }
            return local;
        }

        /// <summary>
        /// Returns false when the installed version is the same as or newer than the other, and
        /// true only when the other is strictly newer; for example "4.1.0" against "4.2.0" gives
        /// true.
        /// </summary>
        private bool GetLastestNumber(string localNoahVersion, string downloadedNoahVersion)
        {
            bool isNewConifg = true;
            if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("Lokal Version: {0} Downloaded version: {1}", localNoahVersion, downloadedNoahVersion);
            }
            // check if we have the latest version
            if (CompareVersionStrings(localNoahVersion, downloadedNoahVersion) >= 0)
                return false;
            return isNewConifg;
        }

        private static int CompareVersionStrings(string first, string second)
        {
            string[] firstParts = first.Split('.');
            string[] secondParts = second.Split('.');
            for (int i = 0; i < 3; i++)
            {
                int a = 0;
                int b = 0;
                if (i < firstParts.Length)
                    int.TryParse(firstParts[i], out a);
                if (i < secondParts.Length)
                    int.TryParse(secondParts[i], out b);
                if (a != b)
                    return a.CompareTo(b);
            }
            return 0;
        }

        /// <summary>
        /// Reads each name in _propertyInfos from the store and copies found values into fields and
        /// checkboxes. General options come from the UseInternetUpdate scope and the product fields
        /// from the NewNoah scope. A missing key leaves the field as it was, so old values survive
        /// a refresh.
        /// </summary>
        private void GetDatabaseValues()
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("NoahInternetUpdate.GetDatabaseValues: ");
                }
                object objProp = new object();
                foreach (string info in _propertyInfos)
                {
                    // Reset on every pass because GetConfiguration does not overwrite the variable
                    // when a key is missing; without it a missing value would take the previous
                    // property's value.
                    objProp = null;
                    if (info == "DownloadFolder" || info == "UseInternetUpdate" || info == "AutomaticDownload" || info == "Email" || info == "LocalHttpServerPath" || info == "RemoteHttpServerPath")
                    {
                        GetConfiguration("UseInternetUpdate", info, ref objProp);
                    }
                    else
                    {
                        GetConfiguration("NewNoah", info, ref objProp);
                    }
                    if (_log.IsDebugEnabled && objProp != null)
                    {
                        _log.DebugFormat("Property value from db: {0} {1}", info, objProp.ToString());
                    }
                    switch (info)
                    {
                        case "DownloadFolder":
                            if (objProp == null)
                                break;
                            _DownloadFolder = Convert.ToString(objProp);
                            break;
                        case "UseInternetUpdate":
                            if (objProp == null) 
                                break;
                            // The stored text must parse as a bool ("True" or "False" in any
                            // case), or Convert.ToBoolean throws and the catch rethrows it.
                            _UseInternetUpdate = Convert.ToBoolean(objProp.ToString());
                            chkAutomaticInternetUpdate.Dispatcher.InvokeIfRequired(() =>
                                                                                   {
                                                                                       chkAutomaticInternetUpdate.IsChecked =
                                                                                           _UseInternetUpdate;
                                                                                       // A stored true enables the Check button; a stored
                                                                                       // false leaves it as it was.
                                                                                       if ((bool) chkAutomaticInternetUpdate.IsChecked)
                                                                                       {
                                                                                           Check.IsEnabled = true;
                                                                                       }
                                                                                   },
                                                                               DispatcherPriority.Normal);
                            break;
                        case "AutomaticDownload":
                            if (objProp == null) 
                                break;
                            _AutomaticDownlaod = Convert.ToBoolean(objProp.ToString());
                            chkAutomaticDownload.Dispatcher.InvokeIfRequired(() => chkAutomaticDownload.IsChecked = _AutomaticDownlaod, DispatcherPriority.Normal);
                            break;
                        case "Email":
                            if (objProp == null) 
                                break;
                            // The lambda reads objProp when the dispatcher runs it; this is safe
                            // only while InvokeIfRequired runs the action before the next loop
                            // pass resets objProp.
                            txtLocation2.Dispatcher.InvokeIfRequired(() => txtLocation2.Text = Convert.ToString(objProp), DispatcherPriority.Normal);
                            break;
                        case "ProductName":
                            if (objProp == null) 
                                break;
                            _ProductNames = new string[1];
                            _ProductNames[0] = Convert.ToString(objProp);
                            break;
                        case "BuildNumber":
                            if (objProp == null) 
                                break;
                            _BuildNumbers = new string[1];
                            _BuildNumbers[0] = Convert.ToString(objProp);
                            // _buildNumber is taken from the stored value here, and
                            // InsertValuesInDataGrid reads it next.
                            _buildNumber = _BuildNumbers[0];
                            break;
                        case "FileName":
                            if (objProp == null) 
                                break;
                            _FileNames = new string[1];
                            _FileNames[0] = Convert.ToString(objProp);
                            break;
                        case "RemoteUrl":
                            if (objProp == null) 
                                break;
                            _RemoteUrls = new string[1];
                            _RemoteUrls[0] = Convert.ToString(objProp);
                            break;
                        case "LocalHttpServerPath":
                            if (objProp == null) 
                                break;
                            _LocalHttpServerPath = Convert.ToString(objProp);
                            break;
                        case "RemoteHttpServerPath":
                            if (objProp != null)
                                _RemoteHttpServerPath = Convert.ToString(objProp);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("GetDatabaseValues throw exception: {0}", ex);
                throw;
            }
        }

       
        public void PutConfigurationData(string Scope, string Data)
        {

        }

        /// <summary>
        /// Refreshes stored values, the module list and the grid; it does not save the module list
        /// to the store as Loaded does.
        /// </summary>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
           
            GetDatabaseValues();

            _InstalledPrivevexNoah4Modules = GetInstalledPrivevexNoah4Modules();
            InsertValuesInDataGrid(false);
        }

        /// <summary>
        /// Any change to the options enables Save; the handlers below do the same for the other
        /// checkbox and the address box.
        /// </summary>
        private void chkAutomaticInternetUpdate_checked(object sender, RoutedEventArgs e)
        {
            bntSave.Dispatcher.InvokeIfRequired(() =>
                                                    {
                                                        if (bntSave != null)
                                                        {
                                                            bntSave.IsEnabled = true;
                                                        }
                                                    }, DispatcherPriority.Normal);
        }



        private void chkAutomaticDownload_checked(object sender, RoutedEventArgs e)
        {
            bntSave.Dispatcher.InvokeIfRequired(() =>
                                                    {
                                                        if (bntSave != null)
                                                        {
                                                            bntSave.IsEnabled = true;
                                                        }
                                                    }, DispatcherPriority.Normal);
        }

        private void txtLocation2_changed(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("NoahInternetUpdate.txtLocation2_changed: ");
                }
                bntSave.Dispatcher.InvokeIfRequired(() =>
                                                    {
                                                        if (bntSave != null)
                                                        {
                                                            bntSave.IsEnabled = true;
                                                        }
                                                    }, DispatcherPriority.Normal);
                                             
            }
            catch (Exception ex)
            {
                _log.Fatal(ex);
                throw;
            }
        }

        /// <summary>
        /// Writes each setting in _propertyInfos back to the store. Options go to the
        /// UseInternetUpdate scope; the product fields are written to the LastNoahVersion scope
        /// with fixed product name, file name and URL strings, and the current _buildNumber.
        /// </summary>
        private void SaveToCfgDb()
        {
            string scope1 = "UseInternetUpdate";
            string scope2 = "LastNoahVersion";
            foreach (string info in _propertyInfos)
            {
                switch (info)
                {
                    case "DownloadFolder":
                        SaveConfiguration(scope1, info, _DownloadFolder);
                        break;
                    case "UseInternetUpdate":
                        bool useInternetUpdate = chkAutomaticInternetUpdate.IsChecked ?? false;
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} {2}", scope1, info,
                                             Convert.ToString(useInternetUpdate));
                        }
                        SaveConfiguration(scope1, info,
                                          useInternetUpdate.ToString());
                       
                        // Enables Check only while updates are switched on, the same rule that
                        // Loaded applies through GetDatabaseValues.
                        Check.IsEnabled = useInternetUpdate;
                        break;
                    case "AutomaticDownload":
                        bool automaticDownload = chkAutomaticDownload.IsChecked ?? false;
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} {2}", scope1, info,
                                             Convert.ToString(automaticDownload));
                        }
                        SaveConfiguration(scope1, info,
                                          automaticDownload.ToString());
                        break;
                    case "Email":
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} {2}", scope1, info, txtLocation2.Text);
                        }
                        SaveConfiguration(scope1, info,
                                          (chkAutomaticDownload.IsChecked ?? false) ? txtLocation2.Text : string.Empty);
                        break;
                    case "ProductName":
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} Noah 4", scope2, info);
                        }
                        SaveConfiguration(scope2, info, "Noah 4");
                        break;
                    case "BuildNumber":
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} {2}", scope2, info, _buildNumber);
                        }
                        SaveConfiguration(scope2, info, _buildNumber);
                        break;
                    case "FileName":
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} Setup.exe", scope2, info);
                        }
                        SaveConfiguration(scope2, info, "Setup.exe");
                        break;
                    case "RemoteUrl":
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} http://localhost/BITStest/Noah4.zip", scope2, info);
                        }
                        SaveConfiguration(scope2, info, "http://localhost/BITStest/Noah4.zip");
                        break;
                    case "LocalHttpServerPath":
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} {2}", scope1, info, _LocalHttpServerPath);
                        }
                        SaveConfiguration(scope1, info, _LocalHttpServerPath);
                        break;
                    case "RemoteHttpServerPath":
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("Saving: {0} {1} {2}", scope1, info, _RemoteHttpServerPath);
                        }
                        SaveConfiguration(scope1, info, _RemoteHttpServerPath);
                        break;
                }
            }
        }

        /// <summary>
        /// Requires an address when automatic download is checked, then saves every setting and
        /// disables Save until something changes again. The finally block restores the cursor on
        /// every path, including the early return.
        /// </summary>
        private void bntSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("NoahInternetUpdate.bntSave_Click: ");
                }
                Cursor = System.Windows.Input.Cursors.Wait;
                bool autoDownload = false;
                if (chkAutomaticDownload.IsChecked != null)
                {
                    autoDownload = (bool) chkAutomaticDownload.IsChecked;
                }
                if (autoDownload && string.IsNullOrEmpty(this.txtLocation2.Text))
                {
                    Cursor = System.Windows.Input.Cursors.Arrow;
                    // The cursor is reset before the dialog so the user does not see a wait cursor
                    // while the dialog is open.
                    BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:NoEmailAddrHasBeenEntered"),
                        PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:SettingsNotValidatedCaption"),
                                                                            MessageBoxButton.OK,
                                                                            MessageBoxImage.Error);
                    return;
                }
                SaveToCfgDb();
                bntSave.Dispatcher.InvokeIfRequired(() => bntSave.IsEnabled = false, DispatcherPriority.Normal);
                return;
            }
            catch (Exception ex)
            {
                _log.Fatal(ex);
                throw;
            }
            finally
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Returns true only when the named Windows service is Running. For a service that is not
        /// installed, ServiceController.Status throws InvalidOperationException, which this method
        /// does not catch.
        /// </summary>
        private bool IsInternetServiceRunning()
        {
            ServiceController myService = new ServiceController("Noah 4 Update service");


            switch (myService.Status)
            {
                case ServiceControllerStatus.Running:
                    return true;

                case ServiceControllerStatus.Stopped:
                    return false;

                case ServiceControllerStatus.Paused:
                    return false;

                case ServiceControllerStatus.StopPending:
                    return false;

                case ServiceControllerStatus.StartPending:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns false only when querying the service throws InvalidOperationException, as it
        /// does for a service that is not installed; an installed service in any state returns
        /// true.
        /// </summary>
        private bool IsInternetServiceInstalled()
        {
            bool isInstalled = true;
            try
            {
                ServiceController myService = new ServiceController("Noah 4 Update service");


                if (myService.Status == ServiceControllerStatus.Running)
                {
                    return isInstalled;
                }

            }
            catch (InvalidOperationException)
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("Noah 4 Update service is not installed");
                }
                isInstalled = false;
            }
            return isInstalled;
        }



        #endregion

        #region Interact with api

        /// <summary>
        /// Stores a value by removing the scope_property key and then adding it again with the new
        /// value. A failed remove is only logged, as when the key did not exist yet, but a failed
        /// add is rethrown.
        /// </summary>
        private void SaveConfiguration(string scope, string property, string value)
        {
            if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("NoahInternetUpdate.SaveConfiguration: Arguments: {0} {1} {2}", scope, property, value);
            }
            try
            {
                Noah4SystemCommand systemCommand = new Noah4SystemCommand();
                systemCommand.Command = Noah4SystemCommandEnum.REMOVE_CONFIG_INFODB;
                Noah4ConfigurationDataByPropertyValue configData = new Noah4ConfigurationDataByPropertyValue();
                // Every key is the scope and the property joined by an underscore, for example
                // UseInternetUpdate_Email; GetAllModulesInDb depends on this shape when it splits
                // scopes.
                configData.Scope = scope + @"_" + property;
                systemCommand.Data = configData;
                object obj = systemCommand;
                _businessAPI.HandleNoahDataWrapper(ref obj);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("SaveConfiguration {0}", ex);
            }
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("NoahInternetUpdate.SaveConfiguration: Arguments: {0} {1} {2}", scope, property, value);
                }
                Noah4SystemCommand systemCommand = new Noah4SystemCommand();
                systemCommand.Command = Noah4SystemCommandEnum.ADD_CONFIG_INFODB;
                Noah4ConfigurationDataByPropertyValue configData = new Noah4ConfigurationDataByPropertyValue();
                configData.Scope = scope + @"_" + property;
                configData.Property = property;
                configData.Value = value;
                systemCommand.Data = configData;
                object obj = systemCommand;
                _businessAPI.HandleNoahDataWrapper(ref obj);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("SaveConfiguration {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Returns every key name in the configuration store, or null when the API returns nothing.
        /// </summary>
        private string[] GetAllScopesInCfgDb()
        {
            Noah4SystemCommand systemCommand = new Noah4SystemCommand();
            systemCommand.Command = Noah4SystemCommandEnum.GET_ALL_CONFIG_SCOPES_INFODB;
            string[] scopes = null;
            object obj = systemCommand;
            _businessAPI.HandleNoahDataWrapper(ref obj);
            if (obj != null)
            {
                scopes = (string[])obj;
            }
            return scopes;
        }

        /// <summary>
        /// Reads the first value stored under scope_property into value. When the API returns null
        /// the argument is left as passed in, so callers start from null when they need to detect a
        /// missing key.
        /// </summary>
        private void GetConfiguration(string scope, string property, ref object value)
        {
            Noah4SystemCommand systemCommand = new Noah4SystemCommand();
            systemCommand.Command = Noah4SystemCommandEnum.GET_CONFIG_INFODB;
            Noah4ConfigurationDataByPropertyValue configData = new Noah4ConfigurationDataByPropertyValue();
            configData.Scope = scope + @"_" + property;
            systemCommand.Data = configData;
            object obj = systemCommand;
            _businessAPI.HandleNoahDataWrapper(ref obj);
            if (obj != null)
            {
                // Assumes a non-null result is a non-empty array; only element 0 is used.
                Noah4ConfigurationDataByPropertyValue[] configDataArray = (Noah4ConfigurationDataByPropertyValue[])obj;
                value = configDataArray[0].Value;
            }
        }


        /// <summary>
        /// Returns true when a server profile marked last-used names this machine or "LOCALHOST",
        /// compared in upper case. Loaded uses it to allow editing only against a local server.
        /// </summary>
        private bool GetSettingsInfo()
        {
            BusinessSystemExternalControlsLibrary.Implementation.BusinessSystemSettings businessSystemSettings = new BusinessSystemExternalControlsLibrary.Implementation.BusinessSystemSettings();
            IList<BusinessSystemExternalControlsLibrary.Implementation.ServerProfile> profiles = businessSystemSettings.GetServerProfiles();
            foreach (BusinessSystemExternalControlsLibrary.Implementation.ServerProfile profile in profiles)
            {
                if (profile.IsLastUsedProfile)
                    if ((profile.ServerName.ToUpper() == Environment.MachineName.ToUpper() || profile.ServerName.ToUpper() == "LOCALHOST"))
                    {
                        return true;
                    }
            }
            return false;
        }

       
        private object GetConfiguration(string scope, string property)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Checks for new versions on a background worker after three checks: updates switched on,
        /// a download folder path that parses, and a reachable web service. A failing check shows a
        /// message and leaves the controls as they were; an exception shows the connection message.
        /// </summary>
        private void Check_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                // Compared with false, so an indeterminate (null) checkbox passes this test.
                if (chkAutomaticInternetUpdate.IsChecked == false)
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                    BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:AutoCheckNoSelected"), PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:AutoCheckNoSelectedCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                if (!CheckDownloadFolder())
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                    BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:SettingsNotValidated"), PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:SettingsNotValidatedCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                if (!_ServerObj.IsWebServiceRunning())
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                    BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:TheInternetIsNotConnected"), PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:TheInternetIsNotConnectedCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                // Disables the page for the run; the completed handler enables it again.
                EnableDisable(false);
                mWorker = new BackgroundWorker();
                mWorker.DoWork += worker_DoWork_checkClick;
                mWorker.ProgressChanged += worker_ProgressChanged_checkClick;
                mWorker.WorkerReportsProgress = true;
                mWorker.WorkerSupportsCancellation = true;
                mWorker.RunWorkerCompleted += worker_RunWorkerCompleted_checkClick;
                mWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:TheInternetIsNotConnected"), PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:TheInternetIsNotConnectedOrServiceIssue"), MessageBoxButton.OK, MessageBoxImage.Information);
                _log.ErrorFormat("NoahInternetUpdatePlugin.noahInternetUpdate::check_click: {0}", ex);
                return;
            }
            finally
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Shows the progress bar and asks the service for new versions; this runs on the worker
        /// thread, so the UI changes go through the dispatcher.
        /// </summary>
        private void worker_DoWork_checkClick(object sender,
                     DoWorkEventArgs e)
        {
            circularProgressBar.Dispatcher.InvokeIfRequired(() =>
                                                                {
                                                                    circularProgressBar.SetDialogForCheckForNew();
                                                                    circularProgressBar.Visibility =
                                                                        System.Windows.Visibility.Visible;
                                                                }, DispatcherPriority.Normal);

            CheckForNewUpdates();
        }

        /// <summary>
        /// ProgressChanged is not raised by the shown DoWork code; the handler only makes the
        /// progress bar visible.
        /// </summary>
        private void worker_ProgressChanged_checkClick(object sender,

            ProgressChangedEventArgs e)
        {
            circularProgressBar.Dispatcher.InvokeIfRequired(() =>
                                                                {
                                                                    _log.Debug("Setting circular progress bar visible: ");
                                                                    circularProgressBar.Visibility =
                                                                        System.Windows.Visibility.Visible;
                                                                }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Runs when the check finishes: hides the progress bar, refreshes the data and grid,
        /// re-enables the page, and tells the user the installed version when no new version was
        /// found.
        /// </summary>
        private void worker_RunWorkerCompleted_checkClick(object sender,
                                   RunWorkerCompletedEventArgs e)
        {
            circularProgressBar.Dispatcher.InvokeIfRequired(() => circularProgressBar.Visibility = Visibility.Hidden, DispatcherPriority.Normal);
            // CancelAsync only sets a request flag; the worker has already finished at this point.
            mWorker.CancelAsync();
            GetDatabaseValues();
            _InstalledPrivevexNoah4Modules = GetInstalledPrivevexNoah4Modules();
            InsertValuesInDataGrid(false);
            EnableDisable(true);
            // NoOfVersions stays at its last value if CheckForNewUpdates failed before setting it,
            // so the message depends on the earlier run in that case.
            if (NoOfVersions == 0)
            {
                NoahVersion vsn = Privevex.Noah.BusinessAPI.BusinessAPI.GetNoahProperties().ClientVersion;
                string noahVersion = string.Format("{0}.{1}.{2}", vsn.FileMajorPart, vsn.FileMinorPart, vsn.FileBuildPart);
                BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(String.Format(PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:NoUpgradesFound"), noahVersion), PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:NoUpgradesFoundCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
            }
            Check.IsEnabled = true;
        }

        /// <summary>
        /// Asks the service for the number of new versions; when there are any it refreshes the
        /// grid and reinitializes the download service. The remoting connection is closed in
        /// finally, whatever the result, and a failure is shown in a message box.
        /// </summary>
        private void CheckForNewUpdates()
        {
            try
            {
                if (_ServerObj == null)
                {
                    _ServerObj = new RemotingClient();
                }
                if (_ServerObj != null)
                {
                    NoOfVersions = _ServerObj.CheckForNewUpdates();
                    if (NoOfVersions > 0)
                    {
                        GetDatabaseValues();
                        _InstalledPrivevexNoah4Modules = GetInstalledPrivevexNoah4Modules();
                        InsertValuesInDataGrid(false);
                        _ServerObj.ReInitDownloadService();
                    }
                }
            }
            catch (Exception exc)
            {
                _log.ErrorFormat("NoahInternetUpdatePlugin.noahInternetUpdate::CheckForNewUpdates: {0}", exc);
                BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show("Setting up remoting failed: " + exc, "Program Error", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
            finally
            {
                if (_ServerObj != null)
                {
                    _ServerObj.CloseRemoting();
                }
            }
        }

        /// <summary>
        /// Returns all rows whose Selected flag is set and, as a side effect, sets
        /// _internetUpdatable to the last of them; an empty selection leaves _internetUpdatable as
        /// it was.
        /// </summary>
        private List<InternetUpdatable> GetListOfSelectedProgramsToUpdate()
        {
            List<InternetUpdatable> _internetUpdatables = new List<InternetUpdatable>();
            try
            {
                foreach (InternetUpdatable internetUpdatable in ProgramInstalled.Items)
                {
                    if (internetUpdatable.Selected)
                    {
                        _internetUpdatables.Add(internetUpdatable);
                        _internetUpdatable = internetUpdatable;
                       
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("GetListOfSelectedProgramsToUpdate: {0}", ex);
                throw;
            }
            
            return _internetUpdatables;

        }

        /// <summary>
        /// Returns true when a Setup.exe for the build exists in _DownloadFolder. The main program
        /// is looked for under build\Setup.exe and a module under name\build\Setup.exe; for example
        /// module "ModA" 1.2.3 gives _DownloadFolder\ModA\1.2.3\Setup.exe.
        /// </summary>
        private bool isDownloaded(string progName, string buildNumber)
        {
            if (_log.IsDebugEnabled)
            {
                _log.DebugFormat("ProgName: {0} downloadfolder: {1}", progName, _DownloadFolder);
            }
            if (progName.ToUpper() == "NOAH 4")
            {
                progName = buildNumber + @"\" + "Setup.exe";
            }
            else
            {
                progName = progName + @"\" + buildNumber + @"\" + "Setup.exe";
            }
            return (File.Exists(Path.Combine(_DownloadFolder, progName)));
        }

        /// <summary>
        /// Returns true when _DownloadFolder can be turned into a full path; the folder does not
        /// need to exist. A null or badly formed path makes GetFullPath throw, which gives false.
        /// </summary>
        private bool CheckDownloadFolder()
        {
            bool cont = false;
            try
            {
                string fullpath = System.IO.Path.GetFullPath(_DownloadFolder);
                cont = true;
            }
            catch (Exception)
            {
                cont = false;
            }
            return cont;
        }
   
        #region Install Button
        /// <summary>
        /// Runs on the worker thread: shows the progress bar, then for each selected row with a
        /// build, reinitializes the server and either starts a download or, when the setup is
        /// already on disk, installs it on the UI thread. Downloads finish asynchronously, and
        /// their completion comes through _ServerObj_MessageFromService, which runs the install.
        /// </summary>
        private void worker_DoWork_InstallUpdates_Click(object sender,
                                                   DoWorkEventArgs e)
         {
             if (_log.IsDebugEnabled)
             {
                 _log.DebugFormat("NoahInternetUpdate.worker_DoWork_InstallUpdates_Click: ");
             }
            // The same initial values are set again in the ProgressChanged handler.
            circularProgressBar.Dispatcher.InvokeIfRequired(() => 
                                                                {
                                                                    circularProgressBar.UpdateDialog("10", "0");
                                                                    circularProgressBar.Visibility = System.Windows.Visibility.Visible;
                                                                    
                                                                }, DispatcherPriority.Normal);
            
            
            List<InternetUpdatable> _internetUpdatables = GetListOfSelectedProgramsToUpdate();
            if (_internetUpdatables.Count == 0)
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("List Count = 0 ");
                }
                // Nothing was selected, so the completed handler records no version.
                e.Cancel = true;
                circularProgressBar.Dispatcher.InvokeIfRequired(() =>
                                                                    {
                                                                        circularProgressBar.Visibility =
                                                                            System.Windows.Visibility.Hidden;
                                                                        EnableDisable(true);
                                                                    }, DispatcherPriority.Normal);
                return;
            }
            foreach (InternetUpdatable internetUpdatable in _internetUpdatables)
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("Number of selected programs: {0}", _internetUpdatables.Count);
                }
                if (_ServerObj == null)
                {
                    _ServerObj = new RemotingClient();
                }
                if (_ServerObj != null)
                {
                    if (_log.IsDebugEnabled)
                    {
                        _log.DebugFormat("ServerObj != 0 ");
                    }
                    // Rows with a null Build are skipped without any message.
                    if (internetUpdatable.Build != null)
                    {
                        if (_log.IsDebugEnabled)
                        {
                            _log.DebugFormat("internetUpdatable.Build: {0} ", internetUpdatable.Build);
                        }

                        _ServerObj.ReInitServer();
                        if (!isDownloaded(internetUpdatable.PrgName, internetUpdatable.Build))
                        {
                            // An empty remote path means download from the update service; the
                            // main program is requested by build alone, a module by build and
                            // name.
                            if (_RemoteHttpServerPath == string.Empty)
                            {
                                if (internetUpdatable.PrgName.ToUpper() == "NOAH 4")
                                {
                                    _ServerObj.DownloadSpecifBuild(internetUpdatable.Build);
                                }
                                else
                                {
                                    if (_log.IsDebugEnabled)
                                    {
                                        _log.DebugFormat("Calling downloadspecific build: {0} Programname: {1}",
                                                         internetUpdatable.Build, internetUpdatable.PrgName);
                                    }
                                    _ServerObj.DownloadSpecifBuild(internetUpdatable.Build, internetUpdatable.PrgName);
                                }
                            }
                            else
                            {
                                // The build is appended to the field itself; InstallUpdates_Click
                                // reloads it from the store through GetDatabaseValues before the
                                // next run only when a stored value exists.
                                _RemoteHttpServerPath = _RemoteHttpServerPath + "/" + internetUpdatable.Build;
                                _ServerObj.DownloadSpecifBuild(internetUpdatable.Build, String.Empty,
                                                               _RemoteHttpServerPath);
                            }
                        }
                        else
                        {
                            circularProgressBar.Dispatcher.InvokeIfRequired(() =>
                                                                                {
                                                                                    circularProgressBar.Visibility =
                                                                                        System.Windows.Visibility.Hidden;
                                                                                    EnableDisable(true);
                                                                                    // Runs inside the dispatcher action, so the install
                                                                                    // and the refresh that follows happen on the UI
                                                                                    // thread.
                                                                                    InstallDownloadedFiles();
                                                                                }, DispatcherPriority.Normal);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like the check worker's handler, shows the progress bar with its initial values; the
        /// shown DoWork code never reports progress.
        /// </summary>
        private void worker_ProgressChanged_InstallUpdates_Click(object sender,

            ProgressChangedEventArgs e)
        {
            circularProgressBar.Dispatcher.InvokeIfRequired(() =>
                                                                {
                                                                    _log.Debug("Setting circular progress bar visible: ");
                                                                    circularProgressBar.UpdateDialog("10", "0");
                                                                    circularProgressBar.Visibility = System.Windows.Visibility.Visible;
                                                                }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Records what was installed unless the worker was cancelled or failed. For the main
        /// program it stores _buildNumber as LastNoahVersion_LastInstalledVersion. For a module it
        /// appends "name;build" to Downloaded_Modules: stored "ModA;1.0.0" plus ModB 2.0.0 gives
        /// "ModA;1.0.0;ModB;2.0.0".
        /// </summary>
        private void worker_RunWorkerCompleted_InstallUpdates_Click(object sender,
                                   RunWorkerCompletedEventArgs e)
        {
            // The cancelled flag comes from DoWork when nothing was selected; this completed
            // handler does not re-enable the controls on any path.
            if (e.Cancelled || e.Error != null)
                return;
            circularProgressBar.Dispatcher.InvokeIfRequired(() =>
                                                                {
                                                                    if (_log.IsDebugEnabled)
                                                                    {
                                                                        _log.DebugFormat(
                                                                            "NoahInternetUpdate.worker_RunWorkerCompleted_InstallUpdates_Click: ");
                                                                    }
                                                                    if (_internetUpdatable.PrgName.ToUpper() == "NOAH 4")
                                                                    {
                                                                        SaveConfiguration("LastNoahVersion",
                                                                                          "LastInstalledVersion",
                                                                                          _buildNumber);
                                                                    }
                                                                    else
                                                                    {
                                                                        object objProp = null;
                                                                        GetConfiguration("Downloaded", "Modules",
                                                                                         ref objProp);
                                                                        string newModuleData = _internetUpdatable.PrgName +
                                                                                               ";" +
                                                                                               _internetUpdatable.Build;
                                                                        if (objProp != null)
                                                                        {
                                                                            newModuleData = objProp.ToString() + ";" +
                                                                                            newModuleData;
                                                                        }
                                                                        SaveConfiguration("Downloaded", "Modules",
                                                                                          newModuleData);
                                                                    }
                                                                }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Checks that updates are switched on and the web service is reachable, reloads the stored
        /// values and local server path, disables the page, and starts the install worker.
        /// Exceptions are only logged.
        /// </summary>
        private void InstallUpdates_Click(object sender, RoutedEventArgs e)
         {
            try
            {
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("NoahInternetUpdate.InstallUpdates_Click: ");
                }
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                if (chkAutomaticInternetUpdate.IsChecked == false)
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                    BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:AutoCheckNoSelected"), PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:AutoCheckNoSelectedCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // A failing service check shows its message after resetting the cursor; unlike
                // Check_Click there is no finally block, so the success path sets the arrow on the
                // next line.
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                if (!_ServerObj.IsWebServiceRunning())
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                    BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:TheInternetIsNotConnected"), PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:TheInternetIsNotConnectedCaption"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;

                // Reloads _RemoteHttpServerPath and the other values before the worker reads them.
                GetDatabaseValues();
                EnableDisable(false);
                GetLocalHttpServer();
                
                mWorker = new BackgroundWorker();
                mWorker.DoWork += worker_DoWork_InstallUpdates_Click;
                mWorker.ProgressChanged += worker_ProgressChanged_InstallUpdates_Click;
                mWorker.WorkerReportsProgress = true;
                mWorker.WorkerSupportsCancellation = true;
                mWorker.RunWorkerCompleted += worker_RunWorkerCompleted_InstallUpdates_Click;
                mWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("NoahInternetUpdatesPlugin.NoahInternetUpdate::InstallUpdates_click: {0}", ex);
            }
         }
        #endregion

        /// <summary>
        /// Runs when a row's checkbox is ticked: clears Selected on other rows whose name and build
        /// both differ from the selected row, then re-adds every row to the grid so the display
        /// shows the changed flags, and enables Install.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // SelectedItem can be null if the tick did not also select the row; then the rows are
            // left alone and only Install is enabled.
            InternetUpdatable internetUpdatable = (InternetUpdatable)ProgramInstalled.SelectedItem;
            List<InternetUpdatable> internetUpdatables = new List<InternetUpdatable>();
            if (internetUpdatable != null)
            {
                foreach (InternetUpdatable updatable in ProgramInstalled.Items)
                {
                    if (updatable.Selected)
                    {
                        if (internetUpdatable.PrgName != updatable.PrgName &&
                            internetUpdatable.Build != updatable.Build)
                        {
                            updatable.Selected = false;
                        }
                    }
                    internetUpdatables.Add(updatable);
                }
                // Clearing and re-adding the same objects refreshes the rows; the order is kept
                // because internetUpdatables was filled in grid order.
                ProgramInstalled.Items.Clear();
                foreach (InternetUpdatable updatable in internetUpdatables)
                {
                    ProgramInstalled.Items.Add(updatable);
                }
            }
            InstallUpdates.IsEnabled = true;
        }

        /// <summary>
        /// Enables or disables the inputs and grid and shows either the program panel or the
        /// updates-disabled panel. The three buttons are always disabled here whatever the value,
        /// and are enabled again by other handlers: Save on edits, Check from settings, Install on
        /// a ticked row.
        /// </summary>
        private void EnableDisable(bool value)
        {
            bntSave.IsEnabled = false;
            Check.IsEnabled = false;
            InstallUpdates.IsEnabled = false;
            chkAutomaticDownload.IsEnabled = value;
            chkAutomaticInternetUpdate.IsEnabled = value;
            txtLocation2.IsEnabled = value;
            ProgramInstalled.IsEnabled = value;
            if (value)
            {
                UpdatesDisabled.Visibility = System.Windows.Visibility.Collapsed;
                Programs.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                UpdatesDisabled.Visibility = System.Windows.Visibility.Visible;
                Programs.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reloads the local HTTP server path from the store and falls back to an empty string when
        /// the key is missing, so a stale value does not survive.
        /// </summary>
        private void GetLocalHttpServer()
        {
            object objProp = null;
            GetConfiguration("UseInternetUpdate", "LocalHttpServerPath", ref objProp);
            if (objProp != null)
            {
                _LocalHttpServerPath = Convert.ToString(objProp);
            }
            else _LocalHttpServerPath = string.Empty;
        }

        /// <summary>
        /// Passes null as the params array, so the resource text is shown without formatting.
        /// </summary>
        public void ShowErrorMsg(string ResID)
        {
            ShowErrorMsg(ResID, null);
        }

        /// <summary>
        /// Looks up the error's number, headline and text by resource ID, fills in VarMsg when
        /// given, logs the combined text and shows it in a message box. Example: ID 12, headline
        /// "H", text "T" is shown as "12: H" followed by a blank line and "T".
        /// </summary>
        public void ShowErrorMsg(string ResID, params object[] VarMsg)
        {
            int errorID;
            string errorHeadline;
            string errormessage;
            PRIVEVEX.Noah.CommonUtil.Text.GetError(ResID, out errorID, out errorHeadline, out errormessage, Privevex.Noah.EQATECLog.EQATECLog.Noah4ErrorLog);
            if (VarMsg != null)
                errormessage = string.Format(errormessage, VarMsg);
            string msg = string.Format("{0}: {1} \r\n\r\n{2}", errorID, errorHeadline, errormessage);
            _log.ErrorFormat("NoahInternetUpdate.ShowErrorMsg: Displayed error: {0}", msg);
            BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(msg, PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:InternetUpdates"), MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Starts the local HTTP server on the download folder and points _RemoteHttpServerPath at
        /// this machine's name on a fixed port; if the server was already running it is stopped
        /// first, so the call always ends with one running server.
        /// </summary>
        private void SetHttpServer()
        {
            if (_isRunningLocalDistPoint)
            {
                _isRunningLocalDistPoint = false;
                _ServerObj.StopLocalHttpServer();
                _LocalHttpServerPath = _DownloadFolder;
                _RemoteHttpServerPath = @"http://" + Environment.MachineName + ":8080/noah4";
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("Downloadfolder: {0} RemoteHttpServerPath: {1}", _DownloadFolder, _RemoteHttpServerPath);
                }
                _ServerObj.StartLocalHttpServer(_LocalHttpServerPath);
                _isRunningLocalDistPoint = true;
            }
            else
            {
                _LocalHttpServerPath = _DownloadFolder;
                _RemoteHttpServerPath = @"http://" + Environment.MachineName + ":8080/noah4";
                if (_log.IsDebugEnabled)
                {
                    _log.DebugFormat("Downloadfolder: {0} RemoteHttpServerPath: {1}", _DownloadFolder, _RemoteHttpServerPath);
                }
                _ServerObj.StartLocalHttpServer(_LocalHttpServerPath);
                _isRunningLocalDistPoint = true;
            }
        }

        /// <summary>
        /// Toggles the local distribution point. When it is running, it stops the server and
        /// restores the group caption. Otherwise, after the user confirms, it starts the server on
        /// the download folder, sets the remote path to this machine and saves all settings.
        /// </summary>
        private void SetHttpServer_Click(object sender, RoutedEventArgs e)
        {
            if (_isRunningLocalDistPoint)
            {
                grpInternetUpdate.Content = PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:InternetUpdates");
                _isRunningLocalDistPoint = false;
                _ServerObj.StopLocalHttpServer();
            }
            else
            {
                if (BusinessSystemExternalControlsLibrary.Controls.CustomMessageBox.Show(PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:SetLocalDistPoint"),
                                                                                   PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:Question"), 
                                                                                   MessageBoxButton.YesNo, 
                                                                                   MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    _LocalHttpServerPath = _DownloadFolder;
                    _RemoteHttpServerPath = @"http://" + Environment.MachineName + ":8080/noah4";
                    _ServerObj.StartLocalHttpServer(_LocalHttpServerPath);
                    // Calls the Save handler directly so the new local and remote paths are
                    // written by SaveToCfgDb, including the check that an address is entered when
                    // automatic download is on.
                    bntSave_Click(sender, e);
                    grpInternetUpdate.Content = PRIVEVEX.Noah.CommonUtil.Text.Get("InternetUpdatePlugInRes:SetLocalDistPoint");
                    _isRunningLocalDistPoint = true;
                }
            }
        }

        /// <summary>
        /// This and the next handler both enable Save when the box is cleared; each is attached to
        /// an event by its own name.
        /// </summary>
        private void chkAutomaticInternetUpdate_unchecked(object sender, RoutedEventArgs e)
        {
            bntSave.Dispatcher.InvokeIfRequired(() =>
                                                    {
                                                        if (bntSave != null)
                                                        {
                                                            bntSave.IsEnabled = true;
                                                        }
                                                    }, DispatcherPriority.Normal);
        }

      

        private void chkAutomaticInternetUpdate_Unchecked(object sender, RoutedEventArgs e)
        {
            bntSave.Dispatcher.InvokeIfRequired(() =>
                                                    {
                                                        if (bntSave != null)
                                                        {
                                                            bntSave.IsEnabled = true;
                                                        }
                                                    }, DispatcherPriority.Normal);
            }

        /// <summary>
        /// Clearing any row's checkbox disables Install, even when other rows are still ticked.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            InstallUpdates.IsEnabled = false;
        }
    }
}
