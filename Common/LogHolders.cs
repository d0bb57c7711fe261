// The project's own logger holders: each part that logs through them compiles this file in (internal, so the
// copies of different parts never meet). ILog and LogManager come from the log4net package.
using log4net;

internal static class LogHolder { public static readonly ILog log = LogManager.GetLogger("Noah"); }

internal static class LogHost { public static readonly ILog log = LogHolder.log; }

internal static class LogProvider { public static readonly ILog log = LogHolder.log; }

namespace log4net
{
    internal static class l { public static readonly ILog log = LogHolder.log; }

    internal static class Log { public static readonly ILog log = LogHolder.log; }
}
