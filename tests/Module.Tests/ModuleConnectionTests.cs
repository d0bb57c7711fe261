/*
 * Tests of ModuleAPI connecting to a host ClientCore that has signed on to a local TcpListener.
 * SignedOnHost starts the shared static listener and signs the core on to its port.
 * ModuleAPI.Init(7) then connects the module, which reads the patient, user and settings the host
 * holds and receives the host's events. Dispose ends access. Init fails with "NOAH not available."
 * when the core is disconnected.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Privevex.Noah.ClientIF;
using Privevex.Noah.Modules;
using Xunit;

namespace Module.Tests
{
    // One class: the module process has one CNoahClient and the host stand-in one client core, so these run in turn.
    public class ModuleConnectionTests
    {
        // The Noah server the host signs on to: its backlog accepts the client core's connections unasked.
        private static readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);

        private static ClientCore SignedOnHost()
        {
            // Port 0 in the listener asks the system for a free port, read back from
            // LocalEndpoint.
            server.Start();
            ClientCore host = (ClientCore)IoC.GetCore();
            host.SendRequest(PluginRequests.Signon, new object[] { "localhost", ((IPEndPoint)server.LocalEndpoint).Port });
            return host;
        }

        [Fact]
        public void ModuleConnectsReadsWhatTheHostHoldsAndDisconnects()
        {
            ClientCore host = SignedOnHost();
            host.SetCurrentPatient(new Patient { FirstName = "Ann", LastName = "Lee" });
            host.SetCurrentUser(new User { Name = "Dr Lee" });
            host.SetGlobalClientSetting("EditOldActions", false);
            ModuleAPI api = new ModuleAPI();
            api.Init(7);

            Assert.Equal("Lee", api.CurrentPatient.LastName);
            Assert.Equal("Dr Lee", api.CurrentUser.Name);
            Assert.False(api.EditOldActions);

            api.Dispose();
            // After Dispose the module's properties throw instead of returning the last values.
            Assert.Throws<InvalidOperationException>(() => api.CurrentPatient);
        }

        [Fact]
        public void HostEventsPassTheDispatcherAndKeepTheUnboundActionsCurrent()
        {
            ClientCore host = SignedOnHost();
            ModuleAPI api = new ModuleAPI();
            api.Init(7);
            BlockingCollection<INCEventArgs> published = new BlockingCollection<INCEventArgs>();
            // Events may arrive on another thread; the blocking collection lets the test wait for
            // them with a timeout.
            api.NoahEvent += published.Add;

            host.AddUnBoundAction(101, null);
            host.AddUnBoundAction(102, new[] { 101, 103 });
            host.DeleteUnBoundAction(101);

            INCEventArgs last = null;
            // Three host changes give three events, each waited for up to 5000 ms; the last is the
            // deletion.
            for (int i = 0; i < 3; i++) Assert.True(published.TryTake(out last, 5000));
            Assert.Equal(NCEventType.UnboundActionDeleted, last.EventType);
            // The deleted action left the list and the reference to it was dropped from the other one.
            Assert.Equal(new[] { 102 }, api.UnboundActions.Select(a => a.Id));
            Assert.Equal(new[] { 103 }, api.UnboundActions[0].ReferencedActions);
            api.Dispose();
        }

        [Fact]
        public void ConnectFailsWhileTheHostIsNotSignedOn()
        {
            ((INoahClient)IoC.GetCore()).Disconnect();
            ModuleAPI api = new ModuleAPI();

            InvalidOperationException ex = Assert.Throws<InvalidOperationException>(() => api.Init(7));
            Assert.Equal("NOAH not available.", ex.Message);
            api.Dispose();
        }
    }
}
