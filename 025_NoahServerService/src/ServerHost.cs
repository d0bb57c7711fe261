/*
 * Hosts the REST API behind the service and stops a second host from starting, using a
 * machine-wide named mutex. The constructor starts a background thread that tries to take the
 * mutex, waits until that thread signals the attempt, and throws if it failed. It then reads
 * PortNumber and HostName from app settings, creates the connector and starts the OWIN web app.
 * The thread keeps the mutex until Dispose signals it. Dispose shuts down the web app and the
 * connector first, then waits for the thread to release the mutex.
 */
namespace NoahServerService {
    using log4net;
    using NoahServerLib;
    using System;
    using System.Configuration;
    using System.Threading;
    using System.Web.Http;
    using Microsoft.Owin.Hosting;
    using Owin;

    public class ServerHost : ServerHostBase {
        private NoahServerCore.IServerConnector connector = null;
        private static ushort portNumber;
        private static string baseAddress;
        private static IDisposable restAPIServer = null;
        // A mutex is released by the thread that took it, so one thread takes and holds it while the host runs.
        private static readonly AutoResetEvent mutexAttempted = new AutoResetEvent(false);
        /// <summary>
        /// Set only by Dispose, to wake the mutex thread so it releases the mutex.
        /// </summary>
        private static readonly AutoResetEvent mutexReleaseRequested = new AutoResetEvent(false);
        private Thread mutexThread;

        /// <summary>
        /// Written by the mutex thread before it signals mutexAttempted, and read by
        /// Service.OnStart to choose which event log message to write.
        /// </summary>
        public static bool MutexAquired = false;

        public ServerHost(IntPtr hService) {
            mutexThread = new Thread(aquireMutexThread);
            mutexThread.IsBackground = true;
            mutexThread.Start();
            // Blocks until the thread has stored MutexAquired, so the check below reads the result
            // of the attempt.
            mutexAttempted.WaitOne();
            if(!MutexAquired) {
                mutexThread = null;
                throw new InvalidOperationException("Server could not aquire its mutex");
            }
            portNumber = ushort.Parse(ConfigurationManager.AppSettings["PortNumber"]);
            baseAddress = String.Format("http://{0}:{1}/", ConfigurationManager.AppSettings["HostName"], portNumber);
            connector = new NoahServerCore.ServerConnector(hService);
            DoWork();
        }

        private static void DoWork() {
            // Startup.Configuration builds the Web API pipeline, and disposing the returned object
            // stops listening.
            restAPIServer = WebApp.Start<Startup>(baseAddress);
            if(LogProvider.log.IsInfoEnabled) {
                LogProvider.log.InfoFormat("REST server listening on {0}", baseAddress);
            }
        }

        public override void Dispose() {
            if(restAPIServer != null) {
                restAPIServer.Dispose();
                restAPIServer = null;
            }
            if(connector != null) {
                connector.Dispose();
                connector = null;
            }
            if(mutexThread != null) {
                mutexReleaseRequested.Set();
                // Join waits until the thread has released the mutex, so another host can take it
                // once Dispose returns.
                mutexThread.Join();
                mutexThread = null;
            }
            base.Dispose();
        }

        private static void aquireMutexThread() {
            MutexAquired = AcquireMutex();
            mutexAttempted.Set();
            if(MutexAquired) {
                // The thread parks here, holding the mutex, for as long as the host runs.
                mutexReleaseRequested.WaitOne();
                ReleaseMutex();
            }
        }
    }

    /// <summary>
    /// Shared base for a process-wide mutex guarding against two hosts; the thread that acquires it
    /// must release it.
    /// </summary>
    public class ServerHostBase : IDisposable {
        private static System.Threading.Mutex serverHostMutex = null;
        private static bool serverHosting = false;

        static protected bool AcquireMutex() {
            // The Global\ prefix shares the name across all sessions, and WaitOne(0) tries to take
            // the mutex without waiting.
            var mutex = new Mutex(false, @"Global\NoahServerHost");
            try {
                if(!mutex.WaitOne(0)) {
                    mutex.Close();
                    return false;
                }
            } catch(AbandonedMutexException) {
                // A host that ended without releasing it leaves the mutex to this one.
            }
            serverHostMutex = mutex;
            // serverHosting lets ReleaseMutex do nothing when no mutex is held, so a second call
            // is harmless.
            serverHosting = true;
            return true;
        }

        static protected void ReleaseMutex() {
            if(serverHosting) {
                serverHostMutex.ReleaseMutex();
                serverHostMutex.Close();
                serverHostMutex = null;
                serverHosting = false;
            }
        }

        public virtual void Dispose() {
        }
    }
}
