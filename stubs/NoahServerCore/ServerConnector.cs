// Stand-in for NoahServerCore (the server core, outside code): a plain connector that 025's ServerHost opens when
// it starts and disposes when it stops; it connects to nothing.
namespace NoahServerCore {
    using System;

    public interface IServerConnector : IDisposable {
    }

    public class ServerConnector : IServerConnector {
        public ServerConnector(IntPtr serviceHandle) {
        }

        public void Dispose() {
        }
    }
}
