using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using log4net;

namespace PRIVEVEX.Noah.ADUtils.API
{
    /// <summary>
    /// The logger of the common helpers, and the flag that asks Info/Error/AssertX to name the
    /// calling method in the entry.
    /// </summary>
    public static class RemotingHelper
    {
        public static readonly ILog LogCommon = LogHolder.log;

        public static readonly bool LogCommon_Method = true;
    }
}

namespace PRIVEVEX.Noah.Log.API
{
    /// <summary>
    /// Builds the entry text: with method set, the caller's Type.Method comes first, so a call with
    /// no text only marks that the method ran.
    /// </summary>
    internal static class LogText
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Make(bool method, string format, object[] args)
        {
            var text = (args == null || args.Length == 0) ? format : string.Format(format, args);
            if (!method)
                return text;
            // Frame 0 is this method, 1 the Write/IsTrue that called it, 2 their caller.
            var caller = new StackFrame(2, false).GetMethod();
            var name = caller == null ? "" : caller.DeclaringType?.Name + "." + caller.Name;
            return string.IsNullOrEmpty(text) ? name : name + ": " + text;
        }
    }

    public static class Info
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Write(ILog log, string format, params object[] args)
        {
            if (log.IsInfoEnabled) log.Info(LogText.Make(false, format, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Write(ILog log, bool method, string format = "", params object[] args)
        {
            if (log.IsInfoEnabled) log.Info(LogText.Make(method, format, args));
        }
    }

    public static class Error
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Write(ILog log, string format, params object[] args)
        {
            log.Error(LogText.Make(false, format, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Write(ILog log, bool method, string format = "", params object[] args)
        {
            log.Error(LogText.Make(method, format, args));
        }
    }

    /// <summary>
    /// Checks that stay in force in a release build: a failed one is logged with its number and
    /// description and throws ArgumentException to the caller.
    /// </summary>
    public static class AssertX
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void IsTrue(bool condition, ILog log, bool method, int assertID, string description)
        {
            if (condition)
                return;
            var text = LogText.Make(method, "Assert {0} failed: {1}", new object[] { assertID, description });
            log.Error(text);
            throw new ArgumentException(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void IsFileExists(string path, ILog log, bool method, int assertID, string description)
        {
            if (File.Exists(path))
                return;
            var text = LogText.Make(method, "Assert {0} failed: {1}, no file {2}", new object[] { assertID, description, path });
            log.Error(text);
            throw new ArgumentException(text);
        }
    }
}
