// Stand-in for System.Net.BITS, the wrapper of Windows' Background Intelligent Transfer Service (outside code).
// A job downloads its files over HTTP on a background thread into temporary files, reports its progress through
// its events, and hands the files over under their local names when Complete is called, as BITS does.
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace System.Net.BITS
{
    public enum JobState
    {
        Queued,
        Connecting,
        Transferring,
        Transferred,
        Error,
        Acknowledged,
        Cancelled
    }

    public class BitsJob
    {
        private readonly List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
        private volatile bool cancelled;

        public BitsJob(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }

        public JobState State { get; private set; }

        public long BytesTotal { get; private set; }

        public long BytesTransferred { get; private set; }

        public string ErrorDescription { get; private set; }

        /// <summary>Raised when the job's state or progress changes.</summary>
        public event EventHandler JobModified;

        /// <summary>Raised when all files are transferred.</summary>
        public event EventHandler JobTransferred;

        /// <summary>Raised when the transfer fails; ErrorDescription tells why.</summary>
        public event EventHandler JobError;

        public void AddFile(string remoteUrl, string localName)
        {
            files.Add(new KeyValuePair<string, string>(remoteUrl, localName));
        }

        /// <summary>Starts (or restarts) the transfer on a background thread.</summary>
        public void Resume()
        {
            cancelled = false;
            new Thread(Transfer) { IsBackground = true, Name = DisplayName }.Start();
        }

        public void Cancel()
        {
            cancelled = true;
            State = JobState.Cancelled;
            foreach (var file in files)
                File.Delete(TempName(file.Value));
        }

        /// <summary>Makes the transferred files available under their local names.</summary>
        public void Complete()
        {
            if (State != JobState.Transferred)
                throw new InvalidOperationException("The job is " + State + ", not transferred.");
            foreach (var file in files)
            {
                File.Delete(file.Value);
                File.Move(TempName(file.Value), file.Value);
            }
            State = JobState.Acknowledged;
        }

        private static string TempName(string localName)
        {
            return localName + ".bits.tmp";
        }

        private void Transfer()
        {
            try
            {
                SetState(JobState.Connecting);
                foreach (var file in files)
                {
                    var request = (HttpWebRequest)WebRequest.Create(file.Key);
                    using (var response = (HttpWebResponse)request.GetResponse())
                    using (var input = response.GetResponseStream())
                    using (var output = File.Create(TempName(file.Value)))
                    {
                        if (response.ContentLength > 0)
                            BytesTotal += response.ContentLength;
                        SetState(JobState.Transferring);
                        var buffer = new byte[65536];
                        int read;
                        while (!cancelled && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            BytesTransferred += read;
                            JobModified?.Invoke(this, EventArgs.Empty);
                        }
                    }
                    if (cancelled)
                        return;
                }
                SetState(JobState.Transferred);
                JobTransferred?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ErrorDescription = ex.Message;
                SetState(JobState.Error);
                JobError?.Invoke(this, EventArgs.Empty);
            }
        }

        private void SetState(JobState state)
        {
            State = state;
            JobModified?.Invoke(this, EventArgs.Empty);
        }
    }
}
