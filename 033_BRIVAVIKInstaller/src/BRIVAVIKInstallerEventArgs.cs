/*
 * Carries one status update from an installer step (step name, whether it finished, a message and
 * an optional exception) and formats it as a single log line.
 */
using System;

namespace BRIVAVIK.Installer
{
    public class BRIVAVIKInstallerEventArgs: EventArgs
    {
        public string Component { get; set; }
        public bool isComplete { get; set; }

        public string StatusMessage { get; set; }

        public Exception Error { get; set; }

        public string ToString()
        {
            return string.Format("Status:{0} | Message:{1} | Exception:{2}\n",
                                    isComplete ? "Finished" : "In Progress",
                                    StatusMessage,
                                    Error != null ? Error.Message + Error.StackTrace : "(none)");
        }
    }

    
}
