/*
 * Each test creates a domain with NoahServer.exe.config, unwraps a ServiceDomain proxy in it and
 * drives the service through that proxy, unloading the domain afterwards. Listening probes the
 * configured port with a TcpClient. One test checks that Start listens and Stop closes the port.
 * The other checks that a second ServerHost fails while the first runs, and that the first keeps
 * listening.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using NoahServerService;
using Xunit;

namespace Server.Tests
{
    // The service as the service manager drives it (OnStart loads the config file and creates the host, OnStop
    // disposes it), in an application domain of its own whose configuration is NoahServer.exe.config, as
    // mono-service runs it.
    public class ServerServiceTests
    {
        public class ServiceDomain : MarshalByRefObject
        {
            /// <summary>
            /// Subclass that exposes the protected OnStart and OnStop to the proxy.
            /// </summary>
            private class RunningService : Service
            {
                public void Start() { OnStart(new string[0]); }
                public void Stop() { OnStop(); }
            }

            /// <summary>
            /// Created when ServiceDomain is constructed, that is, inside the new domain.
            /// </summary>
            private readonly RunningService service = new RunningService();

            /// <summary>
            /// Read from that domain's configuration file; int.Parse throws if PortNumber is
            /// missing or not a number.
            /// </summary>
            public int Port { get { return int.Parse(ConfigurationManager.AppSettings["PortNumber"]); } }

            public void Start() { service.Start(); }

            public void Stop() { service.Stop(); }

            /// <summary>
            /// True only when the constructor throws InvalidOperationException and MutexAquired
            /// then reads false.
            /// </summary>
            public bool SecondHostRefused()
            {
                try
                {
                    new ServerHost(IntPtr.Zero);
                    return false;
                }
                catch (InvalidOperationException)
                {
                    return !ServerHost.MutexAquired;
                }
            }
        }

        private static void InServiceDomain(Action<ServiceDomain> test)
        {
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            var setup = new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = Path.Combine(bin, "NoahServer.exe.config") };
            var domain = AppDomain.CreateDomain("NoahServer", null, setup);
            try
            {
                // The returned object is a proxy, so every call on it runs inside the new domain.
                test((ServiceDomain)domain.CreateInstanceAndUnwrap(typeof(ServiceDomain).Assembly.FullName, typeof(ServiceDomain).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static bool Listening(int port)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    // Connect succeeds only if something accepts on the port; a refusal raises
                    // SocketException and gives false.
                    client.Connect("127.0.0.1", port);
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        [Fact]
        public void StartListensOnTheConfiguredPortAndStopCloses()
        {
            InServiceDomain(service =>
            {
                service.Start();
                try
                {
                    Assert.True(Listening(service.Port));
                }
                finally
                {
                    service.Stop();
                }
                // Checked after Stop, outside the try, so a still-open port fails the test.
                Assert.False(Listening(service.Port));
            });
        }

        [Fact]
        public void SecondHostIsRefusedWhileTheFirstHoldsTheMutex()
        {
            InServiceDomain(service =>
            {
                service.Start();
                try
                {
                    Assert.True(service.SecondHostRefused());
                    // The refused second host has not taken the port from the first.
                    Assert.True(Listening(service.Port));
                }
                finally
                {
                    service.Stop();
                }
            });
        }
    }
}
