/*
 * Tests that features reach the internal-usage analytics file only while logging is enabled and
 * the licence type allows it. Each run goes through Probe in a fresh application domain, and
 * LoggedAfter returns just the text the run added to the file. The class joins the CommonData
 * collection, so it never runs alongside other tests of that folder.
 */
using System;
using System.IO;
using PRIVEVEX.Noah.CommonUtil;
using Privevex.Noah.EQATECLog;
using Xunit;

namespace Common.Tests
{
    [Collection(CommonData.Name)]
    public class EQATECLogTests
    {
        /// <summary>
        /// EQATECLog reads LoggingEnabled once per process, so each run is in a new domain.
        /// </summary>
        public class Probe : MarshalByRefObject
        {
            /// <summary>
            /// Called across the domain boundary, so the logging happens in the probe's own domain.
            /// </summary>
            public void GenericLog(long licenseType, DataCollectorFeatureLog feature)
            {
                EQATECLog.GenericLog(licenseType, feature);
            }

            /// <summary>
            /// Only the error ID crosses back; the headline and message stay in the probe's domain.
            /// </summary>
            public int ShowError(string id)
            {
                int errorID;
                string headline, message;
                Text.GetError(id, out errorID, out headline, out message, EQATECLog.Noah4ErrorLog);
                return errorID;
            }
        }

        /// <summary>
        /// What the run added to the analytics storage of internal usage.
        /// </summary>
        private static string LoggedAfter(Action<Probe> run)
        {
            var storage = Path.Combine(CommonData.Folder, "PRIVEVEX", "Noah", "Logging", "InternalUsage", "InternalUsage.bin");
            // The length before the run lets the Substring below return only what the run
            // appended.
            var before = File.Exists(storage) ? File.ReadAllText(storage).Length : 0;
            AppDomain domain;
            var probe = CommonData.InNewDomain<Probe>(out domain);
            try
            {
                run(probe);
            }
            finally
            {
                // Unloaded in finally, so a failing run still leaves no domain behind.
                AppDomain.Unload(domain);
            }
            return File.Exists(storage) ? File.ReadAllText(storage).Substring(before) : "";
        }

        [SkippableFact]
        public void AFeatureIsLoggedOnlyWhenLoggingIsEnabledAndTheLicenceAllows()
        {
            CommonData.RequireWritable();
            const long licensed = 2;
            try
            {
                // Logging is switched in this domain before each run, and every fresh domain then
                // reads the setting anew.
                EQATECLog.EnableLogging(true);
                Assert.Contains("Feature\tImport.csv", LoggedAfter(p => p.GenericLog(licensed, DataCollectorFeatureLog.Import_csv)));
                Assert.DoesNotContain("Import.xml", LoggedAfter(p => p.GenericLog((long)Privevex.Noah.LicenseSettings.LicenseType.Undefine, DataCollectorFeatureLog.Import_xml)));
                // Showing this error is expected to give ID 1001 and to log it as a Noah4Error
                // feature.
                Assert.Contains("Feature\tNoah4Error.1001", LoggedAfter(p => Assert.Equal(1001, p.ShowError("PluginFailedToConnectToNoah"))));

                EQATECLog.EnableLogging(false);
                Assert.DoesNotContain("Export.csv", LoggedAfter(p => p.GenericLog(licensed, DataCollectorFeatureLog.Export_csv)));
            }
            finally
            {
                // Restored in finally, so logging is left enabled even when an assertion fails.
                EQATECLog.EnableLogging(true);
            }
        }
    }
}
