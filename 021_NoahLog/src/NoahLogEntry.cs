using System;

namespace NoahLog
{
    /// <summary>
    /// One log entry that a client submits to INoahLogServer.Log.
    /// </summary>
    [Serializable]
    public class NoahLogEntry
    {
    }

    /// <summary>
    /// A client that attaches to the log server.
    /// </summary>
    public interface ILogClient
    {
    }

    public delegate void LogNotifyHandler(NoahLogEntry entry);

    public delegate void DisconnectHandler(ICallerInfo caller);
}
