/*
 * Static error-handling entry points: one takes event-handler arguments, the other a resource ID
 * string.
 */
namespace AudiogramModule.Implementation
{
    using log4net;
    using System;
    using System.Windows;

    public class ErrorHandler
    {
        public static void HandleError(object sender, EventArgs eventArgs)
        {
        }

        public static void ShowErrorMsgBox(String resourceID)
        {
        }
    }
}
