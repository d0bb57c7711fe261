// Stand-in for the connection classes of Privevex.Noah.ClientIF (outside code). Both sign on through the
// stand-in client core (ClientCore.cs).
namespace Privevex.Noah.ClientIF
{
    public partial class NoahClientConnect
    {
        public string Lasterror { get; private set; }

        /// <summary>The stand-in keeps no server settings of its own: it can only start on a session signed on before.</summary>
        public void Start()
        {
            Lasterror = IoC.Core.SendRequest(PluginRequests.ClientConnected, null) is true ? null : "Not signed on to a Noah server.";
        }
    }

    public class ConnectUsingConnector
    {
        private readonly string host;
        private readonly int port;

        public ConnectUsingConnector(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public INoahClient Connect()
        {
            IoC.Core.Signon(host, port);
            return IoC.Core;
        }
    }
}
