using System.Runtime.Remoting;
using System.ServiceProcess;
using static log4net.l;

namespace NoahDownLoader
{
    /// <summary>
    /// The update service: while open it publishes the download object for the internet-update plug-in at
    /// ipc://IPChannelInternetUpdate/NoahDownloadRemoteObj.
    /// </summary>
    public class NoahDownLoadService : ServiceBase
    {
        public const string RemoteObjectUri = "NoahDownloadRemoteObj";

        private ProcessIPCCom ipcCom;
        private NoahDownloadRemoteObj remoteObj;

        public NoahDownLoadService()
        {
            // The name the installer registers and the plug-in looks for.
            ServiceName = "Noah 4 Update service";
        }

        protected override void OnStart(string[] args)
        {
            Open();
        }

        protected override void OnStop()
        {
            Close();
        }

        public void Open()
        {
            remoteObj = new NoahDownloadRemoteObj();
            ipcCom = new ProcessIPCCom();
            RemotingServices.Marshal(remoteObj, RemoteObjectUri);
            if (log.IsInfoEnabled) log.InfoFormat("Serving ipc://{0}/{1}", ProcessIPCCom.PortName, RemoteObjectUri);
        }

        public void Close()
        {
            RemotingServices.Disconnect(remoteObj);
            remoteObj.StopLocalHttpServer();
            ipcCom.Close();
        }
    }
}
