// Stand-in for the client core of Privevex.Noah.ClientIF (outside code: the client side of the connection to the
// Noah server). It answers from its own state: a sign-on to the host and port it is given (the server there must
// accept a connection, as must the server of the session when asked whether it is connected), the session's instance
// id, and the applications installed on that server, kept in a file beside this assembly (one line per application)
// so that a later run sees them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Privevex.Noah.ClientIF
{
    public enum PluginRequests { NetConnInfo, ClientConnected, NetTestRefreshSettings, Signon, InstanceId }

    public partial interface IClientCore
    {
        object SendRequest(PluginRequests request, object parameter);
    }

    public partial interface INoahClient
    {
        InstallAsApplication ClientInstall { get; set; }
        int CommitInstall(int startMethod);
        void Uninstall(string applicationName);
        void Disconnect();
    }

    public static partial class IoC
    {
        public static readonly object EmptyParameter = new object();
        internal static readonly ClientCore Core = new ClientCore();

        public static IClientCore GetCore()
        {
            return Core;
        }
    }

    /// <summary>The server a session is signed on to.</summary>
    public class NetworkConnectionInformation
    {
        public string Host { get; internal set; }
        public int Port { get; internal set; }
    }

    public partial class ClientCore : IClientCore, INoahClient
    {
        private static readonly string ApplicationsFile = Path.Combine(Path.GetDirectoryName(typeof(ClientCore).Assembly.Location), "NoahServerApplications.txt");
        private NetworkConnectionInformation session;
        private int lastInstanceId;

        public int InstanceId { get; private set; }
        public InstallAsApplication ClientInstall { get; set; }

        public object SendRequest(PluginRequests request, object parameter)
        {
            switch (request)
            {
                case PluginRequests.NetConnInfo:
                    return session;
                case PluginRequests.NetTestRefreshSettings:
                    // The stand-in keeps no settings besides the session: there is nothing to reload.
                    return null;
                case PluginRequests.ClientConnected:
                    try
                    {
                        if (session != null) Reach(session.Host, session.Port);
                        return session != null;
                    }
                    catch (SocketException)
                    {
                        return false;
                    }
                case PluginRequests.Signon:
                    object[] hostAndPort = (object[])parameter;
                    Signon((string)hostAndPort[0], Convert.ToInt32(hostAndPort[1]));
                    return true;
                case PluginRequests.InstanceId:
                    return InstanceId;
                default:
                    throw new NotSupportedException(request.ToString());
            }
        }

        internal void Signon(string host, int port)
        {
            if (port <= IPEndPoint.MinPort || port > IPEndPoint.MaxPort) throw new ArgumentOutOfRangeException(nameof(port), port, "Not a TCP port.");
            Reach(host, port);
            session = new NetworkConnectionInformation { Host = host, Port = port };
            InstanceId = ++lastInstanceId;
        }

        /// <summary>Connects to the server and closes again: an accepted connection counts as reached. Throws when it cannot connect.</summary>
        private static void Reach(string host, int port)
        {
            using (new TcpClient(host, port)) { }
        }

        public void Disconnect()
        {
            session = null;
            ClientInstall = null;
            InstanceId = 0;
        }

        /// <summary>Records ClientInstall on the server signed on to (replacing a record of the same name); returns its install id.</summary>
        public int CommitInstall(int startMethod)
        {
            InstallAsApplication app = ClientInstall ?? throw new InvalidOperationException("No ClientInstall to commit.");
            ReadApplications(app.Name, out List<string[]> others);
            others.Add(new[] { Server, app.Name, app.Type.ToString(), ((StartMethod)startMethod).ToString(), app.CommandLineArgs, app.HelpFile, app.StartIn,
                string.Join(",", app.LicenseNames ?? new string[0]), app.MaxLicenses.ToString(), app.InitialLicenses.ToString(),
                app.MenuColour.ToString(), app.MenuBackColour.ToString(), app.TextColour.ToString(), app.IsFontHeaderMust.ToString() });
            WriteApplications(others);
            return others.Count(r => r[0] == Server);
        }

        public void Uninstall(string applicationName)
        {
            List<string[]> records = ReadApplications(applicationName, out List<string[]> others);
            if (records.Count == 0) throw new InvalidOperationException(applicationName + " is not installed on " + Server + ".");
            WriteApplications(others);
        }

        private string Server
        {
            get
            {
                if (session == null) throw new InvalidOperationException("Not signed on to a Noah server.");
                return session.Host + ":" + session.Port;
            }
        }

        /// <summary>Returns this server's records of the named application; others gets every other record.</summary>
        private List<string[]> ReadApplications(string applicationName, out List<string[]> others)
        {
            string server = Server;
            List<string[]> all = File.Exists(ApplicationsFile) ? File.ReadAllLines(ApplicationsFile).Select(l => l.Split('\t')).ToList() : new List<string[]>();
            others = all.Where(r => r[0] != server || r[1] != applicationName).ToList();
            return all.Where(r => r[0] == server && r[1] == applicationName).ToList();
        }

        private static void WriteApplications(List<string[]> records)
        {
            File.WriteAllLines(ApplicationsFile, records.Select(r => string.Join("\t", r)));
        }
    }
}
