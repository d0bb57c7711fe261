/*
 * Event data raised by Transferred's TransferEvent: the stage of a download, an error text and the
 * BitsJob, stored as an untyped object that handlers must cast.
 */
using System;
using NoahDownLoader.ServiceReference2;

namespace NoahDownLoader
{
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
        /// <summary>
        /// Transferred fills this only for ErrorInDownload.
        /// </summary>
        string errorType;  // 用不到errorType


        object _Job;

        public TransferreArg(TransEventTypes transEventTypes,string error,object job)
        {
            TransEvent = transEventTypes;
            // For ErrorInDownload, Transferred passes the job's error description; for every other
            // event type it passes null.
            errorType = error;
            _Job = job;
        }

        public TransEventTypes EventType
        {
            get {
                return TransEvent;
            }
            set { TransEvent = value; }
        }
        public string Error
        {
            get {
                return errorType;
            }
            set { errorType = value; }
        }
        public object jobObject
        {
            get
            {
                return _Job;
            }
            set { _Job = value; }
        }
    }
}
