/*
 * Helpers for the tool's command line and start-up: the title for the help text, the usage
 * listing, the checks that report option errors, and loading of the config file. Option errors are
 * printed unless quiet and always logged, and the helpers return OptionError for the caller to act
 * on. LoadConfigFile picks the config file in the common application data Noah folder if it
 * exists, else the one next to the executable, and points log4net and ConfigurationManager at it.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;
using static log4net.l;

namespace NoahNetworkTool
{
    internal partial class MainClass
    {
        internal static string AssemblyTitle
        {
            get
            {
                // The AssemblyTitle attribute is used unless it is missing or empty; otherwise the
                // title is the executable's file name without its extension.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0 && ((AssemblyTitleAttribute)attributes[0]).Title != "")
                {
                    return ((AssemblyTitleAttribute)attributes[0]).Title;
                }
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
            }
        }

        private static void Usage()
        {
            Console.WriteLine(AssemblyTitle);
            Console.WriteLine("{0} | {1} | {2}\tshow this help", HelpArgument, HelpArgumentShort, HelpArgumentAlt);
            Console.WriteLine("{0} | {1}\tregister the tool with the Noah server, or remove it (no test)", InstallArgument, UninstallArgument);
            Console.WriteLine("{0}<number>\treason of the network test", ReasonPrefix);
            Console.WriteLine("{0}\tno messages", QuietArgument);
            Console.WriteLine("{0} <port>\tNoah server port (default: config NoahAppPort)", PortArgument);
            Console.WriteLine("{0} <server>\tNoah server host (default: config NoahAppHost)", ServerArgument);
            Console.WriteLine("{0}\tconnection test instead of the network performance test", ConnectionArgument);
        }

        /// <summary>
        /// The option at argv[i] needs a value after it: without one, the missing text is shown and
        /// logged and the result is OptionError.
        /// </summary>
        private static ExitCode CheckArg(int i, string[] argv, string missingText, bool quiet)
        {
            // Example: with three arguments, an option at i = 1 has its value at index 2 and
            // passes; an option at i = 2 has none.
            if (i + 1 < argv.Length)
            {
                return ExitCode.Ok;
            }
            if (!quiet) Console.WriteLine(missingText);
            log.Error(missingText);
            return ExitCode.OptionError;
        }

        /// <summary>
        /// An argument the tool does not take: the unknown-option text is shown and logged and the
        /// result is OptionError.
        /// </summary>
        private static ExitCode UnknownOption(string argument, bool quiet)
        {
            // The message names the argument through UnknownOptionFormat and is logged wrapped in
            // OptionErrorFormat.
            string message = string.Format(UnknownOptionFormat, argument);
            if (!quiet) Console.WriteLine(message);
            log.ErrorFormat(OptionErrorFormat, message);
            return ExitCode.OptionError;
        }

        private static void LoadConfigFile()
        {
            try
            {
                var outerConfigFile = Assembly.GetExecutingAssembly().Location + ".config";
                // Example: for NoahNetworkTool.exe the candidates are NoahNetworkTool.exe.config
                // beside it and Noah\NoahNetworkTool.exe.config under the common application data
                // folder; the latter wins when it exists.
                var innerConfigFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    String.Format("Noah{0}{1}.config", Path.DirectorySeparatorChar, Path.GetFileName(outerConfigFile)));

                var configFileInfo = new FileInfo(innerConfigFile);

                if (configFileInfo.Exists == false)
                {
                    configFileInfo = new FileInfo(outerConfigFile);
                }

                if (configFileInfo.Exists)
                {
                    // log4net is configured from the chosen file and reloads it whenever the file
                    // changes.
                    XmlConfigurator.ConfigureAndWatch(LogManager.GetRepository(), configFileInfo);

                    // Sets the AppDomain's config path, then resets ConfigurationManager's private
                    // static state through reflection so its next use loads the chosen file; if
                    // any of those private members is not found, the reset is skipped.
                    AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", configFileInfo.FullName);
                    FieldInfo[] configFieldInfo = null;
                    Type configType = typeof(ConfigurationManager).GetNestedType("ClientConfigPaths", BindingFlags.NonPublic);
                    if (configType != null)
                    {
                        configFieldInfo = configType.GetFields();
                    }

                    FieldInfo configSystemField = typeof(ConfigurationManager).GetField("s_configSystem", BindingFlags.NonPublic | BindingFlags.Static);
                    FieldInfo oldConfigField = typeof(ConfigurationManager).GetField("s_initState", BindingFlags.NonPublic | BindingFlags.Static);

                    if (configSystemField != null && oldConfigField != null && configFieldInfo != null)
                    {
                        configSystemField.SetValue(null, configFieldInfo[1].GetValue(null));
                        oldConfigField.SetValue(null, null);
                    }
                    // Opening the configuration and reading the log4net section make the
                    // configuration load now rather than on a later access.
                    Configuration externalRef = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                    object section = ConfigurationManager.GetSection("log4net");
                }
            }
            catch (Exception e)
            {
                // Any error is written to the trace output and not rethrown.
                System.Diagnostics.Trace.WriteLine(e);
            }
        }
    }
}
