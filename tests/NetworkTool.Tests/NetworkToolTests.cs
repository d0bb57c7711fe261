using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Host;
using Xunit;

namespace NetworkTool.Tests
{
    /// <summary>
    /// Runs NoahNetworkTool.exe's Main as a user does, each run in a new application domain (a fresh client core, as
    /// in a new process), with the config file shipped beside it. Switch names are the hidden strings' stand-in texts.
    /// </summary>
    public class NetworkToolTests : IDisposable
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        private static readonly string Exe = Path.Combine(Folder, "NoahNetworkTool.exe");
        private static readonly string LogFile = Path.Combine(Folder, "NoahNetworkTool.log");
        private static readonly string ServerApplications = Path.Combine(Folder, "NoahServerApplications.txt");

        private static string Switch(int id) => StringLookup.VSb8aYHvXo(id);

        private static int Run(params string[] args)
        {
            File.Delete(LogFile);
            AppDomain domain = AppDomain.CreateDomain("NoahNetworkTool", null, new AppDomainSetup { ApplicationBase = Folder, ConfigurationFile = Exe + ".config" });
            try
            {
                return domain.ExecuteAssembly(Exe, args);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static string Log => File.ReadAllText(LogFile);

        private TcpListener server;

        /// <summary>A server on 127.0.0.1 at the port (0: a free one); its backlog accepts the tool's connections unasked.
        /// Returns the port. One that listens there already (025 at the config's port) serves as well.</summary>
        private int Listen(int port = 0)
        {
            server = new TcpListener(IPAddress.Loopback, port);
            try
            {
                server.Start();
            }
            catch (SocketException e) when (e.SocketErrorCode == SocketError.AddressAlreadyInUse)
            {
                return port;
            }
            return ((IPEndPoint)server.LocalEndpoint).Port;
        }

        public void Dispose() => server?.Stop();

        /// <summary>A run that cannot reach the server ends in the tool's connect-failure path: ConnectFailed, or under Mono,
        /// quiet or not, the FileNotFoundException of its WPF message box. Its log tells the refusal.</summary>
        private static void AssertRefused(params string[] args)
        {
            try
            {
                Assert.Equal(2, Run(args));
            }
            catch (FileNotFoundException e) when (e.FileName.StartsWith("PresentationFramework"))
            {
            }
            Assert.Contains("refused. Connection refused", Log);
        }

        [Fact]
        public void HelpReturnsZero()
        {
            Assert.Equal(0, Run(Switch(1544)));
        }

        [Fact]
        public void UnknownOptionOrMissingValueReturnsOptionError()
        {
            Assert.Equal(3, Run("-unknown"));
            Assert.Equal(3, Run(Switch(2148), Switch(2156)));
            Assert.Equal(3, Run(Switch(2148), Switch(2156), "http"));
        }

        [Fact]
        public void NetworkTestPingsTheConfiguredServer()
        {
            Assert.Equal(0, Run(Switch(2156), Listen().ToString()));
            Assert.Contains("4 of 4 replies from 127.0.0.1", Log);
        }

        [Fact]
        public void NetworkTestSignOnFailsWhenNothingListens()
        {
            string port = Listen().ToString();
            server.Stop();
            AssertRefused(Switch(2148), Switch(2156), port);
        }

        [Fact]
        public void ConnectionTestReachesTheServerFromTheCommandLineAndFailsOnceItHasGone()
        {
            string port = Listen().ToString();
            Assert.Equal(0, Run(Switch(2172), Switch(2164), "localhost", Switch(2156), port));
            Assert.Contains("connected to localhost:" + port, Log);

            server.Stop();
            AssertRefused(Switch(2148), Switch(2172), Switch(2164), "localhost", Switch(2156), port);
        }

        [Fact]
        public void InstallRegistersAndUninstallRemovesTheTool()
        {
            Listen(8735);
            Assert.Equal(0, Run(Switch(2100)));
            Assert.Contains("127.0.0.1:8735\tNoah Network Tool\tTool\tApplicationMenuBar\t\t\t" + Folder + "\t", File.ReadAllText(ServerApplications));

            Assert.Equal(0, Run(Switch(2118)));
            Assert.DoesNotContain("Noah Network Tool", File.ReadAllText(ServerApplications));
        }

        [Fact]
        public void SecondCopyIsRefused()
        {
            using (new Mutex(false, Switch(1854)))
            {
                Assert.Equal(4, Run());
            }
        }
    }
}
