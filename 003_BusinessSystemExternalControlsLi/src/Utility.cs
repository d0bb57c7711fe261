/*
 * Sends a command enum and payload to the business API and hands back whatever the API leaves in
 * the command reference; the ES app lookup builds on this. A separate helper opens a URL with
 * optional GUID query parameters.
 */
using Privevex.Noah.BusinessAPI;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace BusinessSystemExternalControlsLibrary
{
    public class Utility
    {
        #region Noah ES Apps

        public static List<NoahDataObjects.NoahESApp> GetNoahNoahESApps(BusinessAPI businessAPI)
        {
            // An empty list is returned when the handler yields null, so callers never get null
            // here.
            var endoreleasers = new List<NoahDataObjects.NoahESApp>();
            var es_apps = DatabaseCommandHandler(businessAPI, NoahSystemCS_SharedLib.Noah4SystemCommandEnum.GetNoahESApps, null);
            if (es_apps != null)
            {
                // The result must be a List<object> of app objects, otherwise the casts throw
                // InvalidCastException.
                foreach (var er in ((List<object>)es_apps))
                {
                    endoreleasers.Add((NoahDataObjects.NoahESApp)er);
                }
            }
            return endoreleasers;
        }

        public static object DatabaseCommandHandler(BusinessAPI businessAPI, NoahSystemCS_SharedLib.Noah4SystemCommandEnum cmd, object data)
        {
            if (businessAPI != null)
            {
                object command = new NoahSystemCS_SharedLib.Noah4SystemCommand()
                {
                    Command = cmd,
                    Data = data
                };
                // The command is passed by ref, so the value returned next is whatever the API
                // left in that reference, possibly not the object built above.
                businessAPI.HandleNoahDataWrapper(ref command);
                return command;
            }
            else
            {
                ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                // Logs and then throws instead of returning null.
                log.ErrorFormat("Utility.DatabaseCommandHandler: " + "_businessApi is null");
                throw new NullReferenceException("_businessAPI is null");
            }
        }

        #endregion

        public static void StartBrowserApp(string URL, Guid? patientGuid, Guid? actionGuid)
        {
            if (patientGuid != null || actionGuid != null)
            {
                // Each present GUID is added with a trailing '&', which TrimEnd then removes; with
                // only a patient GUID, "x" becomes "x?PatientGuid=<guid>".
                URL += "?";

                if (patientGuid != null)
                {
                    URL += string.Format("PatientGuid={0}&", patientGuid);
                }

                if (actionGuid != null)
                {
                    URL += string.Format("ActionGuid={0}&", actionGuid);
                }
                URL = URL.TrimEnd(new char[] { '&' });
            }
            Process.Start(URL);
        }
    }
}
