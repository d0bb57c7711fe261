namespace NoahServerService {
    using log4net;
    using NoahServerLib;
    using System;
    using System.Threading;
    using System.Web.Http;
    using Microsoft.Owin.Hosting;
    using Owin;

    /// <summary>
    /// Hosts the server inside the service process; the REST server handle and port are static, so
    /// one host per process.
    /// </summary>
    public class ServerHost : ServerHostBase {
        private NoahServerCore.IServerConnector connector = null;
        private static ushort portNumber;
        private static string baseAddress;
        private static IDisposable restAPIServer = null;

        /// <summary>
        /// Read by Service.OnStart after a failed start to tell a second running copy from any
        /// other failure.
        /// </summary>
        public static bool MutexAquired = false;

        public ServerHost(IntPtr hService) {
        }

        private static void DoWork() {
        }

        public override void Dispose() {
        }

        private static void aquireMutexThread() {
        }
    }

    /// <summary>
    /// Shared base for a process-wide mutex guarding against two hosts; AcquireMutex currently
    /// always reports success.
    /// </summary>
    public class ServerHostBase : IDisposable {
        private static System.Threading.Mutex serverHostMutex = null;
        private static bool serverHosting = false;

        static protected bool AcquireMutex() {
            return true;
        }

        static protected void ReleaseMutex() {
        }

        public virtual void Dispose() {
        }
    }
}
