/*
 * Brings the main window of a named process to the foreground. Main first sets up log4net through
 * InitLogCnf, which builds a config file path from environment variables and watches that file. It
 * then looks up processes by the name in the first argument and hands the first match's window
 * handle to the user32 SetForegroundWindow call. It logs an error when no argument is given or no
 * process matches.
 */
using Engine;
using log4net;
using log4net.Config;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Privevex.Noah.SetForegroundWindow
{
  internal class SetForegroundWin
  {
    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitLogCnf()
    {
      // A null directory becomes an empty string, so Path.Combine below still gets a string.
      string str1 = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "";
      Environment.SetEnvironmentVariable("LOG_DIR", Environment.GetEnvironmentVariable(EncodedStrings.zBfGAYMyXq(-818607042 ^ -818607987)) ?? "");
      string str2 = Environment.GetEnvironmentVariable(EncodedStrings.zBfGAYMyXq(-2010292493 ^ -2010291660)) + "\\" + Environment.GetEnvironmentVariable(EncodedStrings.zBfGAYMyXq(262957206 ^ 262957634));
      // A relative path is resolved against the executing assembly's directory.
      FileInfo fileInfo = new FileInfo(Path.IsPathRooted(str2) ? str2 : Path.Combine(str1, str2));
      if (!fileInfo.Exists)
        fileInfo = new FileInfo($"{LogManager.GetRepository().Configured}");
      // log4net reloads the configuration whenever this file changes.
      XmlConfigurator.ConfigureAndWatch(fileInfo);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void Main(string[] args)
    {
      SetForegroundWin.InitLogCnf();
      if (args.Length == 0)
      {
        LogHost.log.ErrorFormat(Host.VSb8aYHvXo(~468157965 ^ -468158214));
      }
      else
      {
        LogHost.log.InfoFormat(Host.VSb8aYHvXo(-1551077217 ^ -1551076923), args[0]);
        // Process names are matched without the ".exe" extension.
        Process[] processesByName = Process.GetProcessesByName(args[0]);
        // Only the first match is used when several processes share the name.
        if (processesByName.Length != 0)
          SetForegroundWin.SetForegroundWindow(processesByName[0].MainWindowHandle);
        else
          LogHost.log.ErrorFormat(Host.VSb8aYHvXo(-560233220 ^ -560233162), args[0]);
      }
    }

    static SetForegroundWin()
    {
      Host.WE8852nD6h();
    }
  }
}
