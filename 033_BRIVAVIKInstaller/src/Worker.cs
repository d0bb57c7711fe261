/*
 * Drives the installer's sequence and reports progress through StatusChanged events. DoInstall
 * checks the Uninstall registry for a NOAH System or an Ixdavia NOAH Sync 4 entry, uninstalling
 * the exact-named Sync 4 product. Unless a Sync 4 entry was found, it then removes an existing
 * Noah 4 after backing up its configuration. Next it installs Noah 4 from a zip extracted into the
 * temp folder, unless the installed version is not older. It installs the Sync 4 MSI, runs the
 * module migrator when a NOAH System was found, and finally installs basic modules from the
 * extracted package. Each external program runs through ProcessHelper.
 */
using Microsoft.Win32;
using SNN.Common;
using BRIVAVIK.Installer.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace BRIVAVIK.Installer
{
    public class Worker
    {
        #region Constants
        /// <summary>
        /// Folder name the zip package extracts into under the temp folder; both InstallNoah4 and
        /// InstallBasicModules build paths inside it.
        /// </summary>
        const string NOAH4Folder = @"Noah_4.15.1.6210";
        const string NOAH4Pkg = @"Noah4Pkg.zip";
        const string ModuleMigrator = @"Module_migrater_for_Noah4.exe";
        const string SetLocaleApp = @"BRIVAVIK.Setup.Setlocale.exe";
        #endregion

        /// <summary>
        /// Version this installer ships, compared with the registry version to decide whether Noah
        /// 4 is upgraded.
        /// </summary>
        private string _currentNoah4version;
       
        #region Properties
        /// <summary>
        /// The process's working directory, not the executable's folder. The zip, MSI, migrator and
        /// locale tool are all resolved against it, so the process must start in the folder that
        /// holds them.
        /// </summary>
        public string CurrentFolder
        {
            get
            {
                return Environment.CurrentDirectory;
            }
        }

        public string Tempfolder
        {
            get
            {
                return Path.GetTempPath();
            }
        }
                
        /// <summary>
        /// Prefers the x86 Program Files folder and falls back to the native one when that folder
        /// does not exist.
        /// </summary>
        private string ProgramFilesFolder {
            get
            {
                string programFilesFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86);
                if (!Directory.Exists(programFilesFolder))
                    programFilesFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);

                return programFilesFolder;
            }
        }
        private string Noah4InstallationPath
        {
            get
            {
                return Path.Combine(ProgramFilesFolder, "Privevex", "noah 4");
            }
        }

        #endregion //"Properties"

        #region ProgramFlow
#pragma warning disable 1591
        public Worker(string CurrentNoah4Version)
        {
            _currentNoah4version = CurrentNoah4Version;
        }
        #endregion //"Program Flow"
        public event EventHandler<BRIVAVIKInstallerEventArgs> StatusChanged;

        /// <summary>
        /// Component is the step name shown to subscribers; completed false marks a step that has
        /// only started.
        /// </summary>
        private void RaiseStatusChanges(string component, bool completed, string message, Exception error)
        {
            OnStatusChanged(new BRIVAVIKInstallerEventArgs() { Component = component, Error = error, isComplete = completed, StatusMessage = message });

        }

        protected virtual void OnStatusChanged(BRIVAVIKInstallerEventArgs e)
        {
            // Copying the delegate to a local first keeps a handler removed on another thread from
            // leaving a null between the check and the call; ?. skips the call when there are no
            // subscribers.
            var handler = StatusChanged;
            handler?.Invoke(this, e);
        }
    #region Public Methods

    /// <summary>
    /// Steps run in a fixed order, and any step returning false ends the sequence with no further
    /// event from DoInstall. canLaunchLicenseUpgrade is set to false and no step here changes it.
    /// An exception escaping a step, such as a FormatException from the version comparison, becomes
    /// one completed event with the exception attached.
    /// </summary>
    public void DoInstall(out bool canLaunchLicenseUpgrade)
        {
            bool noah3Found;
            bool Brivavik4Found = false;

            canLaunchLicenseUpgrade = false;
            try
            {

            #region Install or Remove Noah Systems and BRIVAVIK4.15
            if (!RemoveNoahSystems(out noah3Found, out Brivavik4Found))
                    return;

                // A found Sync 4 entry keeps the current Noah 4. Otherwise, including when a NOAH
                // System was found, an existing Noah 4 is uninstalled first.
                if (!Brivavik4Found)
                {
                    if (!RemoveNoah4())
                        return;
                }

                if (!InstallNoah4(Brivavik4Found))
                    return;

                if (!InstallBRIVAVIK4())
                    return;

                // Migration runs after Sync 4 is installed, and only when a NOAH System uninstall
                // entry was detected.
                if (noah3Found)
                    MigrateModules();

                // Its return value is not checked, so DoInstall ends normally whatever the module
                // install reports.
                InstallBasicModules();

                #endregion //"Install or Remove Noah Systems and BRIVAVIK4.15"

            }
            catch (Exception err)
            {
                RaiseStatusChanges("",true,"An error has occured", err);
                return;
            }
        }

        /// <summary>
        /// Runs NoahLicenseUpgrade.exe from the Noah 4 install folder. Only
        /// OperationCanceledException becomes false; other launch exceptions reach the caller.
        /// </summary>
        public bool MigrateLicense()
        {
            string UpgradeLicensePath = Noah4InstallationPath;
            UpgradeLicensePath = Path.Combine(UpgradeLicensePath, @"NoahLicenseUpgrade.exe");
            try
            {
                LaunchProces(UpgradeLicensePath, "");
                return true;
            }
            catch (OperationCanceledException)
            {

                return false;
            }

        }

        #endregion //"Public Methods"



        #region Private Methods
        private bool MigrateModules()
        {
            string ModuleMigratorPath = Path.Combine(CurrentFolder, ModuleMigrator);
            // Only OperationCanceledException is caught here; other launch errors propagate to
            // DoInstall, whose catch reports them.
            try
            {
                RaiseStatusChanges("Modules Migration", false, "Migrating existing modules", null);
                LaunchProces(ModuleMigratorPath, "");
                RaiseStatusChanges("Modules Migration", true, "Modules migrated", null);
                return true;
            }
            catch (OperationCanceledException ex)
            {

                RaiseStatusChanges("Modules Migration", true, "Migration aborted", ex);
            }
            return false;
        }

        public bool RemoveNoah4()
        {
            // Lookup is by exact DisplayName in the default registry view; no entry means nothing
            // to remove, and the method reports success.
            var LegacyNoah4UninstallString = Util.GetUninstallCommandByProductName("Noah 4");
            if (!string.IsNullOrEmpty(LegacyNoah4UninstallString))
            {
                try
                {

                    // The configuration is backed up only when no exact Sync 4 entry exists. Any
                    // backup error is swallowed so the uninstall still runs.
                    if (string.IsNullOrEmpty(Util.SearchUninstallString("Ixdavia NOAH Sync 4",false)))
                        BackupNoah4Config();
                }
                catch
                {
                }
                try
                {

                    RaiseStatusChanges("Noah 4 Uninstall", false, "Uninstalling existing Noah 4", null);
                    // The uninstall string is split on spaces: piece 0 is the program and piece 1
                    // its first argument. For "MsiExec.exe /X{code}" this runs MsiExec.exe with
                    // "/X{code} /quiet EULAACCEPTED=YES". A string without a space throws
                    // IndexOutOfRangeException, which is not caught here.
                    LaunchProces(LegacyNoah4UninstallString.Split(' ')[0],LegacyNoah4UninstallString.Split(' ')[1] + " /quiet EULAACCEPTED=YES");
                    try
                    {
                        // Leftover files in the install folder are removed recursively after the
                        // uninstall; a missing folder or locked file is ignored.
                        System.IO.Directory.Delete(Noah4InstallationPath, true);
                    }
                    catch
                    {
                    }
                    RaiseStatusChanges("Noah 4 Uninstall", true, "Existing Noah 4 Uninstalled", null);

                    return true;
                }
                catch (OperationCanceledException ex)
                {
                    RaiseStatusChanges("Noah 4 Uninstall", true, "Installation aborted", ex);
                }
                return false;
            }
            return true;

        }
        /// <summary>
        /// Runs only once. When the backup folder already exists, it returns early so a later run
        /// cannot overwrite the first backup. Copies the root xml files, the ConfigFiles folder and
        /// regedit exports of both PRIVEVEX registry keys.
        /// </summary>
        private void BackupNoah4Config()
        {
            string ProgramDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The source is ProgramData\Privevex\noah, and the backup goes to its IxdaviaBKP
            // subfolder with ConfigFiles mirrored inside.
            string FolderPath = Path.Combine(ProgramDataPath, "Privevex\\noah");
            string ConfigFilesPath = Path.Combine(FolderPath, "ConfigFiles");
            string BkpFolder = Path.Combine(FolderPath, "IxdaviaBKP");
            string ConfigFilesSubFolder = Path.Combine(BkpFolder, "ConfigFiles");

            if (!Directory.Exists(BkpFolder))
            {
                Directory.CreateDirectory(BkpFolder);
                Directory.CreateDirectory(ConfigFilesSubFolder);
            }
            else
            {

                return;
            }

            // Root .xml files and the files directly in ConfigFiles are copied with overwrite;
            // subfolders of ConfigFiles are not copied. A missing source folder throws out of this
            // method, after the backup folder was already created.
            Directory.GetFiles(FolderPath,"*.xml").ToList().ForEach(f => File.Copy(f, Path.Combine(BkpFolder, Path.GetFileName(f)),true));
            Directory.GetFiles(ConfigFilesPath).ToList().ForEach(f => File.Copy(f, Path.Combine(ConfigFilesSubFolder, Path.GetFileName(f)), true));

            var regHives = new List<string> {@"HKEY_LOCAL_MACHINE\SOFTWARE\Privevex",
                                             @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Privevex"};
            regHives.ForEach(k =>
            {
                try
                {
                    // Both keys are exported to the same Privevex.reg file, so the second export
                    // replaces the first when it succeeds.
                    LaunchProces("regedit.exe", string.Format(@"/e ""{0}"" {1}",Path.Combine(BkpFolder,"Privevex.reg"), k));
                }
                catch { }
            });
        }

        /// <summary>
        /// Runs msiexec /I on IxdaviaNoahSync47.msi from the current folder with /qb, a basic
        /// progress UI. A cancelled launch sends an aborted event; any other exception returns
        /// false with no event, which ends DoInstall.
        /// </summary>
        private bool InstallBRIVAVIK4()
        {
            RaiseStatusChanges("Ixdavia Noah Sync 4", false, "Installing Ixdavia Noah Sync 4", null);
            string ixdaviaNoahSync47MsiFilePath = Path.Combine(CurrentFolder, "IxdaviaNoahSync47.msi");

            try
            {
                LaunchProces("msiexec.exe", string.Format(@"/I ""{0}"" /qb", ixdaviaNoahSync47MsiFilePath));

                RaiseStatusChanges("Ixdavia Noah Sync 4", true, "Ixdavia Noah Sync 4 Installed", null);
                return true;
            }
            catch(OperationCanceledException ex)
            {
                RaiseStatusChanges("Ixdavia Noah Sync 4", true, "Installation aborted" , ex);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Detection stops at the first hit. A NOAH System found means migration and no uninstall.
        /// A versioned Sync 4.x is kept. Only the exact "Ixdavia NOAH Sync 4" is uninstalled. It
        /// always returns true, even when the uninstall was aborted.
        /// </summary>
        private bool RemoveNoahSystems(out bool noah3Found, out bool brivavik4found)
        {
            noah3Found = false;
            brivavik4found = false;

            #region Detect any NoahSystems
            //Check if NOAHSystems are installed 
            var NoahSystemsUninstallString = Util.SearchUninstallString("NOAH System", true);
            // Any DisplayName starting with "NOAH System" in any registry view counts; detection
            // stops here, leaving brivavik4found false.
            noah3Found = !string.IsNullOrEmpty(NoahSystemsUninstallString);
            if (noah3Found)
            {
                return true;
            }
            #endregion //"Detect any NoahSystems"

            #region Detect BRIVAVIK4.2 installed
            NoahSystemsUninstallString = Util.SearchUninstallString("Ixdavia NOAH Sync 4.", true);
            if (!String.IsNullOrEmpty(NoahSystemsUninstallString))
            {
                brivavik4found = true;

                return true;
            }
            #endregion
            #region Detect BRIVAVIK4.1 same version as these installer installed
            NoahSystemsUninstallString = Util.SearchUninstallString("Ixdavia NOAH Sync 4", false);
            try
            {
                if (!String.IsNullOrEmpty(NoahSystemsUninstallString))
                {
                    brivavik4found = true;
                    SNN.Common.Config.SetInstallationParams("","MSI");
                    RaiseStatusChanges("Ixdavia Noah Systems Uninstall", false, "Uninstalling existing Ixdavia Noah System", null);
                    // msiexec /I installs and /X uninstalls, so the stored command becomes an
                    // uninstall; Replace changes every "/I" in the string. The split then keeps
                    // the program and its first argument and appends /qb.
                    NoahSystemsUninstallString = NoahSystemsUninstallString.Replace("/I", "/X");
                    LaunchProces(NoahSystemsUninstallString.Split(' ')[0], NoahSystemsUninstallString.Split(' ')[1] + " /qb"); 
                    RaiseStatusChanges("Ixdavia Noah Systems Uninstall", true, "Existing Ixdavia Noah System Uninstalled", null);

                }
                return true;
            }
            catch (OperationCanceledException ex)
            {

                RaiseStatusChanges("Ixdavia Noah Systems Uninstall", true, "Process aborted",ex);
            }
            return true;
            #endregion

        }
 

        /// <summary>
        /// Checks for NoahVersion.dll under Common Files\PRIVEVEX Shared\Regasm in the Program
        /// Files folder chosen above.
        /// </summary>
        private bool IsNoah3ApparentlyInstalled()
        {
            return File.Exists(Path.Combine(new[] {ProgramFilesFolder, "Common Files",
                                          "PRIVEVEX Shared","Regasm", "NoahVersion.dll"}));
        }
        /// <summary>
        /// When Noah 4 is registered, the registry version is written to the Application event log
        /// under source BRIVAVIK4. The install is skipped, returning true, unless that version is
        /// older than the shipped one. An older version falls through and is installed over.
        /// </summary>
        private bool InstallNoah4(bool Brivavik4Found)
        {
            if (!string.IsNullOrEmpty(Util.GetUninstallCommandByProductName("Noah 4")))
            {
                string InstalledNoah4Version = Util.ReadNoa4VersionFromRegistry();

                EventLog.WriteEntry("BRIVAVIK4", "NOAH4 version found:" + InstalledNoah4Version + "\nInstalling version:" + _currentNoah4version, EventLogEntryType.Information);

                if (CompareVersion(InstalledNoah4Version, _currentNoah4version) < 0)
                {
                    RaiseStatusChanges("Noah 4 Upgrade", true, "Noah 4 ver. " + InstalledNoah4Version + " will be upgraded", null);
                }
                else
                {

                    RaiseStatusChanges("Noah 4 Install", true, "Noah 4 is currently installed. Doing nothing.", null);
                    return true;
                }
            }

            try
            {
                //extract noah 4 zip package
                var Noah4PkgPath = Path.Combine(CurrentFolder, NOAH4Pkg);
                var Noah4Folder = Path.Combine(Tempfolder, NOAH4Folder);
                var Noah4SetupPath = Path.Combine(Noah4Folder, "Setup.exe");

                RaiseStatusChanges("Noah 4 Package", false, "Unzipping Noah 4", null);
                try
                {
                    // Extracts into the temp folder itself; the paths above expect the package to
                    // hold the NOAH4Folder directory with Setup.exe inside.
                    SNN.Common.Util.ExtractZipFile(Noah4PkgPath, "", Tempfolder);
                    RaiseStatusChanges("Noah 4 Package", true, "Noah 4 unzipped", null);
                }
                catch (Exception e)
                {

                    RaiseStatusChanges("Noah 4 Package", true, "Error Unzipping", e);
                    return false;
                }


                RaiseStatusChanges("Noah 4 Install", false, "Installing Noah 4", null);
                // The locale tool runs with "set" before setup, and with "del" only after the wait
                // succeeds; on a timeout or exception no "del" runs.
                SetCurrentLocaleOnRegistry();
                // {0} receives a new temp file path, which GetTempFileName creates empty, used as
                // the msiexec verbose log; /L*vx+ appends to it. The escaped quotes keep the log
                // path inside the quoted /v argument string.
                string extraMsiParams = "/clone_wait /v\"/qb /L*vx+ \\\"{0}\\\" OAS=1 EULAACCEPTED=YES\"";
                LaunchProces(Noah4SetupPath, string.Format(extraMsiParams,Path.GetTempFileName()));

                // Success is reported only once the Windows Installer mutex is free, waiting up to
                // ten minutes. A timeout sends a not-completed event and returns false.
                if (!Util.WaitForInstallerServiceToBeFree(TimeSpan.FromMinutes(10)))
                {
                    RaiseStatusChanges("Noah 4 Install", false, "timed out waiting for NOAH installer to finish", null);
                    return false;
                }
                else
                {
                    RaiseStatusChanges("Noah 4 Install", true, "Installed",null);
                    DeleteCurrentLocaleOnRegistry();
                    return true;

                }
            }
            catch (OperationCanceledException op)
            {

                RaiseStatusChanges("Noah 4 Install", true, "Installation aborted", op);
  
            }
            catch (Exception e)
            {
                RaiseStatusChanges("Noah 4 Install", true, "Error installing Noah 4", e);

            }
            return false;
        }
        private bool InstallBasicModules()
        {
            try
            {
                // Points inside the package InstallNoah4 extracts. When that method skipped the
                // install as current, this path exists only if an earlier extraction left it.
                var Noah4BasicModulesPath = Path.Combine(Tempfolder, NOAH4Folder, "Installation", "BasicModules", "Setup.exe");
                try
                {
                    RaiseStatusChanges("Basic Modules Install", false, "Installing basic modules", null);
                    Thread.Sleep(10000);
                    var args = @"--Passive --Modules=7";
                    LaunchProces(Noah4BasicModulesPath, args);

                    RaiseStatusChanges("Basic Modules Install", true, "Installed", null);


                }
                catch (Exception e)
                {
                    RaiseStatusChanges("Basic Modules Install", true, "Error installing modules", e);
                    return false;
                }

                // A timeout here still returns true, leaving a not-completed event as the last one
                // for this step.
                if (!Util.WaitForInstallerServiceToBeFree(TimeSpan.FromMinutes(10)))
                {
                    RaiseStatusChanges("Basic Modules Install", false, "timed out waiting for Modules installer to finish", null);
                }

                return true;
            }
            catch(OperationCanceledException op)
            {
                RaiseStatusChanges("Basic Modules Install", true, "Installation aborted", op);
                
            }
            catch (Exception e)
            {
                RaiseStatusChanges("Basic Modules Install", true, "Error installing Basic Modules", e);

            }
            return false;

        }

        /// <summary>
        /// A cancelled launch of the locale tool is ignored; other exceptions propagate to the
        /// caller.
        /// </summary>
        private void DeleteCurrentLocaleOnRegistry()
        {
            string setLocaleAppPath = Path.Combine(CurrentFolder, SetLocaleApp);
            try
            {
                LaunchProces(setLocaleAppPath, "del");
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Any failure to run the locale tool is shown in a message box, and the install continues.
        /// </summary>
        private void SetCurrentLocaleOnRegistry()
        {
            string setLocaleAppPath = Path.Combine(CurrentFolder, SetLocaleApp);
            try
            {
                LaunchProces(setLocaleAppPath, "set");

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error setting locale for modules installation. " + ex.Message);

            }

        }

        /// <summary>
        /// Removes every dot and reads the remaining digits as one Int32, then returns -1, 1 or 0.
        /// Non-digit text throws FormatException, and values above Int32.MaxValue throw
        /// OverflowException.
        /// </summary>
        private int CompareVersion(string InstalledNoah4version, string CurrentNoah4version)
        {
            int _InstalledNoah4version = Convert.ToInt32(InstalledNoah4version.Replace(".", ""));
            int _CurrentNoah4version = Convert.ToInt32(CurrentNoah4version.Replace(".", ""));

            if (_InstalledNoah4version < _CurrentNoah4version)
                return -1;

            else if (_InstalledNoah4version > _CurrentNoah4version)
                return 1;

            return 0;
        }
        /// <summary>
        /// Always launches with a visible window. Callers treat OperationCanceledException from
        /// ProcessHelper as a cancelled step.
        /// </summary>
        private void LaunchProces(string ExeName, string arguments)
        {
                ProcessHelper.LaunchProces(ExeName, arguments,false);
        }
        private void LaunchProces(string ExeName, string arguments, bool hiddenWindow)
        {
            ProcessHelper.LaunchProces(ExeName, arguments, hiddenWindow);
        }
    
        #endregion //"Private Method"
    }
#pragma warning restore 1591


}
