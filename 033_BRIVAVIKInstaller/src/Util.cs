/*
 * Registry and Windows Installer helpers used by the installer steps. The uninstall lookups read
 * the machine-wide Uninstall key under HKLM. They match entries either by DisplayName or by subkey
 * name, and return the stored UninstallString or an empty string. SearchUninstallString layers the
 * by-name lookup over three registry views. The Noah 4 version is read from the PRIVEVEX
 * installation info key, and the last helper blocks until the Windows Installer's global mutex can
 * be taken, so callers can wait for a running msiexec session to end.
 */
using Microsoft.Win32;
using SNN.Common;
using System;
using System.Linq;
using System.Security.AccessControl;
using System.Threading;

namespace BRIVAVIK.Installer
{
    public class Util
    {
        /// <summary>
        /// Tries the Default view first, then the 32-bit and 64-bit views, and stops at the first
        /// non-empty result. Default is the process's own view, so one of the later two repeats it.
        /// Returns an empty string when no view matches.
        /// </summary>
        public static string SearchUninstallString(string productDisplayName, bool filterByStartsWith)
        {
            var UninstallCommand = GetUninstallCommandByProductName(productDisplayName, filterByStartsWith, RegistryView.Default);
            if (String.IsNullOrEmpty(UninstallCommand))
                UninstallCommand = GetUninstallCommandByProductName(productDisplayName, filterByStartsWith, RegistryView.Registry32);
            if (String.IsNullOrEmpty(UninstallCommand))
                UninstallCommand = GetUninstallCommandByProductName(productDisplayName, filterByStartsWith, RegistryView.Registry64);

            return UninstallCommand;
        }

        /// <summary>
        /// Exact-match lookup in the process's default view only, so the name must equal
        /// DisplayName character for character.
        /// </summary>
        public static string GetUninstallCommandByProductName(string productDisplayName)
        {
            return GetUninstallCommandByProductName(productDisplayName, false, RegistryView.Default);
        }

        public static string GetUninstallCommandByProductName(string productDisplayName, RegistryView regKind)
        {
            return GetUninstallCommandByProductName(productDisplayName, false, regKind);
        }
        /// <summary>
        /// Searches the machine-wide Uninstall key of the given view for the first subkey that has
        /// both DisplayName and UninstallString. With filterByStartsWith true, DisplayName only has
        /// to start with productDisplayName, so "Ixdavia NOAH Sync 4." matches names such as
        /// "Ixdavia NOAH Sync 4.2". Otherwise the match must be exact and case-sensitive. Returns
        /// an empty string when nothing matches.
        /// </summary>
        public static string GetUninstallCommandByProductName(string productDisplayName, bool filterByStartsWith, RegistryView regKind)
        {
            // OpenBaseKey selects the 32-bit or 64-bit registry view, so the same Uninstall path
            // below resolves to different keys depending on regKind.
            RegistryKey localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regKind);

            string registry_key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
            using (RegistryKey key = localMachine.OpenSubKey(registry_key))
            {
                var productKeys = key.GetSubKeyNames();
                if (filterByStartsWith)
                {
                    // The query is deferred: Count() walks every subkey, then FirstOrDefault walks
                    // them again up to the first match. The winner is therefore the first match in
                    // GetSubKeyNames order. Entries lacking either value are filtered out before
                    // DisplayName is read.
                    var productKey = from p in productKeys
                                     where key.OpenSubKey(p).GetValueNames().Contains("DisplayName") &&
                                           key.OpenSubKey(p).GetValueNames().Contains("UninstallString") &&
                                           key.OpenSubKey(p).GetValue("DisplayName").ToString().StartsWith(productDisplayName)
                                     select (new { DisplayName = key.OpenSubKey(p).GetValue("DisplayName"), UninstalString = key.OpenSubKey(p).GetValue("UninstallString") });

                    if (productKey.Count() > 0)
                        return productKey.FirstOrDefault().UninstalString as string;
                }
                else
                {
                    var productKey = from p in productKeys
                                     where key.OpenSubKey(p).GetValueNames().Contains("DisplayName") &&
                                           key.OpenSubKey(p).GetValueNames().Contains("UninstallString") &&
                                           key.OpenSubKey(p).GetValue("DisplayName").ToString() == productDisplayName
                                     select (new { DisplayName = key.OpenSubKey(p).GetValue("DisplayName"), UninstalString = key.OpenSubKey(p).GetValue("UninstallString") });

                    if (productKey.Count() > 0)
                        return productKey.FirstOrDefault().UninstalString as string;
                }


            }
            return String.Empty;
        }

        /// <summary>
        /// Compares the subkey name, which for Windows Installer products is the product code,
        /// exactly and case-sensitively, so braces and letter case must agree. Uses the process's
        /// default registry view. Returns null when the matching key has no UninstallString, and an
        /// empty string when no key matches.
        /// </summary>
        public static string GetUninstallCommandByProductCode(string productCode)
        {
            RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
            string registry_key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
            using (RegistryKey key = localMachine.OpenSubKey(registry_key))
            {
                foreach (String subkey_name in key.GetSubKeyNames())
                {
                    if (subkey_name == productCode)
                    {
                        using (RegistryKey subkey = key.OpenSubKey(subkey_name))
                        {
                            if (subkey != null)
                            {
                                return (string)subkey.GetValue("UninstallString");
                            }
                        }
                    }
                }

                return String.Empty;
            }
        }
      
        /// <summary>
        /// The 64-bit view is read through the explicit WOW6432Node path first, then the 32-bit
        /// view with the plain path, so both layouts resolve to the same 32-bit PRIVEVEX data. Returns
        /// the marker string "#error#" when neither key exists.
        /// </summary>
        public static string ReadNoa4VersionFromRegistry()
        {
            RegistryKey localMachine =
            RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

            localMachine = localMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\PRIVEVEX\Installationinfo\Noah\v4");

            if (localMachine != null)
                return localMachine.GetValue("Version").ToString();
           
            localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

            localMachine = localMachine.OpenSubKey(@"SOFTWARE\PRIVEVEX\Installationinfo\Noah\v4");
            if (localMachine != null)
                return localMachine.GetValue("Version").ToString();


            return "#error#";
        }

        public static bool WaitForInstallerServiceToBeFree(TimeSpan maxWaitTime)
        {
            // Windows Installer holds this global mutex while an installation is in progress, so
            // acquiring it means no msiexec session is running.
            const string msiExecMutexName = @"Global\_MSIExecute";
            try
            {
                using (
                    var _installerServiceMutex = 
                    Mutex.OpenExisting(msiExecMutexName, MutexRights.Synchronize | MutexRights.Modify))
                {
                    // Synchronize rights allow waiting on the mutex; Modify rights allow releasing it.
                    // A successful wait takes ownership, so the mutex is released straight away.
                    var acquired = _installerServiceMutex.WaitOne(maxWaitTime, false);
                    if (acquired)
                        _installerServiceMutex.ReleaseMutex();
                    return acquired;
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // The mutex does not exist
                return true;
            }
            catch (ObjectDisposedException)
            {
                // A handle disposed during the wait is also treated as free.
                return true;
            }

        }
    }
}
