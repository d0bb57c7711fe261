namespace RemotingTwoWay.App.Globals
{
    /// <summary>
    /// The object the download service (018) publishes over IPC for the internet-update plug-in (020).
    /// </summary>
    public interface IRemotingDistributableObject
    {
        void ReInitDownloadService();

        bool IsWebServiceRunning();

        int CheckForNewUpdates();

        bool StartLocalHttpServer(string httpPath);

        bool StopLocalHttpServer();

        void DownloadSpecifBuild(string build, ICallback callback);

        void DownloadSpecifBuild(string build, string program, ICallback callback);

        void DownloadSpecifBuild(string build, string program, string remoteUrl, ICallback callback);
    }

    /// <summary>
    /// The plug-in's callback: the service reports a download's progress and result through it.
    /// </summary>
    public interface ICallback
    {
        void Callback(string status);
    }
}
