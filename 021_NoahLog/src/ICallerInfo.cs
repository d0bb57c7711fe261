/*
 * Read-only caller description: a name and an IP address, both plain strings.
 */
namespace NoahLog
{
    public interface ICallerInfo
    {
        string Name { get; }
        string IPAddress { get; }
    }
}
