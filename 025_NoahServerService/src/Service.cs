/*
 * Runs the server as a Windows service, or as a console program when given any command-line
 * argument. Main picks the mode. In both modes LoadConfigFile points the app-domain configuration
 * and log4net at a config file, and a ServerHost is created and later disposed. As a service,
 * OnStart reports start-pending, removes old log files once, builds the host and reports running.
 * If starting fails, it writes to the Windows event log, asks the service controller to stop from
 * another thread, and disposes through OnStop. EventLogger creates its event sources the first
 * time it is used.
 */
namespace NoahServerService {

    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.ServiceProcess;
    using System.Security;
    using System.Threading;

    using CoreUtil;
    using PRIVEVEX.Noah.CommonUtil;
    using log4net;
    using log4net.Config;

    public class Service : ServiceBase {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Static so that Main, OnStart and OnStop share one host. OnStop sets it back to null.
        /// </summary>
        private static ServerHost serverHost = null;

        public Service() {
            this.InitializeComponent();
            // These flags let the service controller deliver the OnPowerEvent and OnSessionChange
            // callbacks below.
            this.CanHandlePowerEvent = true;
            this.CanHandleSessionChangeEvent = true;
        }

        internal static void LoadConfigFile() {
            try {
                // For an assembly at D:\bin\App.exe the outer candidate is D:\bin\App.exe.config,
                // and the inner one is Noah\App.exe.config under the common application data
                // folder.
                var outerConfigFile = Assembly.GetExecutingAssembly().Location + ".config";
                var innerConfigFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
                    String.Format("Noah{0}{1}.config", Path.DirectorySeparatorChar, Path.GetFileName(outerConfigFile)));

                var configFileInfo = new FileInfo(innerConfigFile);

                // The inner file takes priority, and the file beside the assembly is the fallback.
                if(configFileInfo.Exists == false) {
                    configFileInfo = new FileInfo(outerConfigFile);
                }

                // When neither file exists, nothing is changed and the default configuration stays
                // in use.
                if(configFileInfo.Exists) {
                    // ConfigureAndWatch also reloads the log4net settings whenever the chosen file
                    // changes.
                    XmlConfigurator.ConfigureAndWatch(LogManager.GetRepository(), configFileInfo);

                    // Setting APP_CONFIG_FILE alone does not replace a configuration
                    // ConfigurationManager has already loaded. The reflection below writes its
                    // private static fields s_configSystem and s_initState to make it read again.
                    AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", configFileInfo.FullName);  
                    FieldInfo[] configFieldInfo=null;
                    Type configType=typeof(ConfigurationManager).GetNestedType("ClientConfigPaths",BindingFlags.NonPublic);  
                    if (configType != null) {  
                        configFieldInfo=configType.GetFields();  
                    }  

                    FieldInfo configSystemField=typeof(ConfigurationManager).GetField("s_configSystem",BindingFlags.NonPublic|BindingFlags.Static);  
                    FieldInfo oldConfigField=typeof(ConfigurationManager).GetField("s_initState", BindingFlags.NonPublic|BindingFlags.Static);  

                    // The private members are written only when all three lookups succeed;
                    // otherwise the redirect is left as it is.
                    if(configSystemField!=null&&oldConfigField!=null &&configFieldInfo!=null) { 
                        configSystemField.SetValue(null,configFieldInfo[1].GetValue(null));  
                        oldConfigField.SetValue(null, null);  
                    }  
                    Configuration externalRef = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                    object section= ConfigurationManager.GetSection("log4net");
                }
            } catch (Exception e) {
                // Any failure is only traced, and startup continues with whatever configuration is
                // in effect.
                System.Diagnostics.Trace.WriteLine(e);
            }
        }

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets this handler also see corrupted-state
        /// exceptions. It only logs them; the process still ends after an unhandled exception.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private static void UnhandledExceptionHandler(object sender, System.UnhandledExceptionEventArgs args) {
            Exception e = (Exception)args.ExceptionObject;
            LogProvider.log.Fatal("Unhandled Managed Exception" + e.ToString());
        }

        /// <summary>
        /// The field order and 32-bit widths follow the Win32 SERVICE_STATUS structure, because it
        /// is passed by reference to advapi32.
        /// </summary>
        private struct SERVICE_STATUS {
            public int serviceType;
            public int currentState;
            public int controlsAccepted;
            public int win32ExitCode;
            public int serviceSpecificExitCode;
            public int checkPoint;
            public int waitHint;
        }

        /// <summary>
        /// Versions less than 4.8.0.63717 had logging problems that can cause large log files
        /// </summary>
        private static bool GetVersion(string fileName, String searchText) {

            // Scans the file line by line and takes the three characters right after searchText.
            // For example, "<version>4.8.0.63717" gives "4.8", and String.Compare("4.8", "5.0") is
            // negative, so the result is true. It returns false when no matching line compares
            // below "5.0".
            string line;
            string versionVal="";
            try {
                using(System.IO.StreamReader file = new System.IO.StreamReader(fileName)) {
                    while((line = file.ReadLine()) != null) {
                        if(line.Contains(searchText)) {
                            var foundPos = line.IndexOf(searchText);
                            // Substring throws when fewer than three characters follow the search
                            // text, and the catch below handles that.
                            versionVal = line.Substring((foundPos + searchText.Length), 3);

                            if(String.Compare(versionVal, "5.0") < 0) {
                                return true;
                            }
                        }
                    }
                }
            } catch(Exception e) {
                LogProvider.log.ErrorFormat("unable to determine version of NoahServer.log . . . assuming old, removing!:{0}", e);
                // The rethrow ends VersionLT48's scan, and CleanLogFiles' catch logs the
                // exception, leaving Pre48LogsRemoved unset so the check runs again on the next
                // start.
                throw;
            }
            return false;
        }

        private static bool VersionLT48() {
            var commonApplicationDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData
                ), @"PRIVEVEX\NoahServer\logs");

            // Item1 is the text to search for and Item2 is the file-name pattern. For example,
            // every file matching Noah*.log is searched for "<version>".
            var searchInfo = new Tuple<string, string>[] {
                Tuple.Create<string,string>("<version>","Noah*.log"),
                Tuple.Create<string,string>("Version","updatelog.txt"),
                Tuple.Create<string,string>("Version:","ServerAuditTrail.txt")
            };
            var di = new DirectoryInfo(commonApplicationDataPath);
            foreach(var search in searchInfo) {
                // GetFiles throws DirectoryNotFoundException when the logs folder is missing, and
                // CleanLogFiles catches it.
                var fis = di.GetFiles(search.Item2);
                foreach(var fi in fis) {
                    if(GetVersion(fi.FullName, search.Item1)) {
                        return true;
                    }
                }
            }
            return false;
        }
        private static void CleanLogFiles() {
            try {
                if(!ServerSettings.Instance.Pre48LogsRemoved) {
                    if(VersionLT48()) {
                        Util.CleanLogDir(new string[] { "NoahServer.log" });
                        if(LogProvider.log.IsDebugEnabled) { LogProvider.log.DebugFormat(""); }
                    }

                    // Set whether or not old logs were found, so the scan runs at most once per
                    // settings store, provided it did not throw.
                    ServerSettings.Instance.Pre48LogsRemoved = true;
                }
            } catch(Exception e) {
                LogProvider.log.ErrorFormat("unknown exception attempting to clean logfiles . . . moved on: {0}", e);
            }
        }

        private static void Main(string[] args) {
            var domain = System.AppDomain.CurrentDomain;

            // Registered before the mode is chosen, so unhandled exceptions are logged in both
            // console and service mode.
            domain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

            if (args.Length > 0) {
                Console.WriteLine("Server Starting . . .");
                try {
                    // Console mode skips CleanLogFiles. A startup failure is printed, and the
                    // program still waits for Enter.
                    LoadConfigFile();
                    serverHost = new ServerHost(System.IntPtr.Zero);
                } catch (System.Exception e) {
                    Console.WriteLine(e);
                }

                // Wait until the service is stopped.
                Console.ReadLine();

                // serverHost is still null here if the ServerHost constructor threw.
                if(serverHost != null) {
                    serverHost.Dispose();
                }
                return;
            }
            ServiceBase[] servicesToRun = new ServiceBase[]{
        new Service()
      };
            // ServiceBase.Run blocks while the service runs and dispatches service control
            // requests to OnStart and OnStop.
            ServiceBase.Run(servicesToRun);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            // 
            // Service1
            // 
            this.ServiceName = NoahServerLib.ServerPrefs.ServerServiceName;
        }
        #endregion

        /// <summary>
        /// Stop runs on a new thread that is never joined, so OnStart returns without waiting for
        /// the stop request.
        /// </summary>
        private static void StopService() { 
            Thread stopThread = new Thread(StopThread);
            stopThread.Start();
        }
        private static void StopThread() {
            try { 
                ServiceController sc = new ServiceController(NoahServerLib.ServerPrefs.ServerServiceName);
                sc.Stop();
            }catch (Exception e) {
                EventLogger.NoahServerEventLog.WriteEntry("Unable to stop service: " + e);
            }
        }

        protected override void OnStart(string[] args) {
            try {
                if(ServiceHandle != System.IntPtr.Zero) {
                    // ServiceHandle is zero when no service controller is attached, so the status
                    // calls are skipped then. The wait hint of 240000 ms tells the controller to
                    // allow four minutes with checkpoint 1 before treating the start as hung.
                    SetServiceStatus(ServiceHandle, State.SERVICE_START_PENDING, 0, 240000, 1);
                }
                LoadConfigFile();
                CleanLogFiles();

                serverHost = new ServerHost(ServiceHandle);
                if(ServiceHandle != System.IntPtr.Zero) {
                    SetServiceStatus(ServiceHandle, State.SERVICE_RUNNING, 0, 0, 1);
                }
            } catch(Exception e) {
                // MutexAquired is false only when the constructor stopped at the mutex check. Any
                // later failure logs the exception together with its inner exception.
                if(!ServerHost.MutexAquired) {
                    EventLogger.NoahServerEventLog.WriteEntry("Server could not aquire our mutex, probably running a second copy of NoahServer.exe", System.Diagnostics.EventLogEntryType.Error);
                } else {
                    string inner = "";
                    if(e.InnerException != null) {
                        inner = e.InnerException.ToString();
                    }
                    EventLogger.NoahServerEventLog.WriteEntry(e.ToString() + "\r\n" + inner, System.Diagnostics.EventLogEntryType.Error);
                }
                StopService();
                // The failed assignment left serverHost as it was before, so OnStop disposes a
                // host only if one is still set.
                this.OnStop();
            }
        }

        /// <summary>
        /// Disposing the host stops the REST server and the connector and releases the mutex.
        /// Clearing the field afterwards makes a second call do nothing.
        /// </summary>
        protected override void OnStop() {
            if(LogProvider.log.IsDebugEnabled) {
                LogProvider.log.DebugFormat("Calling Dispose on server . . .");
            }
            if(serverHost != null) {
                serverHost.Dispose();
            }
            if(LogProvider.log.IsDebugEnabled) {
                LogProvider.log.DebugFormat("Done calling Dispose on server");
            }
            serverHost = null;
        }

        protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus) {
            try {
                LogProvider.log.DebugFormat("OnPowerEvent was called with value:{0}", powerStatus.ToString());
            } catch(Exception e) {
                LogProvider.log.ErrorFormat("Unexpected exception in our OnPowerEvent override:{0}", e);
            }
            // The override only logs, and base.OnPowerEvent supplies the return value.
            return base.OnPowerEvent(powerStatus);
        }

        protected override void OnSessionChange(SessionChangeDescription ChangeDescription) {
            try {
                if(LogProvider.log.IsDebugEnabled) {
                    LogProvider.log.DebugFormat("OnSessionChange was called with value:{0}", ChangeDescription.Reason);
                }
            } catch (Exception e) {
                LogProvider.log.ErrorFormat("Unexpected exception in our OnSessionChange override:{0}", e);
            }
        }

        /// <summary>
        /// The values match the Win32 current-state constants that SetServiceStatus writes into
        /// SERVICE_STATUS.currentState.
        /// </summary>
        public enum State { SERVICE_STOPPED = 0x00000001, SERVICE_START_PENDING = 0x00000002, SERVICE_STOP_PENDING = 0x00000003, SERVICE_RUNNING = 0x00000004, SERVICE_CONTINUE_PENDING = 0x00000005, SERVICE_PAUSE_PENDING = 0x00000006, SERVICE_PAUSED = 0x00000007, }

        [System.Runtime.InteropServices.DllImport("advapi32.dll")]
        static extern bool SetServiceStatus(IntPtr handle, ref SERVICE_STATUS serviceStatus);

        /// <summary>
        /// Fills SERVICE_STATUS with the state, an own-process service type, scc as the accepted
        /// controls, and zero exit codes. It returns false only when building the status or making
        /// the call throws.
        /// </summary>
        private static bool SetServiceStatus(IntPtr handle, State state, ServiceControllerStatus scc, int waitHint, int checkPoint) {
            try {
                var serviceStatus = new SERVICE_STATUS();

                serviceStatus.currentState = (int)state;
                serviceStatus.serviceType = (int)ServiceType.Win32OwnProcess;
                serviceStatus.controlsAccepted = (int)scc;
                serviceStatus.win32ExitCode = 0;
                serviceStatus.serviceSpecificExitCode = 0;
                serviceStatus.checkPoint = checkPoint;
                serviceStatus.waitHint = waitHint;

                // Update the service's status.
                SetServiceStatus(handle, ref serviceStatus);
                return true;
            } catch (Exception e){ 
                Trace.WriteLine("Failed to update service status:" + e.Message);
            }
            return false;
        }
    }

    /// <summary>
    /// The static constructor runs on first use. It creates the NoahServerService source in the
    /// NoahServer log and the NoahClientService source in the NoahClient log if they are missing,
    /// and binds one EventLog to each.
    /// </summary>
    class EventLogger {
        static private EventLog noahServerEventLog;
        static private EventLog noahClientEventLog;

        static EventLogger() {
            if(!System.Diagnostics.EventLog.SourceExists("NoahServerService")) {
                System.Diagnostics.EventLog.CreateEventSource("NoahServerService", "NoahServer");
            }
            noahServerEventLog = new System.Diagnostics.EventLog();
            noahServerEventLog.Source = "NoahServerService";
            if(!System.Diagnostics.EventLog.SourceExists("NoahClientService")) {
                System.Diagnostics.EventLog.CreateEventSource("NoahClientService", "NoahClient");
            }
            noahClientEventLog = new System.Diagnostics.EventLog();
            noahClientEventLog.Source = "NoahClientService";
        }
        static public EventLog NoahServerEventLog {
            get {
                return noahServerEventLog;
            }
        }
        static public EventLog NoahClientEventLog {
            get {
                return noahClientEventLog;
            }
        }
    }
}
