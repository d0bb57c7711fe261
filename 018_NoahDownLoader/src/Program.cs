using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using RemotingTwoWay.ServerApp;
using static log4net.l;

namespace NoahDownLoader
{
    /// <summary>
    /// Entry point: the command-line switches select install, uninstall, a user-mode test run or a
    /// normal service run.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main(string[] Args)
        {
            Arguments CommandLine = new Arguments(Args);


            // Install
            if (CommandLine["i"] != null)
            {
                MessageBox.Show("还没有完成", "BRINETO");
            }

            // Every switch is checked on its own, so several switches in one call run their
            // branches one after another.
            if (CommandLine["make_transfer"] != null)
            {
                if (log.IsDebugEnabled) log.DebugFormat("make_transfer", new object[0]);
                SelfInstaller.InstallMe();
            }

            // Uninstall
            if (CommandLine["u"] != null)
            {
                if (log.IsDebugEnabled) log.DebugFormat("卸载Service", new object[0]);

                SelfInstaller.UninstallMe();
            }

            // Run in user-mode
            if (CommandLine["live"] != null)
            {
                //initial method suite
                NoahDownLoadService stopWin = new NoahDownLoadService();
                // The service is opened before the form runs and closed only after the form's
                // message loop ends.
                stopWin.Open();

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new ServiceForm());

                //stop method here

                stopWin.Close();

            }

            // Run as service
            if (CommandLine.Count == 0)
            {
                // More than one user Service may run within the same process. To add another service to this process, inherit a new class from ServiceBase class and compile as a part of this project (include service description below). Then, just include this service in the ServicesToRun array.
                ServiceBase.Run(new ServiceBase[] { new NoahDownLoadService() });
            }
        }


        // param in form of -param1 -param2 or /param1 /param2
        public class Arguments
        {
            /// <summary>
            /// StringDictionary keys are case-insensitive, so a lookup of "live" would also match
            /// "LIVE".
            /// </summary>
            private System.Collections.Specialized.StringDictionary Parameters;

            public Arguments(string[] Args)
            {
                Parameters = new System.Collections.Specialized.StringDictionary();
                foreach (string arg in Args)
                {
                    if (arg.Length > 1 && (arg[0] == '-' || arg[0] == '/'))
                    {
                        Parameters[arg.Substring(1)] = "true";
                    }
                }
            }

            public string this[string Param]
            {
                get
                {
                    return Parameters[Param];
                }
            }

            public int Count
            {
                get
                {
                    return Parameters.Count;
                }
            }
        }

        public static class SelfInstaller
        {
            /// <summary>
            /// Location gives the full path of this executable, resolved once when the class is
            /// first used.
            /// </summary>
            private static readonly string _exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;

            public static bool InstallMe()
            {
                try
                {
                    System.Configuration.Install.ManagedInstallerClass.InstallHelper(new string[] { _exePath });
                }
                catch (System.Exception ex)
                {
                    log.Error("InstallMe", ex);
                    return false;
                }
                return true;
            }



            public static bool UninstallMe()
            {
                try
                {
                    System.Configuration.Install.ManagedInstallerClass.InstallHelper(new string[] { "/u", _exePath });
                }
                catch (System.Exception ex)
                {
                    log.Error("UninstallMe", ex);
                    return false;
                }
                return true;
            }
        }




    }
}
