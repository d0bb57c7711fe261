using System;
using System.ComponentModel;
using System.Diagnostics;

namespace BRIVAVIK.Installer.Common
{
    public static class ProcessHelper
    {
        const int ERROR_CANCELLED = 1223;          // the user declined the elevation prompt
        const int ERROR_INSTALL_USEREXIT = 1602;   // the user cancelled the setup

        /// <summary>
        /// Runs the program and waits for it to end. A start or a setup that the user cancelled throws
        /// OperationCanceledException; any other failure to start throws as Process.Start does.
        /// </summary>
        public static void LaunchProces(string exeName, string arguments, bool hiddenWindow)
        {
            var startInfo = new ProcessStartInfo(exeName, arguments) { UseShellExecute = false, CreateNoWindow = hiddenWindow };
            try
            {
                using (var process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    if (process.ExitCode == ERROR_INSTALL_USEREXIT)
                        throw new OperationCanceledException(exeName + " was cancelled");
                }
            }
            catch (Win32Exception e) when (e.NativeErrorCode == ERROR_CANCELLED)
            {
                throw new OperationCanceledException(exeName + " was cancelled", e);
            }
        }
    }
}
