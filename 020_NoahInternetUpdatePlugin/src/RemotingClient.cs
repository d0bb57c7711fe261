/*
 * Talks to a separate download service over .NET Remoting IPC. Each public call registers a fresh
 * IPC channel, gets a proxy for the service's fixed URL and makes one call; every call except
 * ReInitDownloadService then unregisters the channel in a finally block. Download requests hand
 * the service a CCallback that lives in this process, and its messages are relayed through
 * cCallback_MessageFromService to this class's own MessageFromService event. SetUpRemoting sets
 * _ServerObj, _IsRemoted and ipcCh, CloseRemoting clears them, and every call shares them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RemotingTwoWay.App.Globals;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;

namespace NoahInternetUpdatePlugin
{
    [Serializable]
    public  class RemotingClient
    {
        /// <summary>
        /// Proxy to the service; null means no channel is currently set up, and each call checks
        /// this before calling SetUpRemoting.
        /// </summary>
        private IRemotingDistributableObject _ServerObj;

        private bool _IsRemoted;

        public event MessageDelegate MessageFromService;

        public delegate void MessageDelegate(string status);

        private IpcChannel ipcCh;

        public RemotingClient()
        {
        }

        /// <summary>
        /// Unlike ReInitServer, this leaves the channel registered afterwards, so IsRemotingEnabled
        /// stays true until CloseRemoting is called.
        /// </summary>
        public void ReInitDownloadService()
        {
            if (_ServerObj == null)
                SetUpRemoting();

            if (_ServerObj != null)
                _ServerObj.ReInitDownloadService();

        }
        public bool IsRemotingEnabled => _IsRemoted;

        public void CloseRemoting()
        {
            // The guard covers a close that comes before any setup has created a channel.
            if (this.ipcCh != null)
            {
                ChannelServices.UnregisterChannel(this.ipcCh);
            }
            _ServerObj = null;
            _IsRemoted = false;
        }

        public void SetUpRemoting()
        {
            // Create and set up a particular IPC channel sink.
            var serverProv = new BinaryServerFormatterSinkProvider();
            // Low limits which types the server sink deserializes from incoming messages, which
            // here are the service's calls back into CCallback.
            serverProv.TypeFilterLevel = TypeFilterLevel.Low;
            IDictionary props = new Hashtable();
            props["name"] = "ipc";
            props["port"] = 0;
            // A port of its own, so the service can call the callback object back.
            props["portName"] = "NoahInternetUpdateClient_" + Guid.NewGuid().ToString("N");
            // Pass the properties for the port setting and the server provider in the server chain argument. (Client remains null here.)
            ipcCh = new IpcChannel(props, null, serverProv);
            ChannelServices.RegisterChannel(ipcCh, false);
            // GetObject only builds a proxy without contacting the service, so a service that is
            // not running shows up as an exception on the first remote call, not here.
            _ServerObj = (IRemotingDistributableObject)Activator.GetObject(typeof(IRemotingDistributableObject),
            "ipc://IPChannelInternetUpdate/NoahDownloadRemoteObj");
            _IsRemoted = true;

        }
        public bool IsWebServiceRunning()
        {
            try
            {
                // Each call below ends with CloseRemoting, so this normally sets the channel up
                // anew every time.
                if (_ServerObj == null)
                    SetUpRemoting();

                if (_ServerObj != null)
                    return _ServerObj.IsWebServiceRunning();
            }
            finally
            {
                CloseRemoting();
            }

            // Reached only if no proxy was obtained; an exception from the service propagates
            // after the finally block has closed the channel.
            return false;
        }

        public int CheckForNewUpdates()
        {
            // Stays 0 when no proxy was obtained, which looks the same as a count of 0 from the
            // service.
            int count = 0;

            try
            {
                if (_ServerObj == null)
                    SetUpRemoting();

                if (_ServerObj != null)
                    count =_ServerObj.CheckForNewUpdates();
            }
            finally
            {
                CloseRemoting();
            }

            return count;
        }

        public bool StartLocalHttpServer(string httpPath)
        {
            var ret = false;

            try
            {
                if (_ServerObj == null)
                    SetUpRemoting();

                if (_ServerObj != null)
                   ret= _ServerObj.StartLocalHttpServer(httpPath);
            }
            finally
            {
                CloseRemoting();
            }

            return ret;
        }
        public bool StopLocalHttpServer()
        {
            var ret = false;

            try
            {
                if (_ServerObj == null)
                    SetUpRemoting();

                if (_ServerObj != null)
                    ret = _ServerObj.StopLocalHttpServer();
            }
            finally
            {
                CloseRemoting();
            }

            return ret;
        }
        public void DownloadSpecifBuild(string build)
        {
            try
            {
                if (_ServerObj == null)
                    SetUpRemoting();

                if (_ServerObj != null)
                {
                    // CCallback derives from MarshalByRefObject, so the service receives a
                    // reference, and its Callback calls travel back over this client's IPC server
                    // channel.
                    var cBack = new CCallback();
                    cBack.MessageFromService += cCallback_MessageFromService;
                    _ServerObj.DownloadSpecifBuild(build, cBack);

                }
            }
            finally
            {
                // Runs once the remote DownloadSpecifBuild returns or throws, and unregisters the
                // channel that carried the callbacks.
                CloseRemoting();
            }
        }
        public void DownloadSpecifBuild(string build, string program)
        {
            try
            {
                if (_ServerObj == null)
                    SetUpRemoting();

                if (_ServerObj != null)
                {
                    var cBack = new CCallback();
                    cBack.MessageFromService += cCallback_MessageFromService;
                    _ServerObj.DownloadSpecifBuild(build, program, cBack);

                }
            }
            finally
            {
                CloseRemoting();
            }
        }
        public void DownloadSpecifBuild(string build, string program, string remoteUrl)
        {
            try
            {
                if (_ServerObj == null)
                    SetUpRemoting();

                if (_ServerObj != null)
                {
                    var cBack = new CCallback();
                    cBack.MessageFromService += cCallback_MessageFromService;
                    _ServerObj.DownloadSpecifBuild(build, program, remoteUrl, cBack);

                }
            }
            finally
            {
                CloseRemoting();
            }
        }
        /// <summary>
        /// Makes the same remote call as ReInitDownloadService, but closes the channel afterwards.
        /// </summary>
        public void ReInitServer()
        {
            try
            {
                if (_ServerObj == null)
                    SetUpRemoting();

                if (_ServerObj != null)
                    _ServerObj.ReInitDownloadService();
            }
            finally
            {
                CloseRemoting();
            }
        }

        /// <summary>
        /// Null or empty messages are dropped; the rest go to subscribers of MessageFromService,
        /// and nothing happens when there are none.
        /// </summary>
        public void cCallback_MessageFromService(string message)
        {
            if (string.IsNullOrEmpty(message))
                return;


            
            if (MessageFromService != null)
                MessageFromService(message);
        }
    }

    /// <summary>
    /// Created in the client process and invoked remotely by the service through the reference it
    /// was given.
    /// </summary>
    public class CCallback : MarshalByRefObject, ICallback
    {
        public event MessageDelegate MessageFromService;

        public delegate void MessageDelegate(string status);
        /// <summary>
        /// Returning null gives the object an unlimited remoting lease, so the service's reference
        /// does not expire during a long download.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Callback(string status)
        {
            if (string.IsNullOrEmpty(status))
                return;

            if (MessageFromService != null)
                MessageFromService(status);
        }
    }
}
