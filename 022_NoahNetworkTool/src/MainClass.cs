/*
 * Runs the network tool from the command line. Main parses the arguments and holds a named mutex
 * while the run lasts. It then either registers or unregisters the tool through RegisterApp, or
 * passes host, port, quiet flag and reason to NetworkTest. NetworkTest drives the client core
 * through a fixed chain of SendRequest calls: refresh network settings, stop if a session already
 * exists, sign on, confirm the connection, read the instance id, and finally start either the
 * performance measurement or the connection check. Each run stores serverName and Quiet on the
 * instance, and ShowError and PingTest read them from there. The exit code is the ExitCode of the
 * chosen path, or 4 when the mutex step fails.
 */
using System;
using System.Threading;

using log4net;
using log4net.Core;
using Privevex.Noah.ClientIF;
using static Privevex.Noah.ClientIF.Common;
using System.Configuration;

using System.Windows;
using PRIVEVEX.Noah.CommonUtil;

using System.Reflection;
using System.IO;
using System.Runtime;
using System.Globalization;
using Host;
using static log4net.l;
using MessageBox = System.Windows.MessageBox;
using FormsMessageBox = System.Windows.Forms.MessageBox;

namespace NoahNetworkTool
{
    internal partial class MainClass
    {
        /// <summary>
        /// Option words, log lines and message formats used by Main come from StringLookup by
        /// index, and each property calls the lookup again on every read instead of caching the
        /// text.
        /// </summary>
        private static string HelpArgument => StringLookup.VSb8aYHvXo(1544);
        private static string HelpArgumentShort => StringLookup.VSb8aYHvXo(1550);
        private static string HelpArgumentAlt => StringLookup.VSb8aYHvXo(1558);
        private static string StartMessage => StringLookup.VSb8aYHvXo(1566);
        private static string StartDebugMessage => StringLookup.VSb8aYHvXo(1726);
        private static string CommandLineFormat => StringLookup.VSb8aYHvXo(1796);
        private static string MutexName => StringLookup.VSb8aYHvXo(1854);
        private static string AlreadyRunningMessage => StringLookup.VSb8aYHvXo(1908);
        private static string ExceptionPrefix => StringLookup.VSb8aYHvXo(2048);
        private static string InstallArgument => StringLookup.VSb8aYHvXo(2100);
        private static string UninstallArgument => StringLookup.VSb8aYHvXo(2118);
        private static string ReasonPrefix => StringLookup.VSb8aYHvXo(2140);
        private static string QuietArgument => StringLookup.VSb8aYHvXo(2148);
        private static string PortArgument => StringLookup.VSb8aYHvXo(2156);
        private static string ServerArgument => StringLookup.VSb8aYHvXo(2164);
        private static string ConnectionArgument => StringLookup.VSb8aYHvXo(2172);
        private static string PortMissingText => StringLookup.VSb8aYHvXo(2180);
        private static string ServerMissingText => StringLookup.VSb8aYHvXo(2282);
        private static string UnknownOptionFormat => StringLookup.VSb8aYHvXo(2368);
        private static string OptionErrorFormat => StringLookup.VSb8aYHvXo(2440);
        private static string RegisterErrorText => StringLookup.VSb8aYHvXo(2482);
        private static string EndMessage => StringLookup.VSb8aYHvXo(2518);

        /// <summary>
        /// Returns 0 for a help request and 4 when the mutex step reports an existing instance or
        /// throws. Otherwise it returns the ExitCode of option parsing, registration or the test
        /// path.
        /// </summary>
        public static int Main(string[] argv)
        {
            bool createdNew = false;
            bool quiet = false;
            int? port = null;
            string server = null;
            bool connectionTest = false;

            // Help is recognised only as the first argument, and it is handled before language,
            // configuration and logging are set up.
            if (argv.Length != 0 && (argv[0] == HelpArgument || argv[0] == HelpArgumentShort || argv[0] == HelpArgumentAlt))
            {
                Usage();
                return 0;
            }

            ExitCode exitCode = ExitCode.Ok;
            // The language is set before any Text.GetString call made later by Main or by the
            // tests.
            Text.SetLanguage(CultureInfo.CurrentCulture.LCID);
            LoadConfigFile();
            log.Info(StartMessage);
            log.Debug(StartDebugMessage);
            log.DebugFormat(CommandLineFormat, Environment.CommandLine);

            Mutex mutex = new Mutex();
            try
            {
                // When MutexSessionIndepend reports createdNew as false, the handle is closed and
                // Main exits with 4 before any option is parsed. The same exit follows if the call
                // throws.
                mutex = Common.MutexSessionIndepend(false, MutexName, ref createdNew);
                if (!createdNew)
                {
                    log.Info(AlreadyRunningMessage);
                    if (mutex != null)
                    {
                        mutex.Close();
                    }
                    mutex = null;
                    return 4;
                }
            }
            catch (Exception e)
            {
                if (mutex != null)
                {
                    mutex.Close();
                }
                mutex = null;
                log.Debug(ExceptionPrefix + e.Message);
                return 4;
            }

            // runTest turns false as soon as an install or uninstall word appears, so such a run
            // never starts a network test, whatever other options are given.
            string startIn = null;
            string registerOption = null;
            bool runTest = true;
            NetPerfReason? reason = null;
            int reasonValue;

            // The loop condition checks exitCode, so parsing stops at the first bad option and the
            // remaining arguments are ignored.
            for (int i = 0; i < argv.Length && exitCode == ExitCode.Ok; i++)
            {
                // Install and uninstall are matched on the lowercased argument. If both appear,
                // the later one wins because registerOption is overwritten. startIn is the folder
                // of this executable and is later passed to Install.
                if (argv[i].ToLower() == InstallArgument || argv[i].ToLower() == UninstallArgument)
                {
                    runTest = false;
                    registerOption = argv[i].ToLower();
                    startIn = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }
                // A reason that is not a number falls through to the unknown-option error below.
                else if (argv[i].StartsWith(ReasonPrefix) && int.TryParse(argv[i].Substring(ReasonPrefix.Length), out reasonValue))
                {
                    // The reason prefix is matched case-sensitively, unlike the other options. Any
                    // integer after it is cast into NetPerfReason, so for example the prefix
                    // followed by 3 sets reason to (NetPerfReason)3.
                    reason = (NetPerfReason)reasonValue;
                }
                else
                {
                    string option = argv[i].ToLower();
                    if (option == QuietArgument)
                    {
                        quiet = true;
                    }
                    else if (option == PortArgument)
                    {
                        int portValue;
                        // CheckArg decides whether a value may follow, and argv[++i] is read only
                        // on Ok. The increment also moves the loop past the value, so it is not
                        // parsed as an option. A non-numeric port is reported to UnknownOption as
                        // the offending text.
                        if ((exitCode = CheckArg(i, argv, PortMissingText, quiet)) == ExitCode.Ok)
                        {
                            if (int.TryParse(argv[++i], out portValue))
                                port = portValue;
                            else
                                exitCode = UnknownOption(argv[i], quiet);
                        }
                    }
                    else if (option == ServerArgument)
                    {
                        // The server value is taken as given, without lowercasing, and is consumed
                        // the same way as the port value.
                        if ((exitCode = CheckArg(i, argv, ServerMissingText, quiet)) == ExitCode.Ok)
                            server = argv[++i];
                    }
                    else if (option == ConnectionArgument)
                    {
                        connectionTest = true;
                    }
                    else
                    {
                        exitCode = UnknownOption(argv[i], quiet);
                    }
                }
            }

            // When parsing failed nothing runs, and exitCode carries the CheckArg or UnknownOption
            // result out of Main.
            if (exitCode == ExitCode.Ok)
            {
                if (!runTest)
                {
                    if (registerOption == InstallArgument || registerOption == UninstallArgument)
                    {
                        RegisterApp register = new RegisterApp();
                        // The inner catch only logs a failed Connect, Install or Uninstall, so
                        // exitCode stays Ok and Main returns the Ok value. The finally runs
                        // Disconnect after every attempt, and Disconnect handles its own errors.
                        try
                        {
                            try
                            {
                                register.Connect();
                                if (registerOption == InstallArgument) register.Install(startIn);
                                if (registerOption == UninstallArgument) register.Uninstall();
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat(RegisterErrorText + ex.Message);
                            }
                        }
                        finally
                        {
                            register.Disconnect();
                        }
                    }
                }
                else
                {
                    NetworkTest test = new NetworkTest();
                    // The connection flag takes precedence over the performance test, and in that
                    // path the parsed reason is not used.
                    if (connectionTest)
                    {
                        exitCode = test.ConnectionTest(server, port, quiet);
                    }
                    else
                    {
                        exitCode = test.PerformTest(reason, server, port, quiet);
                    }
                }
            }

            // The mutex is held for the whole run and released here. An exception while closing it
            // or logging replaces the test result with 4.
            try
            {
                if (mutex != null)
                {
                    mutex.Close();
                }
                mutex = null;
                log.Info(EndMessage);
            }
            catch (Exception e)
            {
                log.Error(ExceptionPrefix + e.Message);
                return 4;
            }
            return (int)exitCode;
        }
    }

    /// <summary>
    /// Keeps per-run state for one test. PerformTest or ConnectionTest fills serverName, Quiet, icc
    /// and InstanceID, and the private helpers read those fields.
    /// </summary>
    public class NetworkTest
    {

        private int InstanceID;
        private long TimeStamp = 0;
        private long Frequency = 0;
        private Privevex.Noah.ClientIF.NoahClientConnect NCConnect;

        private INoahClient NoahClient = null;
        private IClientCore icc = null;
        private double TimeInSeconds;

        /// <summary>
        /// Holds the server argument as given, or null when none was passed. PingTest reads it to
        /// decide whether to ping.
        /// </summary>
        private string serverName;
        /// <summary>
        /// When true, ShowError shows nothing, neither a dialog nor console output.
        /// </summary>
        private Boolean Quiet;

        /// <summary>
        /// ResID is a resource key resolved through Text.GetString. ShowBallonnTip chooses a
        /// message box titled with the assembly title; otherwise the text goes to the console.
        /// </summary>
        private void ShowError(Boolean ShowBallonnTip, string ResID)
        {
            if (!Quiet)
            {

                if (ShowBallonnTip)
                {
                    MessageBox.Show(Text.GetString(ResID), MainClass.AssemblyTitle);
                }
                else
                {
                    Console.WriteLine(Text.GetString(ResID));
                }
            }
        }

        /// <summary>
        /// Pings serverName with a 2000 ms timeout and maps both a failed reply and any exception
        /// to PingFailed. A null, empty or "localhost" name is not pinged and yields Ok.
        /// </summary>
        private ExitCode PingTest()
        {
            ExitCode ReturnCode = ExitCode.Ok;
            PingHost p = new PingHost();
            if (serverName != null && serverName != "" && serverName != "localhost")
            {
                try
                {
                    if (!p.ping(serverName, 2000))
                    {
                        ShowError(true, ResID.NPERR_CONNECTION_REFUSED);
                        return ExitCode.PingFailed;
                    }
                }
                catch
                {
                    ShowError(true, ResID.NPERR_CONNECTION_REFUSED);
                    return ExitCode.PingFailed;

                }
            }

            return ReturnCode;
        }

        /// <summary>
        /// Returns the ExitCode of the first step that ends the run, AlreadyConnected when the core
        /// reports a session, or otherwise the result of NetworkTestingUtility.StartTest.
        /// </summary>
        internal ExitCode PerformTest(NetPerfReason? npr, string server, int? port, Boolean quiet)
        {
            ExitCode ReturnCode = ExitCode.Ok;
            serverName = server;

            // Quiet has to be set before the first ShowError call below.
            Quiet = (quiet ? true : false);
            NCConnect = null;
            NoahClient = null;

            NetTestStepNumber TEST_STEP_RUN = new NetTestStepNumber(); ;

            string NoahClientPort;
            string NoahClientHost;
            // Overwrite NOAH client port / server in case of specified by user
            NoahClientPort = ConfigurationManager.AppSettings["NoahAppPort"];
            NoahClientHost = ConfigurationManager.AppSettings["NoahAppHost"];

            log.InfoFormat("Settings port::{0} host::{1}", NoahClientPort, NoahClientHost);

            // Overrides apply only when given: port 8080 becomes the string "8080" sent to Signon,
            // and a null server keeps the configured host.
            if (port != null)
            {
                NoahClientPort = port.ToString();
            }
            if (server != null)
            {
                NoahClientHost = server;
            }

            // Refresh network settings
            try
            {
                (IoC.GetCore()).SendRequest(PluginRequests.NetConnInfo, IoC.EmptyParameter);
                log.Info("Network parameters updated from registry");
            }
            catch (Exception e)
            {
                // Here a failed refresh records ConfigurationFileNotPresent without stopping the
                // run. If the run reaches StartTest, its result replaces this value.
                log.Error("Error reading network setting from Registry:" + e.Message);
                ReturnCode = ExitCode.ConfigurationFileNotPresent;
                ShowError(true, "Error reading network setting from Registry:");
            }

            // Network connection variables are available after registration only, hence check if not registered perform registration
            if (((IoC.GetCore()).SendRequest(PluginRequests.ClientConnected, null) is true))
            {
                // If client is already connected to NOAH server, ignore perforance checking
                ShowError(false, ResID.NPINFO_CONNECTED);
                log.Info("Already Connected");
                return ExitCode.AlreadyConnected;
            }

            try
            {
                log.Debug("Before Connect()");
                // When no NetworkConnectionInformation comes back, the settings are refreshed
                // before sign-on. An exception in this step ends the run with
                // ConfigurationFileNotPresent.
                NetworkConnectionInformation ncs = (IoC.GetCore()).SendRequest(PluginRequests.NetConnInfo, null) as NetworkConnectionInformation;
                if (ncs == null) (IoC.GetCore()).SendRequest(PluginRequests.NetTestRefreshSettings, null);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error compiling NEPTune transaction format {0}", ex);
                ReturnCode = ExitCode.ConfigurationFileNotPresent;
                ShowError(true, ResID.NPERR_CONNECTIOIN_FAILED);
                return ReturnCode;
            }

            try
            {

                log.DebugFormat("Before Signon() HOST:{0}, PORT:{1}", NoahClientHost, NoahClientPort);
                // The Signon reply does not decide success. Only the following ClientConnected
                // query does, and only a boxed true counts, so a null or non-bool answer gives
                // ConnectFailed.
                if (!((IoC.GetCore()).SendRequest(PluginRequests.Signon, new object[2] { NoahClientHost, NoahClientPort }) is bool))
                {

                }

                log.Debug("After Signon(). Now check connection");
                if (!((IoC.GetCore()).SendRequest(PluginRequests.ClientConnected, null) is true))
                {

                    ReturnCode = ExitCode.ConnectFailed;
                    ShowError(true, ResID.NPERR_CONNECTION_REFUSED);
                    return ReturnCode;
                }
            }
            catch (Exception e)
            {

                // Host, port and the exception message are formatted into the localized refusal
                // text for the log.
                log.Error(string.Format(Text.GetString(ResID.NPERR_CONNECTION_REFUSED), NoahClientHost, NoahClientPort, e.Message));
                ReturnCode = ExitCode.ConnectFailed;
                ShowError(true, ResID.NPERR_CONNECTION_REFUSED);
                return ReturnCode;
            }

            // Load IClientCore handle...
            try
            {
                // icc is kept on the instance for the InstanceId request below. A null core ends
                // the run with ConnectFailed.
                icc = IoC.GetCore();
                if (icc == null)
                {
                    log.Info("IClientCore interface not found.");
                    ReturnCode = ExitCode.ConnectFailed;
                    ShowError(true, ResID.NPERR_CONNECTIOIN_FAILED);
                    return ReturnCode;
                }
            }
            catch (Exception e)
            {
                log.Error(Text.GetString("NPERR_UNKNOWN") + " " + e.Message);
                ReturnCode = ExitCode.ConnectFailed;
                ShowError(true, ResID.NPERR_CONNECTIOIN_FAILED);
                return ReturnCode;
            }

            try
            {
                // get current instance id if launch through user interface only, getting rid of InstanceID outoput parameter
                InstanceID = Convert.ToInt32(icc.SendRequest(PluginRequests.InstanceId, 0));
                log.InfoFormat("InstanceID------------------------------->{0}", InstanceID);
            }
            catch
            {
                // A failed request or conversion falls back to instance 1. A null reply does not
                // land here, because Convert.ToInt32 turns null into 0.
                log.Info("Illegal instance id");
                InstanceID = 1;
            }

            //Start performance measure
            NetworkTestingUtility nwt = new NetworkTestingUtility();
            // npr is passed by ref, so StartTest may change the reason. TEST_STEP_RUN is a fresh
            // NetTestStepNumber for this run.
            ReturnCode = nwt.StartTest(ref npr, TEST_STEP_RUN, Frequency, InstanceID);

            return ReturnCode;
        }

        /// <summary>
        /// Follows the same steps as PerformTest with two differences. A failed settings refresh
        /// ends the run at once with ConfigurationFileNotPresent, and an exception while reading
        /// connection information is only logged before sign-on.
        /// </summary>
        internal ExitCode ConnectionTest(string server, int? port, bool quiet)
        {
            ExitCode ReturnCode = ExitCode.Ok;
            serverName = server;

            Quiet = (quiet ? true : false);
            NCConnect = null;
            NoahClient = null;

            string NoahClientPort;
            string NoahClientHost;
            // Overwrite NOAH client port / server in case of specified by user
            NoahClientPort = ConfigurationManager.AppSettings["NoahAppPort"];
            NoahClientHost = ConfigurationManager.AppSettings["NoahAppHost"];

            if (port != null)
            {
                NoahClientPort = port.ToString();
                log.InfoFormat("port::{0}", NoahClientPort);
            }
            if (server != null)
            {
                NoahClientHost = server;
                log.InfoFormat("host::{0}", NoahClientHost);
            }

            // Refresh network settings
            try
            {
                (IoC.GetCore()).SendRequest(PluginRequests.NetConnInfo, IoC.EmptyParameter);
                log.Info("Network parameters updated from registry");
            }
            catch (Exception e)
            {
                log.Error("Error reading network setting from Registry:" + e.Message);
                ReturnCode = ExitCode.ConfigurationFileNotPresent;
                ShowError(true, ResID.NPERR_REGISTRY_SETRING);
                return ReturnCode;
            }

            // Network connection variables are available after registration only, hence check if not registered perform registration
            if (((IoC.GetCore()).SendRequest(PluginRequests.ClientConnected, null) is true))
            {
                // If client is already connected to NOAH server, ignore perforance checking
                ShowError(false, ResID.NPINFO_CONNECTED);
                log.Info("Already Connected");
                return ExitCode.AlreadyConnected;
            }

            try
            {
                log.Debug("Before Connect()");
                NetworkConnectionInformation ncs = (IoC.GetCore()).SendRequest(PluginRequests.NetConnInfo, null) as NetworkConnectionInformation;
                if (ncs == null) (IoC.GetCore()).SendRequest(PluginRequests.NetTestRefreshSettings, null);

            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error compiling NEPTune transaction format {0}", ex);
            }


            try
            {

                log.DebugFormat("Before Signon() HOST:{0}, PORT:{1}", NoahClientHost, NoahClientPort);
                if (!((IoC.GetCore()).SendRequest(PluginRequests.Signon, new object[2] { NoahClientHost, NoahClientPort }) is bool))
                {

                }

                log.Debug("After Signon(). Now check connection");
                if (!((IoC.GetCore()).SendRequest(PluginRequests.ClientConnected, null) is true))
                {

                    ReturnCode = ExitCode.ConnectFailed;
                    ShowError(true, ResID.NPERR_CONNECTION_REFUSED);
                    return ReturnCode;
                }
            }
            catch (Exception e)
            {

                log.Error(string.Format(Text.GetString(ResID.NPERR_CONNECTION_REFUSED), NoahClientHost, NoahClientPort, e.Message));
                ReturnCode = ExitCode.ConnectFailed;
                ShowError(true, ResID.NPERR_CONNECTION_REFUSED);
                return ReturnCode;
            }

            // Load IClientCore handle...
            try
            {
                icc = IoC.GetCore();
                if (icc == null)
                {
                    log.Info("IClientCore interface not found.");
                    ReturnCode = ExitCode.ConnectFailed;
                    ShowError(true, ResID.NPERR_CONNECTIOIN_FAILED);
                    return ReturnCode;
                }
            }
            catch (Exception e)
            {
                log.Error(Text.GetString("NPERR_UNKNOWN") + " " + e.Message);
                ReturnCode = ExitCode.ConnectFailed;
                ShowError(true, ResID.NPERR_CONNECTIOIN_FAILED);
                return ReturnCode;
            }

            try
            {
                // get current instance id if launch through user interface only, getting rid of InstanceID outoput parameter
                InstanceID = Convert.ToInt32(icc.SendRequest(PluginRequests.InstanceId, 0));
                log.InfoFormat("InstanceID------------------------------->{0}", InstanceID);
            }
            catch
            {
                log.Info("Illegal instance id");
                InstanceID = 1;
            }

            //Start Connection test
            ConnectionTest cot = new ConnectionTest();
            // The instance id read above is the only input to the connection check, and its
            // ExitCode becomes the result of this method.
            ReturnCode = cot.StartTest(InstanceID);
            return ReturnCode;
        }    
    }
}
