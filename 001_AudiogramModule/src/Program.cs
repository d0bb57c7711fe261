namespace AudiogramModule
{
    using AudiogramModule.Implementation;
    using AudiogramModule.Model;
    using AudiogramModule.ViewModel;
    using Privevex.Noah.CommonHelpers;
    using PRIVEVEX.Noah.CommonUtil;
    using Privevex.Noah.CommonControls;
    using Privevex.Noah.Modules;
    using Privevex.Noah.NoahObjects4DataStandards;
    using System;
    using System.IO;
    using System.Windows.Controls;

    /// <summary>
    /// The start of AudiogramModule.exe: the host runs it with -NoahModuleAPI,Module=&lt;id&gt;,...; it connects
    /// back to the host, reads the action named on the command line and shows it in the module's main window, or
    /// prints it.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            CmdLineModuleAPI cmdLine = ParseCmdLine(args);
            if (cmdLine == null || cmdLine.ModuleID == null)
            {
                Report("Start with " + CmdLineModuleAPI.NoahKey + "," + CmdLineModuleAPI.ModuleKey + "<module id>[," +
                    CmdLineModuleAPI.ActionKey + "<action id>][," + CmdLineModuleAPI.PrintKey + "true].");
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
                ViewProperties viewProperties = OpenAction(moduleApi, cmdLine.ActionID);
                if (cmdLine.Print == true)
                    PrintAction(moduleApi, viewProperties.Audiogram);
                else
                    ShowMainWindow(configuration, viewProperties);
                return (int)AudConnectRes.Ok;
            }
            catch (Exception exception) when (exception is InvalidOperationException || exception is ArgumentException)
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
        /// The view state with the session of the host's action named on the command line (empty when none is
        /// named); an action id the host does not hold throws ArgumentException.
        /// </summary>
        internal static ViewProperties OpenAction(ModuleAPI moduleApi, int? actionId)
        {
            ViewProperties viewProperties = new ViewProperties();
            if (actionId != null)
                viewProperties.Audiogram.Decode(new BlobReader(new MemoryStream(moduleApi.GetActionData(actionId.Value))));
            return viewProperties;
        }

        /// <summary>
        /// Prints the session on the default printer, as the host asks with Print=true. Needs WPF.
        /// </summary>
        private static void PrintAction(ModuleAPI moduleApi, TAudioSession200 session)
        {
            PrintDialog printDialog = new PrintDialog();
            new AudiogramPrint1().Print(moduleApi.CurrentPatient, 0, moduleApi, new NoahActionModel { PublicData = session }, ref printDialog);
        }

        /// <summary>
        /// Creates the view models the windows share and runs the application with the main window. Needs WPF.
        /// </summary>
        private static void ShowMainWindow(AudiogramConfiguration configuration, ViewProperties viewProperties)
        {
            MainWindow mainWindow = new MainWindow(configuration, viewProperties, new ChartViewModel(viewProperties), new ActiveChartViewModel());
            new App().Run(mainWindow);
        }

        /// <summary>
        /// Reads the module id, action id and print flag of "-NoahModuleAPI,Module=1,Action=2,Print=true,...": the
        /// keys of CmdLineModuleAPI are prefixes of the comma-separated parts. Null when the first part is not the
        /// module API key or a value does not parse.
        /// </summary>
        internal static CmdLineModuleAPI ParseCmdLine(string[] args)
        {
            string[] parts = string.Join(",", args).Split(',');
            if (parts[0] != CmdLineModuleAPI.NoahKey)
                return null;
            CmdLineModuleAPI cmdLine = new CmdLineModuleAPI();
            try
            {
                foreach (string part in parts)
                {
                    if (part.StartsWith(CmdLineModuleAPI.ModuleKey))
                        cmdLine.ModuleID = int.Parse(part.Substring(CmdLineModuleAPI.ModuleKey.Length));
                    else if (part.StartsWith(CmdLineModuleAPI.ActionKey))
                        cmdLine.ActionID = int.Parse(part.Substring(CmdLineModuleAPI.ActionKey.Length));
                    else if (part.StartsWith(CmdLineModuleAPI.PrintKey))
                        cmdLine.Print = bool.Parse(part.Substring(CmdLineModuleAPI.PrintKey.Length));
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is OverflowException)
            {
                return null;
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
