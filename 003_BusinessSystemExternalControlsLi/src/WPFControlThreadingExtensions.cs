/*
 * Runs an action on a dispatcher's thread, calling it directly when already there and otherwise
 * invoking synchronously at the given priority.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace BusinessSystemExternalControlsLibrary
{
    public static class WPFControlThreadingExtensions
    {
        public static void InvokeIfRequired(this Dispatcher disp, Action dotIt, DispatcherPriority priority)
        {
            if (disp.Thread != Thread.CurrentThread)
            {
                disp.Invoke(priority, dotIt);
            }
            else
            {
                dotIt();
            }
        }
    }
}
