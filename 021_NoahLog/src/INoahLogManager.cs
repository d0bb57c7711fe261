/*
 * Exposes only two events, letting subscribers hear of log notifications and disconnects.
 */
namespace NoahLog
{
    public interface INoahLogManager
    {
        event LogNotifyHandler LogNotify;
        event DisconnectHandler Disconnecting;
    }
}
