using System;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using System.Management;
using System.ServiceModel;
using System.Net.NetworkInformation;
using System.ServiceModel.Description;


using AntDownLoader;
using System.Net.BITS;
using AntDownLoader.DesignerImages;
using RealVersion = AntDownLoader.DesignerImages.RealVersion;
using System.Windows.Forms;

using SYSBaseCfg;


namespace NoahDownLoader.TransProc
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// One download through the background transfer service: reports the connection, the progress (the job is the
    /// event's jobObject), the transferred file and the finished download, or the error, as TransferreArg events.
    /// </summary>
    public class Transferred
    {
        public event EventHandler<TransferreArg> TransferEvent;

        /// <summary>
        /// Downloads remoteUrl to localFile and returns when the download has finished or failed.
        /// </summary>
        public bool Download(string remoteUrl, string localFile)
        {
            BitsJob job = new BitsJob("Noah download " + Path.GetFileName(localFile));
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                job.AddFile(remoteUrl, localFile);
                job.JobModified += (sender, e) =>
                {
                    if (job.State == JobState.Transferring)
                        Raise(TransferreArg.TransEventTypes.DownloadModified, null, job);
                };
                job.JobTransferred += (sender, e) => done.Set();
                job.JobError += (sender, e) => done.Set();
                Raise(TransferreArg.TransEventTypes.Connecting, null, job);
                job.Resume();
                done.WaitOne();
            }
            if (job.State == JobState.Error)
            {
                string error = job.ErrorDescription;
                job.Cancel();
                Raise(TransferreArg.TransEventTypes.ErrorInDownload, error, job);
                return false;
            }
            Raise(TransferreArg.TransEventTypes.FileTransFerredOk, null, job);
            job.Complete();
            Raise(TransferreArg.TransEventTypes.DownLoadFinsihedOk, null, job);
            return true;
        }

        private void Raise(TransferreArg.TransEventTypes eventType, string error, BitsJob job)
        {
            TransferEvent?.Invoke(this, new TransferreArg(eventType, error, job));
        }
    }
}
