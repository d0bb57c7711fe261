namespace AudiogramModule
{
    using AudiogramModule.Implementation;
    using AudiogramModule.Model;
    using AudiogramModule.ViewModel;
    using Privevex.Noah.CommonHelpers;
    using PRIVEVEX.Noah.CommonUtil;
    using Privevex.Noah.Modules;
    using System;

    /// <summary>
    /// The start of AudiogramModule.exe: the host runs it with -NoahModuleAPI,Module=&lt;id&gt;,...; it connects
    /// back to the host and shows the module's main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            CmdLineModuleAPI cmdLine = ParseCmdLine(args);
            if (cmdLine == null || cmdLine.ModuleID == null)
            {
                Report("Start with " + CmdLineModuleAPI.NoahKey + "," + CmdLineModuleAPI.ModuleKey + "<module id>.");
                return (int)AudConnectRes.Error;
            }
            if (!Utility.IsPRIVEVEXAudModule(cmdLine.ModuleID.Value))
                return (int)AudConnectRes.ModuleNotRegistered;

            ModuleAPI moduleApi = new ModuleAPI();
            try
            {
                moduleApi.Init(cmdLine.ModuleID.Value);
                AudiogramConfiguration configuration = new AudiogramConfiguration();
                configuration.Init(moduleApi);
                ShowMainWindow(configuration);
                return (int)AudConnectRes.Ok;
            }
            catch (InvalidOperationException exception)
            {
                Report(exception.Message);
                return (int)AudConnectRes.Error;
            }
            finally
            {
                moduleApi.Dispose();
            }
        }

        /// <summary>
        /// Creates the view models the windows share and runs the application with the main window. Only this
        /// method needs WPF.
        /// </summary>
        private static void ShowMainWindow(AudiogramConfiguration configuration)
        {
            ViewProperties viewProperties = new ViewProperties();
            MainWindow mainWindow = new MainWindow(configuration, viewProperties, new ChartViewModel(viewProperties), new ActiveChartViewModel());
            new App().Run(mainWindow);
        }

        /// <summary>
        /// Reads the module id of "-NoahModuleAPI,Module=1,Action=2,...", the one value the start uses: the keys of
        /// CmdLineModuleAPI are prefixes of the comma-separated parts. Null when the first part is not the module API key.
        /// </summary>
        internal static CmdLineModuleAPI ParseCmdLine(string[] args)
        {
            string[] parts = string.Join(",", args).Split(',');
            if (parts[0] != CmdLineModuleAPI.NoahKey)
                return null;
            CmdLineModuleAPI cmdLine = new CmdLineModuleAPI();
            foreach (string part in parts)
            {
                if (part.StartsWith(CmdLineModuleAPI.ModuleKey))
                    cmdLine.ModuleID = int.Parse(part.Substring(CmdLineModuleAPI.ModuleKey.Length));
            }
            return cmdLine;
        }

        private static void Report(string message)
        {
            LogHolder.log.Error(message);
            Console.Error.WriteLine(message);
        }
    }
}
