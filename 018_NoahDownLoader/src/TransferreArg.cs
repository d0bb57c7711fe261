using System;
using NoahDownLoader.ServiceReference2;

namespace NoahDownLoader
{
    /// <summary>
    /// Event data for transfer progress: the event kind, an error text and the job it concerns.
    /// </summary>
    public class TransferreArg:EventArgs
    {
        public enum TransEventTypes
        {
            Connecting,
            TransientError,
            DownLoadFinsihedOk,
            ErrorInDownload,
            DownloadModified,
            FileTransFerredOk
        }
        TransEventTypes TransEvent;
        string errorType;  // 用不到errorType


        object _Job;

        /// <summary>
        /// The constructor stores nothing, and every getter returns its default value, whatever is
        /// passed in.
        /// </summary>
        public TransferreArg(TransEventTypes transEventTypes,string error,object job)
        {

        }

        public TransEventTypes EventType
        {
            get {
                return default(TransEventTypes);
            }
            set { }
        }
        public string Error
        {
            get {
                return null ;
            }
            set { }
        }
        public object jobObject
        {
            get
            {
                return null;
            }
            set { }
        }
    }
}
