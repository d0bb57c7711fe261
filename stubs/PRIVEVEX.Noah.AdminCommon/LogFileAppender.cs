// Stands in for PRIVEVEX.Noah.AdminCommon.LogFileAppender (the maker's admin library, not shipped): a log4net file
// appender whose file the program switches. Only the member NoahSystemDBMaintenance calls.
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace PRIVEVEX.Noah.AdminCommon
{
    public class LogFileAppender : FileAppender
    {
        /// <summary>
        /// Points every file appender of the log4net repository at the given file, which is created; when none is
        /// configured, one is set up for it.
        /// </summary>
        public static void SwitchLogFile(string fileName)
        {
            var appenders = LogManager.GetRepository().GetAppenders().OfType<FileAppender>().ToList();
            if (appenders.Count == 0)
            {
                var appender = new LogFileAppender { File = fileName, Layout = new PatternLayout("%date %-5level %message%newline") };
                appender.ActivateOptions();
                BasicConfigurator.Configure(appender);
                return;
            }

            foreach (var appender in appenders)
            {
                appender.File = fileName;
                appender.ActivateOptions();
            }
        }
    }
}
