using System;
using System.IO;
using System.Threading;
using Host;
using Xunit;

namespace NetworkTool.Tests
{
    /// <summary>
    /// Runs NoahNetworkTool.exe's Main as a user does, each run in a new application domain (a fresh client core, as
    /// in a new process), with the config file shipped beside it. Switch names are the hidden strings' stand-in texts.
    /// </summary>
    public class NetworkToolTests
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
        }

        [Fact]
        public void NetworkTestPingsTheConfiguredServer()
        {
            Assert.Equal(0, Run());
            Assert.Contains("4 of 4 replies from 127.0.0.1", Log);
        }

        [Fact]
        public void ConnectionTestUsesServerAndPortFromTheCommandLine()
        {
            Assert.Equal(0, Run(Switch(2172), Switch(2164), "localhost", Switch(2156), "9000"));
            Assert.Contains("connected to localhost:9000", Log);
        }

        [Fact]
        public void InstallRegistersAndUninstallRemovesTheTool()
        {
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
