/*
 * Declares two asynchronous operations: sending a text message, or sending a connection GUID.
 */
using System;
using System.Threading.Tasks;
namespace SignalREvents
{
    public interface IEventHub
    {
        Task SendEvent(string message);
        Task SendConnectionGuid(Guid connectionGuid);
    }
}
