/*
 * Server contract: accepts log entries and attaches clients, neither call returning anything.
 */
namespace NoahLog
{
    public interface INoahLogServer
    {
        void Log(NoahLogEntry entry);
        void AttachClient(ILogClient logClient);
    }
}
