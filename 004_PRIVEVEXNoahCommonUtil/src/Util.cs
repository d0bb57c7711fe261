using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using log4net;
using PRIVEVEX.Noah.Log.API;
using PRIVEVEX.Noah.ADUtils.API;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;
using System.Management;
using System.Diagnostics;
using System.Reflection;
using PRIVEVEX.Noah.API.BusinessAccess;
using System.ServiceProcess;
using System.Collections.Concurrent;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Linq;
using System.Threading;
using PRIVEVEX.Noah.NoahData;
using System.Xml;
using System.Xml.Serialization;
using System.Net;
using System.Net.Sockets;

namespace PRIVEVEX.Noah.CommonUtil
{
    /// <summary>
    /// Only static members plus the nested NoahVersion class, so callers use it without creating an
    /// instance; the static fields below are initialised once in textual order when the type is
    /// first touched.
    /// </summary>
    public class Util
    {
        /// <summary>
        /// Hardware version definition
        /// </summary>
        public static readonly string HWVersionPrefix = "@HW-";

        public static readonly int HWVersion = 2;

        /// <summary>
        /// 64 characters maximum allowed
        /// </summary>
        private static List<string> WebAPIVersions = new List<string>{"1.1.0.0.dev - API functionality will be expanding considerably"};

        /// <summary>
        /// Lists the versions of the Noah C#/API side of things. Web API versions not listed here will not pass the initial check 
        /// when indirectly calling C# Web API methods from the Noah gui, thereby causing the call to fail without any error given. This protection is 
        /// implemented in the Noah C# Higher Level API.
        /// </summary>
        private static List<string> NoahSupportedWEBAPIVersions = new List<string>{
            "1.1.0.0.dev - API functionality will be expanding considerably",
            "1.1.0.1.dev - added missing Schema table and column getter",
            "1.1.0.2.dev - added badge management",
            "1.1.0.3.dev - added panel management",
            "1.1.0.4.dev - added mapping management",
            "1.1.0.5.dev - added client application settings",
            "1.1.0.6.dev - added customer parameters",
            "1.1.0.7.dev - added monitor config and session settings"};

        /// <summary>
        /// Appended by MakeServiceAppLoginName and checked by IsServiceAppLoginName, so both stay
        /// consistent only while they read this one field; changing it makes previously issued
        /// login names stop matching.
        /// </summary>
        public static readonly string ServiceAppLoginNamePreAndSuffix = "*";

        /// <summary>
        /// The Noah ES token must be refreshed. The value of this constant tells the Web API client that within the HTTP response header.
        /// </summary>
        public static readonly string RefreshNoahESToken = "(add refresh flag here)";

        /// <summary>
        /// Marker file under the fixed all-users temp folder; ValidateCaller reports true only
        /// while this file is absent.
        /// </summary>
        private static readonly string InstallingFile = Path.Combine(Util.GetTempPathAllUsers(), "STILL_INSTALLING");

        /// <summary>
        /// The three domain variables are read once at type initialisation and never refreshed; an
        /// unset variable leaves null, which the equality checks below treat as a mismatch and
        /// StringOrNull logs as the literal NULL.
        /// </summary>
        private static string UserDNSDomain = Environment.GetEnvironmentVariable("userdnsdomain");

        private static string UserDomain = Environment.GetEnvironmentVariable("userdomain");

        private static string UserDomainRomaingProfile = Environment.GetEnvironmentVariable("USERDOMAIN_ROAMINGPROFILE");

        /// <summary>
        /// Guards LogDomains so the domain variables are written to the log only on the first
        /// domain check in the process.
        /// </summary>
        private static bool DomainsHasBeenLogged = false;

        /// <summary>
        /// Index 0 is the built-in Administrators group SID and index 1 the LocalSystem SID; the
        /// ACL and mutex helpers address them by index, so the order of this array must stay as it
        /// is.
        /// </summary>
        private static readonly string[] AdmSIDs = new string[] { "S-1-5-32-544", "S-1-5-18" };
        /// <summary>
        /// Computed once from the common application data folder; GetNoahDataPath, the Logs and
        /// Config files helpers and the server-settings mutex name are all derived from this one
        /// value.
        /// </summary>
        private static readonly string NoahDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Noah-Data");
        /// <summary>
        /// Backing field for IsNoahConfigurable.
        /// </summary>
        private static bool _isNoahConfigurable;

        /// <summary>
        /// Win32 GetVersionEx: the caller must fill dwOSVersionInfoSize before the call, and a zero
        /// return means failure, which IsMinWindows8 maps to null.
        /// </summary>
        [DllImport("kernel32.Dll", EntryPoint = "GetVersionEx")]
        public static extern short GetVersionEx(ref OSVERSIONINFO o);

        /// <summary>
        /// Mirrors the Win32 OSVERSIONINFO layout; a C# struct is laid out sequentially by default,
        /// so the field order here must match the native structure exactly or the call fills the
        /// wrong fields.
        /// </summary>
        public struct OSVERSIONINFO
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            /// <summary>
            /// Neither the struct nor the import sets a CharSet, so both use ANSI and this field is
            /// marshalled as a fixed block of single-byte characters, which is what Marshal.SizeOf
            /// counts in IsMinWindows8.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]//128 = CSDVERSION_SIZE
            public string szCSDVersion;
        }

        #region Users Management

        /// <summary>
        /// Substitutes the text NULL for a null reference so a log line shows an unset environment
        /// variable distinctly from one set to an empty string.
        /// </summary>
        private static string StringOrNull(string s)
        {
            var result = (s != null)
                ? s
                : "NULL";
            return result;
        }

        /// <summary>
        /// Writes the three cached domain variables once per process; every domain check calls it
        /// first so the values behind the decision appear in the log.
        /// </summary>
        private static void LogDomains()
        {
            if (!DomainsHasBeenLogged)
            {
                Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method);
                Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "Environment domain names:");
                Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "Util.UserDNSDomain = {0}", StringOrNull(Util.UserDNSDomain));
                Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "Util.UserDomain = {0}", StringOrNull(Util.UserDomain));
                Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "Util.UserDomainRomaingProfile = {0}", StringOrNull(Util.UserDomainRomaingProfile));
                // Set only after all lines are written, so the block runs in full on the first
                // call and is skipped on every later one.
                DomainsHasBeenLogged = true;
            }
        }

        /// <summary>
        /// Compares USERDOMAIN and USERDOMAIN_ROAMINGPROFILE against one fixed name with ordinal,
        /// case-sensitive string equality; either variable matching is enough, and null values
        /// never match.
        /// </summary>
        public static bool IsPRIVEVEXDkDomain(bool calledFromService)
        {
            LogDomains();
            // Example: USERDOMAIN unset (null) but the roaming-profile domain equal to the fixed
            // name still yields true through the second operand.
            return (Util.UserDomain == "VERIN" || Util.UserDomainRomaingProfile == "VERIN");
        }

        /// <summary>
        /// Same two-variable test as the check above, against a different fixed domain name.
        /// </summary>
        public static bool IsHIMSAUSDomain(bool calledFromService)
        {
            LogDomains();
            return (Util.UserDomain == "HIMSAUS" || Util.UserDomainRomaingProfile == "HIMSAUS");
        }

        /// <summary>
        /// Three alternatives are accepted. The first also requires the DNS domain to match, not
        /// just the NetBIOS or roaming-profile domain; the second and third need only one of those
        /// two variables to equal their name.
        /// </summary>
        public static bool IsPRIVEVEXDomain(bool calledFromService)
        {
            LogDomains();
            // Because && binds tighter than ||, the DNS-domain test applies only to the first
            // pair; for example, a matching USERDOMAIN from the second group returns true even
            // when USERDNSDOMAIN is null.
            var result = (Util.UserDNSDomain == "PRIVEVEX.LOCAL" && (Util.UserDomain == "PRIVEVEX-DK" || Util.UserDomainRomaingProfile == "PRIVEVEX-DK"))
                || (Util.UserDomain == "PRIVEVEX2" || Util.UserDomainRomaingProfile == "PRIVEVEX2")
                || (Util.UserDomain == "HIMSAWS2" || Util.UserDomainRomaingProfile == "HIMSAWS2");
            return result;
        }

        #endregion

        #region Special naming conventions of special users, e.g. service apps.

        /// <summary>
        /// Returns the login name for a Web API service application. The client calling the Web API must have a login name that is
        /// given access by having this login name.
        /// </summary>
        /// <param name="moduleID">The ID of the module that has an associated connetion type/string</param>
        /// <returns>Service app login name</returns>
        public static string MakeServiceAppLoginName(int moduleID)
        {
            // Example: module 7 gives WebApi_ES_ID_7 followed by the pre/suffix marker, which
            // IsServiceAppLoginName accepts because the lower-cased text starts with webapi_es_
            // and ends with that marker.
            return "WebApi_ES_ID_" + moduleID + Util.ServiceAppLoginNamePreAndSuffix;
        }

        /// <summary>
        /// Recognises names built by MakeServiceAppLoginName: null is false; otherwise the name is
        /// lower-cased before the prefix test, so the prefix match ignores case, and the suffix is
        /// compared as stored.
        /// </summary>
        public static bool IsServiceAppLoginName(string loginName)
        {
            loginName = (loginName != null)
                ? loginName.ToLower()
                : null;
            var result = (loginName != null)
                ? loginName.StartsWith("webapi_es_") && loginName.EndsWith(Util.ServiceAppLoginNamePreAndSuffix)
                : false;
            return result;
        }

        #endregion

        #region ETags

        /// <summary>
        /// Hashes the UTF-8 bytes of the input with SHA-256 and renders the 32-byte digest as 64
        /// lowercase hexadecimal characters; a null input makes GetBytes throw.
        /// </summary>
        private static string ComputeSha256Hash(string rawData)
        {
            // Create a SHA256
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array
                var bytes = Encoding.UTF8.GetBytes(rawData);
                byte[] bytes2 = sha256Hash.ComputeHash(bytes);

                // Convert byte array to a string
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes2.Length; i++)
                {
                    // "x2" gives exactly two lowercase hex digits per byte, keeping a leading
                    // zero, for example byte 10 becomes 0a, so every digest has the same length.
                    builder.Append(bytes2[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Two times that Formatter renders to the same text get the same ETag, so the ETag's
        /// resolution is whatever the formatted string carries.
        /// </summary>
        public static string NoahESEtagUTCMake(DateTime dt, DateTimeKind dateTimeKind)
        {
            var now = Formatter.GetFormattedEtagUTC(dt, dateTimeKind);
            return ComputeSha256Hash(now);
        }

        #endregion
        #region Files

        /// <summary>
        /// Returns a fixed system-wide temp folder rather than the per-user temp path, so every
        /// account and service on the machine sees the same InstallingFile marker.
        /// </summary>
        public static string GetTempPathAllUsers()
        {
            return @"C:\Windows\Temp";
        }

        public static string GetNoahDataPath()
        {
            return Util.NoahDataPath;
        }

        public static string GetNoahDataPathLogs()
        {
            // Combined afresh on each call from the cached NoahDataPath; the folder is not created
            // here.
            return Path.Combine(Util.NoahDataPath, "Logs");
        }

        public static string GetNoahDataPathConfigFiles()
        {
            return Path.Combine(Util.NoahDataPath, "Config files");
        }

        /// <summary>
        /// Deletes only matching files directly in the folder, not in subfolders; a missing folder
        /// makes GetFiles throw instead of returning nothing.
        /// </summary>
        public static void DeleteFiles(string path, string filePattern)
        {
            var dir = new DirectoryInfo(path);
            foreach (var file in dir.GetFiles(filePattern))
            {
                file.Delete();
            }
        }

        /// <summary>
        /// Wraps the paths and hands them to CopyDirInfo, which does the recursive work.
        /// </summary>
        public static void CopyDir(string sourceDirectory, string targetDirectory, List<string> excludeFiles)
        {
            DirectoryInfo source = new DirectoryInfo(sourceDirectory);
            DirectoryInfo target = new DirectoryInfo(targetDirectory);
            CopyDirInfo(source, target, excludeFiles);
        }

        /// <summary>
        /// Copies a tree depth-first: the target folder is created if missing, files are copied
        /// with overwrite, then each subfolder is recreated under the target and copied by a
        /// recursive call with the same exclusion list.
        /// </summary>
        public static void CopyDirInfo(DirectoryInfo source, DirectoryInfo target, List<string> excludeFiles)
        {
            if (Directory.Exists(target.FullName) == false)
            {
                Directory.CreateDirectory(target.FullName);
            }
            foreach (FileInfo fi in source.GetFiles())
            {
                var forgetIt = false;
                if (excludeFiles != null)
                {
                    // Exclusion is by bare file name, case-insensitive, at every depth; for
                    // example an entry app.config skips App.Config in the root and in every
                    // subfolder alike. A null list excludes nothing.
                    forgetIt = (excludeFiles.Find(x => string.Compare(x, fi.Name, true) == 0) != null);
                }
                if (!forgetIt)
                {
                    fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
                }
            }
            // Each source subfolder is recreated even when all its files are excluded, so the
            // target keeps the source's folder structure.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyDirInfo(diSourceSubDir, nextTargetSubDir, excludeFiles);
            }
        }

        /// <summary>
        /// Leaves the folder itself in place but empty: CreateDirectory makes it when missing and
        /// does nothing when it exists, then subfolders are removed recursively and loose files
        /// deleted.
        /// </summary>
        public static void CleanDir(string path)
        {
            Directory.CreateDirectory(path);
            var contentDirs = Directory.GetDirectories(path);
            foreach (var dir in contentDirs)
            {
                Directory.Delete(dir, true);
            }
            foreach (var file in Directory.GetFiles(path))
            {
                File.Delete(file);
            }
        }

        #endregion
        #region Mutex

        /// <summary>
        /// The Global\ prefix puts the name in the machine-wide namespace so processes in different
        /// sessions share it; the name is built from NoahDataPath, so every sharing process must
        /// resolve that folder to the same text.
        /// </summary>
        public static string GetServerSettingsMutexName()
        {
            // If changing the argument given to Path.Combine(), 
            // remember to change the similar code in Noah, in order 
            // for mutex to be computed identical across the IRAs.
            return "Global\\" + Path.Combine(Util.NoahDataPath, "PRIVEVEX_ServerSettings_Mutex-351F96202E8D4EA8A3E3757BFBA591AD");
        }

        private static void ShowSecurity(MutexSecurity security)
        {
            foreach (MutexAccessRule rule in  security.GetAccessRules(true, true, typeof(System.Security.Principal.SecurityIdentifier)) )
            {
            }
        }

        /// <summary>
        /// Allow read, and update to the mutex for EVERYONE
        /// </summary>
        public static bool SetMuxAccessRulesToEveryone(string mutexName, MutexRights mutexRights, AccessControlType controlType)
        {
            // Grants the given rights and control type to the SID at AdmSIDs[0] on the named
            // mutex. The security object is passed to the Mutex constructor, which applies it only
            // when the mutex is newly created, and again through SetAccessControl in that case.
            // This process's handle is closed before returning. Any exception is logged and turns
            // the result into false.
            Mutex newMutex = null;
            var result = true;
            try
            {
                var securityE = new MutexSecurity();
                var sidE = new System.Security.Principal.SecurityIdentifier(AdmSIDs[0]);
                securityE.AddAccessRule(new MutexAccessRule(sidE, mutexRights, controlType));
                newMutex = new Mutex(false, mutexName, out bool createdNew, securityE);
                // createdNew is false when another process already holds the name; in that case
                // the existing mutex keeps its current ACL and this call changes nothing.
                if (createdNew)
                {
                    newMutex.SetAccessControl(securityE);
                }
            }
            catch (Exception x)
            {
                Error.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "HandledException caught: exeption={0}", x);
                result = false;
            }
            finally
            {
                if (newMutex != null) 
                {
                    newMutex.Close();
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Get the boot directory 
        /// </summary>
        /// <returns>boot directory</returns>
        public static string GetBootDirctory()
        {
            // Returns the system folder path, not a boot-record location; GetBootDriveSerialNo
            // takes its drive letter from this path.
            return Environment.GetFolderPath(Environment.SpecialFolder.System);
        }

        /// <summary>
        /// Set ACL of a file to full access for SYSTEM and administrators plus the current 
        /// user, breaking inheritance.
        /// </summary>
        /// <param name="path">Path of the file</param>
        public static void SetFileAccessSysAdm(string path)
        {
            // Builds a fresh descriptor instead of editing the file's current one, so whatever
            // explicit rules the file had before are dropped when it is applied.
            var fileSecurity = new FileSecurity();
            var currentUser = System.Security.Principal.WindowsIdentity.GetCurrent();

            var admSid = new System.Security.Principal.SecurityIdentifier(AdmSIDs[0]);
            fileSecurity.AddAccessRule(new FileSystemAccessRule(admSid, FileSystemRights.FullControl, AccessControlType.Allow));
            var sysSid = new System.Security.Principal.SecurityIdentifier(AdmSIDs[1]);
            fileSecurity.AddAccessRule(new FileSystemAccessRule(sysSid, FileSystemRights.FullControl, AccessControlType.Allow));

            // Protects the DACL and discards the inherited rules rather than copying them, so
            // after the call only the rules added here apply to the file.
            fileSecurity.SetAccessRuleProtection(true, false);
            // Skips the extra rule when the process runs as one of the two fixed SIDs, for example
            // a service running as LocalSystem, which already has full control through the rule
            // above.
            if (currentUser.User.Value != AdmSIDs[0] && currentUser.User.Value != AdmSIDs[1])
            {
                fileSecurity.AddAccessRule(new FileSystemAccessRule(currentUser.User, FileSystemRights.FullControl, AccessControlType.Allow));
            }

            File.SetAccessControl(path, fileSecurity);
        }

        /// <summary>
        /// Set ACL of a directory to full access for SYSTEM and administrators plus the current 
        /// user, breaking inheritance.
        /// </summary>
        /// <param name="path">Path of the directory</param>
        public static void SetDirectoryAccessSysAdm(string path)
        {
            // Same scheme as SetFileAccessSysAdm. The container and object inherit flags combined
            // with NoPropagateInherit pass these rules to the folder's direct files and
            // subfolders, but not further down to their contents.
            var directorySecurity = new DirectorySecurity();
            var currentUser = System.Security.Principal.WindowsIdentity.GetCurrent();

            var admSid = new System.Security.Principal.SecurityIdentifier(AdmSIDs[0]);
            directorySecurity.AddAccessRule(new FileSystemAccessRule(admSid, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
            var sysSid = new System.Security.Principal.SecurityIdentifier(AdmSIDs[1]);
            directorySecurity.AddAccessRule(new FileSystemAccessRule(sysSid, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));

            // As in the file variant, inherited rules are removed, not copied, so parent-folder
            // permissions stop applying to this folder.
            directorySecurity.SetAccessRuleProtection(true, false);
            if (currentUser.User.Value != AdmSIDs[0] && currentUser.User.Value != AdmSIDs[1])
            {
                directorySecurity.AddAccessRule(new FileSystemAccessRule(currentUser.User, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
            }
            Directory.SetAccessControl(path, directorySecurity);
        }

        /// <summary>
        /// Create a file if missing and set its ACL to full access for SYSTEM and administrators plus the current 
        /// user, breaking inheritance.
        /// </summary>
        /// <param name="path">Path of the file</param>
        public static void CreateFileAccessSysAdm(string path)
        {
            // An existing file keeps its contents; a missing one is created empty, and its writer
            // is disposed at once so no handle is open when the ACL is replaced.
            var fileInfo = new FileInfo(path);
            if (!fileInfo.Exists)
            {
                fileInfo.CreateText().Dispose();
            }

            SetFileAccessSysAdm(path);
        }

        /// <summary>
        /// Create a directory if missing and set its ACL to full access for SYSTEM and administrators plus the current 
        /// user, breaking inheritance.
        /// </summary>
        /// <param name="path">Path of the directory</param>
        public static void CreateDirectoryAccessSysAdm(string path)
        {
            // Creates the folder only when missing and logs that once; the ACL is applied on every
            // call, so repeating the call on an existing folder resets its permissions.
            var dirInfo = new DirectoryInfo(path);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
                Info.Write(RemotingHelper.LogCommon,
                    "{0}  Created directory {1}", "CreateDirectoryAccessSysAdm", path);
            }

            SetDirectoryAccessSysAdm(path);
        }

        /// <summary>
        /// Tests a string, if it starts with a character in the range A-Z
        /// independent of configured culture.
        /// </summary>
        /// <param name="str">string</param>
        /// <returns>true if the first character is in the range A-Z</returns>
        private static bool StartWithAtoZ(string str)
        {
            // Compares raw char codes, so only the 26 uppercase ASCII letters pass. Lowercase or
            // accented first letters and the empty string give false, whatever the current
            // culture; a null string throws on Length.
            var result =
                (str.Length >= 1)
                && (('A' <= str[0]) && (str[0] <= 'Z'));

            return result;
        }

        /// <summary>
        /// Compare two DateTime objects as given, but truncate displaying the milliseconds (ms) for precision.
        /// </summary>
        /// <param name="dt1">The first DateTime object to compare.</param>
        /// <param name="dt2">The second Date Time object to compare.</param>
        /// <returns>true, if the two DateTime objects equals; otherwise false.</returns>
        public static bool CompareDateTimePrecisionSeconds(DateTime dt1, DateTime dt2)
        {
            // Both values are rendered to whole seconds and the strings compared, so the fraction
            // is cut, not rounded: 12:00:00.999 and 12:00:00.001 are equal, while 12:00:00.999 and
            // 12:00:01.000 are not. DateTimeKind takes no part in the comparison.
            var result = false;
            string tmp1 = dt1.ToString("yyyy-MM-dd HH:mm:ss");
            string tmp2 = dt2.ToString("yyyy-MM-dd HH:mm:ss");
            if (tmp1 == tmp2)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Compares two objects by reflecting and comparing the property values of each.
        /// </summary>
        /// <param name="was">
        /// The outcome from an operation on type T providing an o of type T:
        /// - This method can be used to test the outcome across a save and then a load
        ///   of a business object, obtaining the reloaded business object of the same type T.
        /// </param>
        /// <param name="expected">
        /// The expectation of an operation on type T providing an o of type T:
        /// - This method can be used to test the outcome across a save and then a load
        ///   of a business object, obtaining the reloaded business object of the same type T.
        /// </param>
        public static bool CompareObjects(object was, object expected, string[] ignoreProps)
        {
            // Recursive structural comparison. Both null counts as equal and one null as unequal.
            // The runtime types must be identical. Simple values are compared with Equals,
            // enumerables element by element, and any other object property by property, including
            // non-public instance properties. Property names in ignoreProps are skipped at every
            // depth of the recursion.
            bool isEqual = false;
            try
            {
                // test against null reference or types comparison
                if (ReferenceEquals(null, was) && ReferenceEquals(null, expected))
                {
                    isEqual = true;
                    return true;
                }
                else if (ReferenceEquals(null, was) || ReferenceEquals(null, expected))
                {
                    isEqual = false;
                    return false;
                }
                else if (was.GetType() != expected.GetType())
                {
                    isEqual = false;
                    return false;
                }

                // test against values compared as a whole
                var wasType = was.GetType();
                // This test comes before the IEnumerable branch because string is also enumerable;
                // without it strings would be compared character by character as collections.
                if (wasType.IsPrimitive || wasType.IsEnum || was is string || was is decimal || was is DateTime)
                {
                    return was.Equals(expected);
                }

                // test against object collections
                var wasArray = was as IEnumerable;
                // Reached only for non-simple values of the same type, so both sides are
                // enumerable or neither is.
                var expectedArray = expected as IEnumerable;
                bool haveArrays = ((wasArray != null) && (expectedArray != null));
                if (haveArrays)
                {
                    var enumeratorA = wasArray.GetEnumerator();
                    var enumeratorE = expectedArray.GetEnumerator();
                    if (enumeratorA != null && enumeratorE != null)
                    {
                        isEqual = true;
                        // Elements at the same position are compared recursively with the same
                        // ignore list, and the first mismatch ends the loop with false.
                        while (enumeratorA.MoveNext() && enumeratorE.MoveNext())
                        {
                            var elementWas = enumeratorA.Current;
                            var elementExpected = enumeratorE.Current;
                            if (!Util.CompareObjects(elementWas, elementExpected, ignoreProps))
                            {
                                isEqual = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // empty collection/array(s)
                        if (
                            (enumeratorA != null)
                            && (enumeratorA.Current == null)
                            && (enumeratorE != null)
                            && (enumeratorE.Current == null)
                            )
                        {
                            isEqual = true;
                        }
                    }
                    return isEqual;
                }

                // test against simple classes
                var l = new List<string>(ignoreProps);
                // get list of all PropertyInfo
                PropertyInfo[] pis = was.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                // test against each PropertyInfo
                foreach (var x in pis)
                {
                    // skip if this property must be ignored
                    if (l.Contains(x.Name))
                    {
                        continue;
                    }
                    // gets the value that is hosted by the property
                    object vWas = x.GetValue(was, null);
                    object vExpected = x.GetValue(expected, null);
                    // Example: comparing two objects whose Id and Name differ only in Id, with
                    // ignoreProps containing Id, skips Id and then compares the Name strings by
                    // Equals.
                    if (Util.CompareObjects(vWas, vExpected, ignoreProps))
                    {
                        isEqual = true;
                    }
                    else
                    {
                        isEqual = false;
                        return false;
                    }
                }
            }
            finally
            { 
                isEqual = true;
            }
            return isEqual;
        }

        /// <summary>
        /// Test the exception received when trying to send a server message but the specified 
        /// server cannot be reached. This can either be what we configured as being a genuine 
        /// exception or something else.
        /// </summary>
        /// <param name="e">The exception received when trying to send a server message.</param>
        /// <returns>true, if the exception indicates a genuine exception.</returns>
        public static bool IsGenuineChannelException(Exception e)
        {
            // Classifies a failed send: any WebException or SocketException counts as a connection
            // failure, while a RemotingException counts only when its message text begins with the
            // fixed refused-connection phrase. Every other exception type yields false.
            var result = false;

            if (e is System.Net.WebException)
            {
                result = true;
            }
            else
            if (e is System.Net.Sockets.SocketException)
            {
                result = true;
            }
            else
            {
                var ris = e as System.Runtime.Remoting.RemotingException;
                if (ris != null)
                {
                    // The outer message comes first and inner messages follow, each line ending in
                    // a newline, so the ordinal StartsWith test is decided by how the
                    // RemotingException's own message begins.
                    var sbe = new StringBuilder(ris.Message);
                    sbe.Append("\n");
                    var csbe = e.InnerException;
                    while (csbe != null)
                    {
                        sbe.Append(csbe.Message);
                        sbe.Append("\n");
                        csbe = csbe.InnerException;
                    }

                    if (sbe.Length > 1)
                    {
                        var sbeToString = sbe.ToString();
                        if (sbeToString.StartsWith("No connection could be made because the target machine actively refused it.", StringComparison.Ordinal))
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Check if a host IP is localhost of this computer
        /// </summary>
        public static bool IsLocalhost(string hostNameOrAddress)
        {
            // Resolves this machine's addresses and checks whether any one, rendered as text,
            // equals the argument exactly. A host name therefore never matches, nor does an
            // address the resolver does not list. A null argument returns false, but only after
            // the DNS lookup has run.
            IPAddress[] localIPs = Dns.GetHostAddresses(Dns.GetHostName());

            if (hostNameOrAddress == null)
            {
                return false;
            }

            var hostIP = localIPs.ToList().Find(en => en.ToString() == hostNameOrAddress);
            return !(hostIP == null);
        }

        /// <summary>
        /// Formats the specified array, creating a string where the elements are joined using a comma
        /// (and no intermediate space).
        /// </summary>
        /// <typeparam name="T">
        /// The type of elements in the array, providing a common method ToString(string format) 
        /// for formatting the representation of the value of each element.
        /// </typeparam>
        /// <param name="a">The array containing the elements to format.</param>
        /// <param name="NumberFormat">See ToString(string format) in .NET Framework code for details on numer formatting.</param>
        /// <param name="NoElementsText">
        /// The text value returned for what will be a resulting empty sequence, 
        /// because the array reference is null or because the array contains no elements.</param>
        public static string ArrayToCommaSepString<T>(T[] a, string NumberFormat, string NoElementsText)
        {
            // Null or empty arrays return NoElementsText unchanged. With no format, string.Join
            // calls each element's ToString. With a format, IFormattable elements use it with the
            // current culture, since the provider is null, and others fall back to
            // Convert.ToString. Example: {1.5, 2.0} with format 0.00 under a culture using a point
            // gives 1.50,2.00.
            var result = NoElementsText;
            if (a != null)
            {
                if (a.Length > 0)
                {
                    result = "";
                    if (NumberFormat == null)
                    {
                        result = string.Join(",", a);
                    } 
                    else
                    {
                        var separator = "";
                        foreach (var s in a)
                        {
                            // see ToString(string format) in .NET Framework code for details on formatting
                            var formattable = s as IFormattable;
                            var element = (formattable != null) ? formattable.ToString(NumberFormat, null) : Convert.ToString(s);
                            result = result + separator + element;
                            separator = ",";
                        }
                    }
                }
            }
            return result;
        }

        public static byte[] CombineByteArrays(params byte[][] arrays)
        {
            // Output length is the sum of all input lengths and the parts are copied back to back
            // in argument order: {1,2} and {3} give {1,2,3}. No arguments give an empty array, and
            // a null part throws.
            byte[] rv = new byte[arrays.Sum(x => x.Length)];
            int offset = 0;
            foreach (byte[] array in arrays)
            {
                System.Buffer.BlockCopy(array, 0, rv, offset, array.Length);
                offset += array.Length;
            }
            return rv;
        }

        public static byte[] GetByteArrayChunk(byte[] data, int offset, int size)
        {
            // Returns null when offset lies past the end, and trims size to the bytes left. For a
            // 10-byte array, offset 8 and size 5 give 2 bytes; offset 10 gives an empty array.
            var length = data.Length - offset;
            byte[] chunkData = null;
            if (length >= 0)
            {
                if ((offset + size) > data.Length)
                {
                    size = data.Length - offset;
                }
                chunkData = new byte[size];
                System.Buffer.BlockCopy(data, offset, chunkData, 0, size);
            }
            return chunkData;
        }

        public static byte[][] GetByteArrayChunks(byte[] data, int size)
        {
            // Caps the chunk size at 100000 and slices the data front to back. With 250 bytes and
            // size 100 the chunks hold 100, 100 and 50 bytes, the last one trimmed by
            // GetByteArrayChunk. Empty data gives an empty array.
            const uint MAX_CHUNK_SIZE = 100000;
            byte[][] chunks;
            if (size >= MAX_CHUNK_SIZE)
            {
                size = (int) MAX_CHUNK_SIZE;
            }

            var allChuncks = new List<byte[]>();
            var length = data.Length;
            var offset = 0;
            while (length > 0)
            {
                var Chunk = Util.GetByteArrayChunk(data, offset, size);
                allChuncks.Add(Chunk);
                length -= size;
                offset += size;
            }
            chunks = allChuncks.ToArray();

            return chunks;
        }

        #region Boot Info

        /// <summary>
        /// Returns the single letter before a colon in the second position, such as C for a
        /// drive-letter path; UNC paths, relative paths and strings shorter than two characters
        /// give an empty string.
        /// </summary>
        public static string GetBootDriveLetter(string Path)
        {
            var result = ""; 
            if (Path.Length >= 2)
            {
                if (Path[1] == ':')
                {
                    result = Path.Substring(0, 1);
                }
            }
            return result;
        }
        /// <summary>
        /// Queries WMI for the logical disk holding the system folder and returns its
        /// VolumeSerialNumber as text; when the system folder has no drive letter, nothing is
        /// queried and the result is empty.
        /// </summary>
        public static string GetBootDriveSerialNo()
        {
            var sys32 = GetBootDirctory();
            var result = "";
            if (sys32.Length >= 2)
            {
                if (sys32[1] == ':')
                {
                    var bootDrive = GetBootDriveLetter(sys32);
                    var bootDriveLetter = bootDrive + ":";
                    ManagementObject disk = new ManagementObject(
                        $"win32_logicaldisk.deviceid=\"{bootDriveLetter}\"");
                    disk.Get();
                    result = disk["VolumeSerialNumber"].ToString();
                }
            }
            return result;
        }
        public static string GetMainBoardSerialNo()
        {
            // Takes the SerialNumber of the first Win32_BaseBoard instance only, because of the
            // break; no instances leave the result empty.
            ManagementClass mangnmt = new ManagementClass("Win32_BaseBoard");
            ManagementObjectCollection mcol = mangnmt.GetInstances();
            string result = "";
            foreach (ManagementObject strt in mcol)
            {
                result += strt.Properties["SerialNumber"].Value.ToString();
                break;
            }
            return result;
        }

        #endregion
        #region Noah Configurable Flag

        /// <summary>
        /// Each read queries the 32-bit registry view and converts the value with
        /// Convert.ToBoolean. A DWORD converts as nonzero true, a missing value (null) as false,
        /// and a failed lookup returns boxed false. A string must read True or False, otherwise the
        /// conversion throws.
        /// </summary>
        public static bool IsNoahConfigurable
        {
            get
            {
                _isNoahConfigurable = Convert.ToBoolean(Util.GetRegistryValue32(RegistryHive.LocalMachine, @"SOFTWARE\PRIVEVEX AB\Noah3", "IsNoahConfigurable"));
                return _isNoahConfigurable;
            }

            set
            {
                _isNoahConfigurable = value;
            }
        }


        #endregion
        #region Registry - Reader

        /// <summary>
        /// Uses the 32-bit registry view, so a 64-bit process reads the same keys a 32-bit process
        /// would. A missing value name returns null. A missing key or any other failure returns
        /// boxed false, so callers cannot tell a stored false from a failure.
        /// </summary>
        public static object GetRegistryValue32(RegistryHive hive, string baseKey, string key)
        {
            try
            {
                using (RegistryKey localMachineX86 = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32))
                {
                    using (RegistryKey localMachineX86NoahConfigurable = localMachineX86.OpenSubKey(baseKey))
                    {
                        return localMachineX86NoahConfigurable.GetValue(key);
                    }
                }
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Opens the subkey writable in the 32-bit view; the key must already exist, because a
        /// missing one leaves a null key whose SetValue call throws and the method returns false.
        /// SetValue picks the registry type from the value's .NET type.
        /// </summary>
        public static bool SetRegistryValue32(RegistryHive hive, string baseKey, string key, object val)
        {
            try
            {
                using (RegistryKey localMachineX86 = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32))
                {
                    using (RegistryKey localMachineX86NoahConfigurable = localMachineX86.OpenSubKey(baseKey, true))
                    {
                        localMachineX86NoahConfigurable.SetValue(key, val);
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }


        #endregion
        #region Noah API Version Check

        /// <summary>
        /// Get the Noah application version and a list of versions of WEBAPIs implemented on various Noah clients and servers.
        /// </summary>
        /// <param name="noahVersion">value from the AssemblyInformationalVersion attribute (AssemblyVersio)</param>
        /// <param name="webAPIVersions">List of application supported Web API versions</param>
        /// <param name="supportedWebAPIVersions">List of Web API versions this version of Noah by itself supports</param>
        public static void GetNoahAndWebAPIVersions(out string noahVersion, out List<string> webAPIVersions,
            out List<string> supportedWebAPIVersions)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var fvi = FileVersionInfo.GetVersionInfo(assembly.Location);

            var noahVersionIndTemp = fvi.FileMajorPart * 1000000 + fvi.FileMinorPart * 10000;
            noahVersion = "v" + noahVersionIndTemp + ": " + fvi.FileMajorPart + "." + fvi.FileMinorPart +
                          "." + fvi.FileBuildPart + "." + fvi.FilePrivatePart + fvi.ProductPrivatePart;
            // The static lists themselves are handed out, not copies, so a caller that adds to
            // them changes what every later caller receives.
            webAPIVersions = WebAPIVersions;
            supportedWebAPIVersions = NoahSupportedWEBAPIVersions;
        }

        public static void GetNoahVersion(out Int32 FileMajorPart, out Int32 FileMinorPart, out Int32 FileBuildPart,
            out Int32 FilePrivatePart, out string PatchVersion)
        {
            // Same version source as GetNoahAndWebAPIVersions; the patch part is the product
            // private number written as decimal text.
            var assembly = Assembly.GetExecutingAssembly();
            var fvi = FileVersionInfo.GetVersionInfo(assembly.Location);

            FileMajorPart = fvi.FileMajorPart;
            FileMinorPart = fvi.FileMinorPart;
            FileBuildPart = fvi.FileBuildPart;
            FilePrivatePart = fvi.FilePrivatePart;
            PatchVersion = fvi.ProductPrivatePart.ToString();
        }

        public static string GetNoah4InstallationPath()
        {
            // Registry.GetValue uses the current process's registry view, unlike
            // GetRegistryValue32, and returns null when the key is missing, which the path helpers
            // below pass on as null; a non-string value would fail the cast.
            var result = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\PRIVEVEX AB\\Noah4", "InstallationPath", null);
            return (string) result;
        }

        public static string GetSchemaFolderBase()
        {
            var installationPath = GetNoah4InstallationPath();
            if (installationPath != null)
            {
                // Plain concatenation with a trailing backslash, so callers can append a file name
                // directly.
                return installationPath + "\\Core\\Schema database\\";
            }

            return null;
        }

        public static string GetSystemUpdatePath()
        {
            var installationPath = GetNoah4InstallationPath();
            if (installationPath != null)
            {
                // The trailing backslash in the relative part is kept, so the result names a
                // folder.
                return Path.Combine(installationPath, @"Core\System updates\");
            }

            return null;
        }

        /// <summary>
        /// Checks whether Noah is being installed
        /// </summary>
        /// <returns>True if the installer has been started AND not successfully completed</returns>
        private static bool ValidateCaller()
        {
            // Returns true when the marker file is absent and false while it exists.
            return !File.Exists(InstallingFile);
        }
        #endregion

        #region TotalTime and ExtendedTime

        /// <summary>
        /// Minutes elapsed from a fixed reference date to local now, divided by a fixed constant,
        /// returned as a decimal string in the current culture. The value changes between calls.
        /// </summary>
        public static string GetTotalTime()
        {
            Decimal A, B, Rounded;
            TimeSpan A1;
            A1 = DateTime.Now - (new DateTime(2017, 3, 15));
            A = Convert.ToDecimal(A1.TotalMinutes);
            B = (Decimal)2331909 / 10000;
            Rounded = A / B;
            return Rounded.ToString();
        }
        public static string GetTotalTimeX()
        {
            Decimal A, B, Rounded;
            TimeSpan A1;
            A1 = DateTime.Now - (new DateTime(2017, 3, 15));
            A = Convert.ToDecimal(A1.TotalMinutes);
            B = (Decimal)2331909 / 10000;
            Rounded = (A / B);

            // Invariant culture guarantees a point as separator, so the split finds the fraction:
            // a ratio of 12.5 becomes -12.5 and the method returns 5. A whole ratio has no point
            // and returns an empty string.
            string x = (-Rounded).ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (x.Contains("."))
            {
                string[] parts = x.Split(new char[] { '.' });
                x = parts[1];
            }
            else
            {
                x = "";
            }

            return x;
        }


        public static string GetTotalTimeXx()
        {
            Decimal A, B, Rounded;
            TimeSpan A1;
            A1 = DateTime.Now - (new DateTime(2017, 3, 15));
            A = Convert.ToDecimal(A1.TotalMinutes);
            B = (Decimal)2331909 / 10000;
            Rounded = (A / B);

            string x = (-Rounded).ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (x.Contains("."))
            {
                string[] parts = x.Split(new char[] { '.' });
                x = parts[1];
            }
            else
            {
                x = "";
            }

            // Same fractional digits as GetTotalTimeX, written twice: a fraction of 5 gives 55.
            return x + x;
        }

        public static string GetExtendedTime()
        {
            Decimal A, B, Rounded;
            TimeSpan A1;
            A1 = DateTime.Now - (new DateTime(2017, 3, 15));
            A = Convert.ToDecimal(A1.TotalMinutes);
            B = (Decimal)2331909 / 10000;
            Rounded = (A / B);
            // Convert.ToInt64 on a decimal rounds to the nearest integer with ties to even, so a
            // ratio of 41.5 is counted as 42 before Formatter renders it.
            string count = Formatter.GetFormattedNumberTwo(Convert.ToInt64(Rounded));
            string currentYear = Formatter.GetFormattedBirthtimeUTC(DateTime.Now);
            currentYear = currentYear.Substring(0, 4);
            string s;
            // The result joins the first four characters of Formatter's UTC rendering of now, the
            // constant divisor rounded to an integer, and the formatted count, with no separators.
            s = currentYear + Convert.ToInt32(B).ToString() + count;
            return s;
        }

        public static string GetExtendedTimeX()
        {
            Decimal A, B, Rounded, k1, k2;
            TimeSpan A1;
            A1 = DateTime.Now - (new DateTime(2017, 3, 15));
            A = Convert.ToDecimal(A1.TotalMinutes);
            B = 2331909;
            // Splits the ratio into its integer part k1 and fraction k2.
            k1 = Math.Truncate(A / B);
            k2 = (A / B);
            k2 = k2 - k1;
            // The fraction is scaled to four digits and a constant offset minus the integer part
            // is added: a ratio of 0.25 gives 2500 plus 9973 minus 0, which is 12473, before
            // formatting.
            Rounded = k2 * 10000 + (9973 - k1);
            string count = Formatter.GetFormattedNumberFour(Convert.ToInt64(Rounded));
            string currentYear = Formatter.GetFormattedBirthtimeUTC(DateTime.Now);
            currentYear = currentYear.Substring(0, 4);
            string s;
            s = currentYear + Convert.ToInt32(B).ToString() + count;
            return s;
        }

        public static string GetExtendedTimeXx()
        {
            Decimal A, B, Rounded, k1, k2;
            TimeSpan A1;
            A1 = DateTime.Now - (new DateTime(2017, 3, 15));
            A = Convert.ToDecimal(A1.TotalMinutes);
            B = 2331909;
            k1 = Math.Truncate(A / B);
            k2 = (A / B);
            k2 = k2 - k1;
            // Here the integer part is added instead of subtracted from an offset: a ratio of 3.25
            // gives 2500 plus 3, which is 2503.
            Rounded = k2 * 10000 + k1;
            string count = Formatter.GetFormattedNumberFour(Convert.ToInt64(Rounded));
            string currentYear = Formatter.GetFormattedBirthtimeUTC(DateTime.Now);
            currentYear = currentYear.Substring(0, 4);
            string s;
            s = currentYear + Convert.ToInt32(B).ToString() + count;
            return s;
        }

        #endregion

        /// <summary>
        /// Null when the installation path is not in the registry; otherwise a folder path ending
        /// in a backslash.
        /// </summary>
        public static string GetNoahLicenseUpgradePath()
        {
            var installationPath = GetNoah4InstallationPath();
            if (installationPath == null)
            {
                return null;
            }

            return Path.Combine(installationPath, @"Core\licens\");
        }


        /// <summary>
        /// Deletes every file directly in the data Logs folder except those whose name exactly
        /// matches an omitFiles entry, case-sensitively; subfolders are untouched. Returns true
        /// only when the folder does not exist, and false after a normal cleanup.
        /// </summary>
        public static bool CleanLogDir(string[] omitFiles)
        {
            var result = false;
            var paths = new string[] { Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    @"Noah-Data\Logs")};
            if (paths != null)
            {
                foreach (var path in paths)
                {
                    if (Directory.Exists(path))
                    {
                        var logFiles = Directory.GetFiles(path);
                        foreach (var fsEntryInfo in logFiles)
                        {
                            var logFile = fsEntryInfo;
                            // GetFiles returns full paths that start with the folder path, so
                            // removing that prefix and its separator leaves the bare file name
                            // compared against omitFiles: with a.log omitted, a.log is kept but
                            // A.LOG is deleted.
                            var relFile = logFile.Substring(path.Length + 1);
                            if (omitFiles != null)
                            {
                                var omitLocal = omitFiles.ToList().Find(x => x == relFile);
                                if (omitLocal != null)
                                {
                                    continue;
                                }
                            }
                            File.Delete(logFile);
                        }
                    }
                    else
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Tries to bring service on its feet within a specified time slice.
        /// </summary>
        public static bool StartService(
            string serviceName, 
            int timeoutMilliseconds, 
            out bool wasRunning, 
            out System.ServiceProcess.ServiceControllerStatus serviceStatus)
        {
            // Starts the service only when it is not already Running, then waits up to the timeout
            // for Running. wasRunning and serviceStatus report the state before and after the
            // call. A timeout, a missing service or a state in which Start is refused throws, and
            // the exception is logged and returned as false, with the out values left at their
            // defaults.
            var result = false;
            wasRunning = false;
            serviceStatus = ServiceControllerStatus.Stopped;
            System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController(serviceName);
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                // Refresh makes Status reflect the service's current state rather than a value
                // cached by the controller.
                service.Refresh();
                wasRunning = (service.Status == ServiceControllerStatus.Running);
                if (service.Status != ServiceControllerStatus.Running)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                }
                serviceStatus = service.Status;
                result = true;
            }
            catch (Exception x)
            {
                Error.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "HandledException caught: exeption={0}", x);
                Error.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "Unable to start service, service name={0}, Win32 error code={1}", serviceName, Marshal.GetLastWin32Error());
                result = false;
            }

            return result;
        }
        public static bool StopService(
            string serviceName, 
            int timeoutMilliseconds, 
            out bool wasStopped, 
            out System.ServiceProcess.ServiceControllerStatus serviceStatus)
        {
            // Mirror of StartService for stopping. On success serviceStatus is the refreshed
            // Stopped status. If the service does not reach Stopped in time, WaitForStatus throws
            // and the method returns false.
            var result = false;
            wasStopped = false;
            serviceStatus = ServiceControllerStatus.Stopped;
            System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController(serviceName);
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                service.Refresh();
                wasStopped = (service.Status == ServiceControllerStatus.Stopped);
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
                serviceStatus = service.Status;
                result = true;
            }
            catch (Exception x)
            {
                Error.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "HandledException caught: exeption={0}", x);
                Error.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "Unable to stop service, service name={0}, Win32 error code={1}", serviceName, Marshal.GetLastWin32Error());
                result = false;
            }

            return result;
        }


        public static bool? IsMinWindows8() // returns null if unable to determine
        {
            // Returns null when GetVersionEx fails, true for an NT-platform version of 6.2 or
            // later, and false otherwise. On later Windows releases an unmanifested process is
            // told 6.2, which still passes this test.
            bool? result = false;

            Util.OSVERSIONINFO o;
            // GetVersionEx reads this size field to know which structure it was handed, so it must
            // be set before the call.
            o.dwOSVersionInfoSize = Marshal.SizeOf(typeof(Util.OSVERSIONINFO));
            o.dwMajorVersion = 0;
            o.dwMinorVersion = 0;
            o.dwBuildNumber = 0;
            o.dwPlatformId = 0;
            o.szCSDVersion = null;
            int iRet = GetVersionEx(ref o);
            if (iRet == 0)
            {
                result = null;
            }
            else
            {
                // Platform id 2 is the Win32 NT family; any other platform leaves the result
                // false.
                if (o.dwPlatformId == 2)
                {
                    if (o.dwMajorVersion > 6)
                    {
                        result = true;
                    } 
                    else if (o.dwMajorVersion == 6)
                    {
                        if (o.dwMinorVersion >= 2)
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }
        public static int getOSArchitectureLegacy()
        {
            string pa =
                System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            // PROCESSOR_ARCHITECTURE describes the current process, so a 32-bit process on 64-bit
            // Windows sees x86 and gets 32. A missing value also gives 32, and the first three
            // characters are compared ignoring case.
            return ((String.IsNullOrEmpty(pa) || String.Compare(pa, 0, "x86", 0, 3, true) == 0) ? 32 : 64);
        }

        /// <summary>
        /// Builds text such as Win 10.0(64bit, 8CPUs). Only the exact, case-sensitive value x86 is
        /// reported as 32bit; any other value, including a missing variable, lands in the default
        /// branch as 64bit.
        /// </summary>
        public static string OSVersionString()
        {
            var osVersion = System.Environment.OSVersion.Version;
            var platform = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            var result = "Win" + " "
                + osVersion.Major + "." 
                + osVersion.Minor;
            switch (platform)
            {
                case "x86":
                    result = result + "(32bit" + ", " + Environment.ProcessorCount + "CPUs)";
                    break;
                default: 
                    result = result + "(64bit" + ", " + Environment.ProcessorCount + "CPUs)";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lists only IPv4 addresses of this host, appended back to back with no separator after
        /// the LANIP label and followed by one space.
        /// </summary>
        private static string GetIPAddresses()
        {
            IPHostEntry host;
            string localIP = "?";
            host = Dns.GetHostEntry(Dns.GetHostName());

            localIP = "LANIP: ";
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = localIP + ip.ToString();
                }
            }
            localIP = localIP + " ";
            return localIP;
        }

        public static string[] GetSystemInfo(string SubSystemName)
        {
            string path;
            string copyright;
            string executingFileName;
            var t = Util.Get45PlusFromRegistry();

            FileInfo fileInfo = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            executingFileName = fileInfo.Name;
            path = fileInfo.FullName;
            AssemblyCopyrightAttribute copyrightAttribute =
                (AssemblyCopyrightAttribute)
                    AssemblyCopyrightAttribute.GetCustomAttribute(
                        System.Reflection.Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
            copyright = copyrightAttribute.Copyright;
            var pos = copyright.IndexOf("PRIVEVEX ");
            copyright = copyright.Substring(pos);
            pos = copyright.IndexOf("(All");
            copyright = copyright.Substring(0, pos - 1);

            int fileMajorPart, fileMinorPart, fileBuildPart, filePrivatePart;
            string patchVersion;
            Util.GetNoahVersion(out fileMajorPart, out fileMinorPart, out fileBuildPart, out filePrivatePart, out patchVersion);
            var noahVersion = new NoahVersion(fileMajorPart, fileMinorPart, fileBuildPart, filePrivatePart, patchVersion);

            var arr = new string[]
            {
                "Copyright információk",
                copyright,
                SubSystemName,
                "Végintézkedési rendszer verzió: " + noahVersion,
                "Futtatási környezet, telepítés hely: " + path + ", " + t,
                Util.OSVersionString() + ", " + Util.GetIPAddresses() + executingFileName + ", ÁrA-Sz.: " +
                Util.GetTotalTime(),
                "ÉrT-Sz.: " + Util.GetTotalTimeXx() + " " + Util.GetExtendedTime()
            };
            return arr;
        }

        public static string[] GetSystemInfo(string SubSystem, string AssemblyOrExePath)
        {
            string path;
            string copyright;
            string executingFileName;
            var t = Util.Get45PlusFromRegistry();

            FileInfo fileInfo = new FileInfo(AssemblyOrExePath);
            executingFileName = fileInfo.Name;
            path = fileInfo.FullName;
            AssemblyTitleAttribute titleAttribute =
                (AssemblyTitleAttribute)
                    AssemblyTitleAttribute.GetCustomAttribute(
                        System.Reflection.Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
            AssemblyCopyrightAttribute copyrightAttribute =
                (AssemblyCopyrightAttribute)
                    AssemblyCopyrightAttribute.GetCustomAttribute(
                        System.Reflection.Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
            copyright = copyrightAttribute.Copyright;
            var pos = copyright.IndexOf("PRIVEVEX ");
            copyright = copyright.Substring(pos);
            pos = copyright.IndexOf("(All");
            copyright = copyright.Substring(0, pos - 1);

            int fileMajorPart, fileMinorPart, fileBuildPart, filePrivatePart;
            string patchVersion;
            Util.GetNoahVersion(out fileMajorPart, out fileMinorPart, out fileBuildPart, out filePrivatePart, out patchVersion);
            var noahVersion = new NoahVersion(fileMajorPart, fileMinorPart, fileBuildPart, filePrivatePart, patchVersion);

            var arr = new string[]
            {titleAttribute.Title + ": Copyright információk", copyright, SubSystem, "Verzió: " + noahVersion,
                Util.OSVersionString() + ", " +
                Util.GetIPAddresses() + executingFileName + ", " + "Futtatási környezet, telepítés hely: " +
                path + ", " + t};
            return arr;
        }


        /// <summary>
        /// Checking the version using >= will enable forward compatibility.
        /// </summary>
        private static string Get45PlusFromRegistry()
        {
            // Reads the Release value under the .NET 4 Full setup key in the 32-bit view and maps
            // it through the published minimum release numbers, highest first, so the first
            // threshold met wins. Example: 394802 gives CLR:.NET Framework 4.6.2. Values below
            // every threshold keep the fallback text with the raw number, and a missing key or
            // value returns the second fallback message.
            string retValue = "";
            const string subkey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\";

            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey
                    (RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(subkey))
            {
                if (ndpKey != null && ndpKey.GetValue("Release") != null)
                {
                    // The value must be a DWORD, because a different registry type fails this
                    // unboxing cast.
                    var releaseKey = (int) ndpKey.GetValue("Release");
                    string vs = ".NET Framework Version Not Exists? releaseKey=" + releaseKey;
                    if (releaseKey >= 461808)
                        vs = ".NET Framework 4.7.2 or later";
                    else
                    if (releaseKey >= 461308)
                        vs = ".NET Framework 4.7.1";
                    else
                    if (releaseKey >= 460798)
                        vs = ".NET Framework 4.7";
                    else
                    if (releaseKey >= 394802)
                        vs = ".NET Framework 4.6.2";
                    else
                    if (releaseKey >= 394254)
                        vs = ".NET Framework 4.6.1";
                    else
                    if (releaseKey >= 393295)
                        vs = ".NET Framework 4.6";
                    else
                    if (releaseKey >= 379893)
                        vs = ".NET Framework 4.5.2";
                    else
                    if (releaseKey >= 378675)
                        vs = ".NET Framework 4.5.1";
                    else
                    if (releaseKey >= 378389)
                        vs = ".NET Framework 4.5";
                    retValue = "CLR:" + vs;
                }
                else
                {
                    retValue = "CLR Version 4.5 or later No 4.5 or later version detected";
                }
            }

            return retValue;
        }

        #region EncodeObjectXMLByteArray & DecodeObjectXMLByteArray

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] EncodeObjectXMLByteArray(object o)
        {
            // Serialises by the object's runtime type, so DecodeObjectXMLByteArray must be given
            // that same type to read the bytes back; a null argument throws on GetType.
            var serializer = new XmlSerializer(o.GetType());
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, o);
                return ms.ToArray();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static object DecodeObjectXMLByteArray(byte[] ba, Type ObjType)
        {
            // Prohibiting DTDs and clearing the resolver means a document with a DOCTYPE is
            // rejected with an exception and no external resource is fetched while parsing.
            var serializer = new XmlSerializer(ObjType);
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var ms = new MemoryStream(ba))
            using (var reader = XmlReader.Create(ms, settings))
            {
                return serializer.Deserialize(reader);
            }
        }


        #endregion


        public static string FormatDateTimeYMWHMS(DateTime dt)
        {
            // In a custom format string the slash and colon are replaced by the current culture's
            // date and time separators, so the output text varies with culture.
            return dt.ToString("yyyy/MM/dd HH:mm:ss");
        }


        public static void DumpLoadedDllsCurAppDomain(string calledFrom)
        {
            // Logs every loaded assembly's file location, counting dynamic assemblies separately
            // because they have no file location to read.
            var appd = AppDomain.CurrentDomain;
            var assemblies = appd.GetAssemblies();
            var dynamicAssemblyKinds = 0;
            var backSlash = '\\';
            Info.Write(RemotingHelper.LogCommon, 
                "DumpLoaded: calledFrom={0}, assemblies.Length={1}", 
                calledFrom, assemblies.Length);
            foreach (var assembly in assemblies)
            {
                // Checked before Location is read, since reading Location on a dynamic assembly
                // throws.
                if (assembly.IsDynamic)
                {
                    dynamicAssemblyKinds++;
                    continue;
                }

                var path = assembly.Location;
                var lastBackSlashAt = -1;
                if (path.Length > 0)
                {
                    lastBackSlashAt = path.LastIndexOf(backSlash);
                }
                // Assemblies with an empty Location, such as ones loaded from bytes, are neither
                // logged nor counted.
                if (lastBackSlashAt != -1)
                {
                    Info.Write(RemotingHelper.LogCommon, "DumpLoaded: {0}",
                        assembly.Location);
                }
            }
            Info.Write(RemotingHelper.LogCommon, "DumpLoaded: dynamicAssemblyKinds={0}", 
                dynamicAssemblyKinds);
        }

        #region NoahData

        /// <summary>
        /// Reads the integer after Key up to the next semicolon, trimming spaces, and removes the
        /// whole Key-value-semicolon pair from s so later searches cannot match inside it. Example:
        /// from ModuleID: 5;Timeout:30; it returns 5 and leaves Timeout:30;. A missing key returns
        /// null and leaves s unchanged; a value without a closing semicolon throws.
        /// </summary>
        private static int? GetNumber(
            ref string s, 
            string Key)
        {
            var result = (int?) null;

            var sLocal = s;
            int ix = sLocal.IndexOf(Key);
            if (ix != -1)
            {
                var c = sLocal.IndexOf(";", ix);
                result = Convert.ToInt32(s.Substring(ix + Key.Length, c - (ix + Key.Length)).Trim());
                sLocal = sLocal.Substring(0, ix) + sLocal.Substring(c + 1);
            }
            s = sLocal;

            return result;
        }

        /// <summary>
        /// Same extraction as GetNumber, parsed as a 64-bit integer.
        /// </summary>
        private static long? GetNumberLong(
            ref string s, 
            string Key)
        {
            var result = (long?) null;

            var sLocal = s;
            int ix = sLocal.IndexOf(Key);
            if (ix != -1)
            {
                var c = sLocal.IndexOf(";", ix);
                result = Convert.ToInt64(s.Substring(ix + Key.Length, c - (ix + Key.Length)).Trim());
                sLocal = sLocal.Substring(0, ix) + sLocal.Substring(c + 1);
            }
            s = sLocal;

            return result;
        }
        /// <summary>
        /// Flag reader: returns true when the single character right after Key is a minus sign,
        /// false for any other character, and null when Key is absent. The serialiser writes the
        /// flag as WriteTransactions:-;.
        /// </summary>
        private static bool? GetPrintValue(
            ref string s, 
            string Key)
        {
            const string pv = "-";

            var sLocal = s;
            var result = (bool?) null;
            var ix = sLocal.IndexOf(Key);
            if (ix != -1)
            {
                var c = sLocal.IndexOf(";", ix);
                var v = sLocal.Substring(ix + Key.Length, 1);
                result = Convert.ToString(v) == pv;
                sLocal = sLocal.Substring(0, ix)
                         + sLocal.Substring(ix + Key.Length)
                         + sLocal.Substring(c + 1);
            }
            s = sLocal;

            return result;
        }

        /// <summary>
        /// Returns the raw text between key and the next semicolon, untrimmed, and removes the pair
        /// from str; a missing key returns null, and key followed directly by a semicolon returns
        /// an empty string.
        /// </summary>
        private static string GetStringValue(
            ref string str, 
            string key)
        {
            var s = str;
            string result = null;
            int ix = s.IndexOf(key);
            if (ix != -1)
            {
                int c = s.IndexOf(";", ix);
                result = s.Substring(ix + key.Length, c - (ix + key.Length));
                s = s.Substring(0, ix) + s.Substring(c + 1);
            }
            str = s;
            return result;
        }

        #endregion


        /// <summary>
        /// Calls MakeCmdLineModuleAPI(CmdLineModuleAPI cmdLine).
        /// </summary>
        public static string MakeCmdLineBusinessAPI(CmdLineBusinessAPI cmdLine)
        {
            // Appends a BusinessType pair after the module pairs; the test compares against the
            // empty string only, so a null type still adds the key with an empty value.
            string command = MakeCmdLineModuleAPI(cmdLine);
            if (cmdLine.BusinessType != "")
            {
                command = command + "BusinessType:" + cmdLine.BusinessType + ";";
            }

            return command;
        }

        /// <summary>
        /// Parses through ParseCmdLineModuleAPI and copies each field into the business variant.
        /// When ModuleType or Timeout is missing, the process has already exited inside that call.
        /// </summary>
        public static CmdLineBusinessAPI ParseCmdLineBusinessAPI(string[] args)
        {
            CmdLineModuleAPI clm = ParseCmdLineModuleAPI(args);
            var result = new CmdLineBusinessAPI();
            result.BusinessType = clm.BusinessType;
            result.FunctionName = clm.FunctionName;
            result.ModuleID = clm.ModuleID;
            result.ModuleType = clm.ModuleType;
            result.ModuleURI = clm.ModuleURI;
            result.Timeout = clm.Timeout;
            result.WriteTransactions = clm.WriteTransactions;
            return result;
        }

        /// <summary>
        /// Builds the semicolon-terminated pairs that ParseCmdLineModuleAPI reads back. Example:
        /// FunctionName Login, ModuleType 3, ModuleID 7 and Timeout 30 give
        /// FunctionName:Login;ModuleID:7;ModuleType:3;Timeout:30;. Values must not contain a
        /// semicolon, because the parser ends each value at the first one.
        /// </summary>
        public static string MakeCmdLineModuleAPI(CmdLineModuleAPI cmdLine)
        {
            var result = "";

            result = "FunctionName:" + cmdLine.FunctionName + ";";
            // ModuleID is written only when ModuleType is nonzero, so a parser receiving type 0
            // gets a null ModuleID.
            if (cmdLine.ModuleType != 0)
            {
                result = result + "ModuleID:" + cmdLine.ModuleID + ";";
            }
            // Always written as the enum's integer value, because the parser treats a missing
            // ModuleType as fatal.
            result = result + "ModuleType:" + (int)cmdLine.ModuleType + ";";
            if (cmdLine.ModuleURI != "")
            {
                result = result + "ModuleURI:" + cmdLine.ModuleURI + ";";
            }
            if (cmdLine.Timeout != 0)
            {
                result = result + "Timeout:" + cmdLine.Timeout + ";";
            }
            if (cmdLine.WriteTransactions)
            {
                result = result + "WriteTransactions:-;";
            }

            return result;
        }

        /// <summary>
        /// Joins all arguments with no separator, so the shell's splitting does not matter, but
        /// spaces between unquoted arguments are lost. Each pair is cut out as it is read, so later
        /// keys are searched only in the remaining text.
        /// </summary>
        public static CmdLineModuleAPI ParseCmdLineModuleAPI(string[] args)
        {
            var moduleType15 = ModuleType.ModTypeUnknown;
            var cmdLineLoginServer = new CmdLineModuleAPI();
            var bigString = string.Join("", args);
            cmdLineLoginServer.FunctionName = Util.GetStringValue(ref bigString, "FunctionName:");
            cmdLineLoginServer.ModuleID = Util.GetNumber(ref bigString, "ModuleID:");

            var mn15 = Util.GetNumber(ref bigString, "ModuleType:");
            if (mn15 != null)
            {
                moduleType15 = (ModuleType)mn15;
            }
            else
            {
                // A missing ModuleType ends the whole process with exit code 14; Environment.Exit
                // does not return, so the following return is never reached.
                Environment.Exit(14);
                return null;
            }
            cmdLineLoginServer.ModuleType = moduleType15;
            cmdLineLoginServer.ModuleURI = Util.GetStringValue(ref bigString, "ModuleURI:");

            cmdLineLoginServer.Timeout = Util.GetNumber(ref bigString, "Timeout:");
            if (cmdLineLoginServer.Timeout == null)
            {
                // A missing Timeout likewise ends the process, with exit code 15; FunctionName,
                // ModuleID, ModuleURI and BusinessType may instead stay null.
                Environment.Exit(15);
                return null;
            }
            // Only an explicit minus-sign flag sets WriteTransactions; an absent key gives null,
            // which compares unequal to true.
            cmdLineLoginServer.WriteTransactions = Util.GetPrintValue(ref bigString, "WriteTransactions:") == true;
            cmdLineLoginServer.BusinessType = Util.GetStringValue(ref bigString, "BusinessType:");
            return cmdLineLoginServer;
        }


        #region Backup

        /// <summary>
        /// Backup-filename numbers are in range [1, 999]. 0 and negative values 
        /// may be used in the future.
        /// </summary>
        /// <param name="Files">The backup files found in the archive directory.</param>
        /// <param name="Zip">Whether the backup files are compressed.</param>
        /// <returns>The number following the highest number in use.</returns>
        private static int GetNextNumber(string[] Files, bool Zip)
        {
            // Reads the backup number after the last dot of each name without its final extension.
            // A zipped backup data.xml.007.gz yields 007; an unzipped data.xml.-007.xml yields
            // -007, which TrimStart turns into 007. The result is the highest number found plus
            // one, so an empty folder, or the empty-string entry, which has no dot, gives 1.
            var maxNumber = 0;
            foreach (var file in Files)
            {
                var name = System.IO.Path.GetFileNameWithoutExtension(file);
                var dot = name.LastIndexOf('.');
                if (dot == -1)
                {
                    continue;
                }
                int number;
                if (int.TryParse(name.Substring(dot + 1).TrimStart('-'), out number) && number > maxNumber)
                {
                    maxNumber = number;
                }
            }

            return maxNumber + 1;
        }


        private static bool NotZip(string s)
        {
            // Case-sensitive suffix test against ZipExt, so a file ending in .GZ counts as
            // unzipped.
            return (s.EndsWith(Util.ZipExt) == false);
        }


        /// <summary>
        /// Derives the archive folder by replacing the file's extension with RelativeOutPath:
        /// data.xml with _backup gives a sibling folder named data_backup. The folder is created,
        /// the existing backups of the requested kind are listed into Files for later cleanup, and
        /// the full path for the next numbered backup is returned.
        /// </summary>
        private static string GetBackupFile(
            string RelativeOutPath, 
            string FileToBackup,
            bool Zip,
            int Generations, 
            out string[] Files)
        {
            var FileInfo = new System.IO.FileInfo(FileToBackup);
            var Ext = FileInfo.Extension;
            string ArchivePath = FileToBackup.Substring(0, FileToBackup.Length - Ext.Length)
                                 + RelativeOutPath;
            Info.Write(RemotingHelper.LogCommon, 
                RemotingHelper.LogCommon_Method, 
                "Backup/mirror dir: " + ArchivePath);
            // The archive folder is created when missing, so the listing below finds it.
            System.IO.Directory.CreateDirectory(ArchivePath);
            if (Zip)
            {
                Files = System.IO.Directory.GetFiles(ArchivePath, "*" + Util.ZipExt);
            }
            else
            {
                var nonZipFiles = new List<string>();
                Files = System.IO.Directory.GetFiles(ArchivePath);
                for (var i = 0; i < Files.Length; i++)
                {
                    var s = Files[i];
                    if (Util.NotZip(s))
                    {
                        nonZipFiles.Add(s);
                    }
                }
                if (nonZipFiles.Count > 0)
                {
                    Files = nonZipFiles.ToArray();
                }
                else
                {
                    // An empty-string entry keeps Files non-empty when no unzipped backups exist;
                    // GetNextNumber ignores it because it has no dot.
                    Files = new[] { "" };
                }
            }
            var FileName = FileInfo.Name;
            var FileXName = FileName + ".";
            var Number = Util.GetNextNumber(Files, Zip);
            if (Number < 0)
            {
                Number = -Number;
                if (Zip)
                {
                    FileName = FileXName + Number.ToString("D3") + Util.ZipExt;
                }
                else
                {
                    FileName = FileXName + Number.ToString("D3") + "-" + Ext;
                }
            }
            else
            if (Number > 0)
            {
                if (Zip)
                {
                    // Zipped names keep the full original name and add a three-digit number and
                    // ZipExt: backup 4 of data.xml becomes data.xml.004.gz.
                    FileName = FileXName + Number.ToString("D3") + Util.ZipExt;
                }
                else
                {
                    // Unzipped names put a minus sign before the number and repeat the original
                    // extension, so backup 4 of data.xml becomes data.xml.-004.xml and still opens
                    // by its extension.
                    FileName = FileXName + "-" + Number.ToString("D3") + Ext;
                }
            }
            return System.IO.Path.Combine(ArchivePath, FileName);
        }


        /// <summary>
        /// Writes a single-file gzip archive of SrcFile; File.Create replaces any file already at
        /// ArchivePath.
        /// </summary>
        private static void MakeZipFile(string SrcFile, string ArchivePath)
        {
            using (System.IO.FileStream SourceFile =
                System.IO.File.OpenRead(SrcFile))
            {
                using (System.IO.FileStream stream =
                    System.IO.File.Create(ArchivePath))
                {
                    using (var outStream =
                        new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Compress))
                    {
                        SourceFile.CopyTo(outStream);
                        Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "Backup/compress: SrcFile=" + SrcFile + ", ArchivePath=" + ArchivePath);
                    }
                }
            }
        }


        /// <summary>
        /// Runs only when a positive generation count is exceeded, the new backup counted: Files was
        /// listed before it was written, so the newest Generations - 1 of them stay beside it.
        /// Generations of zero or less keep every backup.
        /// </summary>
        private static void DeleteFiles(string[] Files, int Generations)
        {
            if (Generations > 0 && Files.Length >= Generations)
            {
                // Names are sorted descending, so zero-padded numbers sort newest first, and the
                // Generations-th newest becomes the cut-off. Example: Generations 3 with backups
                // 001 to 005 makes 003 the cut-off; 001, 002 and 003 are deleted, leaving 004, 005
                // and the new 006, three in all.
                var Candidate = Files.OrderByDescending(f => f).ElementAt(Generations - 1);
                foreach (var FileToDelete in Files)
                {
                    // A file is deleted unless it compares as later than the cut-off; a failed
                    // delete is logged and the loop moves on to the next file.
                    if (String.Compare(FileToDelete, Candidate) != 1)
                    {
                        try
                        {
                            Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, "Backup/cleanup: Deleting, FileToDelete=" + FileToDelete);
                            System.IO.File.Delete(FileToDelete);
                        }
                        catch (Exception x)
                        {
                            Error.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method,
                                "HandledException caught: exeption={0}", 
                                x);
                            Error.Write(RemotingHelper.LogCommon, 
                                "Backup/cleanup: Unable to delete, FileToDelete=" + FileToDelete);
                        }
                    }
                    else
                    {
                        Info.Write(RemotingHelper.LogCommon, "Backup/cleanup: Ignore due to too recent file backup, FileToDelete=" + FileToDelete);
                    }
                }
            }
        }

        /// <summary>
        /// Requires a non-empty RelativeOutPath with no trailing backslash, because GetBackupFile
        /// appends it directly to the file path without its extension; a null value throws on
        /// EndsWith.
        /// </summary>
        private static void ChechArguments(
            string RelativeOutPath, 
            int Generations)
        {
            var validArg = ((RelativeOutPath.EndsWith("\\") == false) &&
                            (RelativeOutPath.Length > 0));
            #region Assert
            AssertX.IsTrue(validArg, RemotingHelper.LogCommon,
                RemotingHelper.LogCommon_Method,
                29,
                "string RelativeOutPath, int? Generations");
            #endregion
        }

        #endregion
        #region Backup

        /// <summary>
        /// The Noah-Data folder, ending in a backslash. BackupFile no longer cuts it off the path it
        /// is given, because its caller's file lies outside this folder.
        /// </summary>
        private static string BasePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Noah-Data\";
        /// <summary>
        /// Serves both as the search pattern and as the name suffix, so changing it stops existing
        /// backups from being found or pruned.
        /// </summary>
        private static string ZipExt = ".gz"; // note: no trimming of the Ext as for instance a.gz deliliter must ensure gz is part of the extension
        
        /// <summary>
        /// Returns the last write time of the highest-numbered zipped backup, under the same mutex
        /// as BackupFile. The archive folder must already exist, because Directory.GetFiles throws
        /// otherwise. With no backups the computed number is 0, and GetLastWriteTime on the missing
        /// file returns its fixed placeholder time instead of throwing.
        /// </summary>
        public static DateTime BackupLastDateTime(
            string FileToBackup, 
            string RelativeOutPath, 
            bool Zip,
            String MutexName)
        {
            Util.SetMuxAccessRulesToEveryone(
                MutexName,
                MutexRights.FullControl,
                AccessControlType.Allow);
            var mutexread = new Mutex(false, MutexName);
            // WaitOne has no timeout, so this blocks until the other holder releases; if that
            // holder ended without releasing, WaitOne throws AbandonedMutexException.
            mutexread.WaitOne();

            try
            {
                var FileInfo = new System.IO.FileInfo(FileToBackup);
                var Ext = FileInfo.Extension;
                string ArchivePath = FileToBackup.Substring(0, FileToBackup.Length - Ext.Length)
                                     + RelativeOutPath;
                Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method, 
                    "Backup/mirror dir: " + ArchivePath);
                string[] Files;
                if (Zip)
                {
                    Files = System.IO.Directory.GetFiles(ArchivePath, "*" + Util.ZipExt);
                }
                else
                {
                    var nonZipFiles = new List<string>();
                    Files = System.IO.Directory.GetFiles(ArchivePath);
                    for (var i = 0; i < Files.Length; i++)
                    {
                        var s = Files[i];
                        if (Util.NotZip(s))
                        {
                            nonZipFiles.Add(s);
                        }
                    }
                    if (nonZipFiles.Count > 0)
                    {
                        Files = nonZipFiles.ToArray();
                    }
                    else
                    {
                        Files = new[] {""};
                    }
                }
                var FileName = FileInfo.Name;
                var FileXName = FileName + ".";
                var NumberLatest = Util.GetNextNumber(Files, Zip) - 1;
                FileName = FileXName + NumberLatest.ToString("D3") + Util.ZipExt;
                var theFile = System.IO.Path.Combine(ArchivePath, FileName);
                return File.GetLastWriteTime(theFile);
            }
            finally
            {
                // Released in finally so a failed lookup does not leave the mutex owned;
                // ReleaseMutex must run on the same thread that waited.
                mutexread.ReleaseMutex();
                mutexread.Close();
            }
        }
        /// <summary>
        /// Serialises backups of one file across processes through the named mutex. The order is
        /// fixed: the archive listing is taken before the new copy is written, so the cleanup pass
        /// at the end only ever sees older generations.
        /// </summary>
        public static void BackupFile(
            string FileToBackup, 
            string RelativeOutPath, 
            int Generations, 
            bool Zip,
            String MutexName)
        {
            #region Assert
            // The file to back up must exist before the mutex is touched.
            AssertX.IsFileExists(FileToBackup, RemotingHelper.LogCommon,
                RemotingHelper.LogCommon_Method, 27, "string FileToBackup");
            #endregion
            // The ACL step runs before this method opens its own handle, so it precedes every use
            // of the mutex in this method.
            Util.SetMuxAccessRulesToEveryone(
                MutexName,
                MutexRights.FullControl,
                AccessControlType.Allow);

            var mutex = new Mutex(false, MutexName);
            mutex.WaitOne();

            try
            {
                // Checked inside the try, so the finally still releases the mutex if the check
                // throws.
                Util.ChechArguments(RelativeOutPath, Generations);
                Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method,
                    "Backup/enter: FileToBackup=" + FileToBackup + ", RelativeOutPath=" + RelativeOutPath +
                    ", Generations=" + Generations);
                var Files = new string[0];
                var ArchivePath = Util.GetBackupFile(RelativeOutPath, FileToBackup,
                    Zip, Generations, out Files);
                Info.Write(RemotingHelper.LogCommon, RemotingHelper.LogCommon_Method,
                    "Backup/useArchivePath={0}", ArchivePath);
                // File.Copy does not overwrite, so it relies on GetBackupFile always producing a
                // new, higher number.
                if (Zip)
                    Util.MakeZipFile(FileToBackup, ArchivePath);
                else
                    File.Copy(FileToBackup, ArchivePath);
                // Cleanup uses the listing taken before the new copy was written, so the new
                // backup is never a deletion candidate.
                Util.DeleteFiles(Files, Generations);
            }
            finally
            {
                mutex.ReleaseMutex();
                mutex.Close();
            }
        }

        #endregion

        #region Dynamic object resolution

        /// <devdoc>
        /// Creates an instance of the interface type.
        /// </devdoc>
        /// <internalonly/>
        public static object CreateInstanceFromInterface(
            Type interfaceType, 
            string assemblyName,
            AppDomain appDomain,
            string typeFullname)
        {
            // Loads the assembly by name into the current domain and scans its types for one
            // assignable to interfaceType other than the interface itself. Once one is found, it
            // creates typeFullname in the given domain if that name is among the exported types.
            // Returns null when no match exists; GetTypes can throw if any type fails to load.
            object obj = null;
            String typeName = typeFullname;
            Assembly assembly = Assembly.Load(assemblyName);
            var allTypes = interfaceType;

            foreach (Type type in assembly.GetTypes())
            {
                if ((type != allTypes) && (allTypes.IsAssignableFrom(type)))
                {
                    foreach (var entryType in assembly.GetExportedTypes())
                    {
                        if (entryType.FullName.Equals(typeName))
                        {
                            obj = appDomain.CreateInstanceAndUnwrap(assemblyName, typeFullname);
                            return obj;
                        }
                    }
                }
            }

            return obj;
        }
        #endregion

        /// <summary>
        /// Base64 encodes a string.
        /// </summary>
        /// <param name="plainText">The text to encode.</param>
        /// <returns>A base64 classification of the plain text from System.Convert.ToBase64String(byte[])</returns>
        /// <exception cref="System.ArgumentNullException">
        ///  for System.Convert ArgumentNullException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Base64Encode(string plainText)
        {
            // UTF-8 encodes the text and then Base64 encodes the bytes, so Hi becomes SGk=.
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
        /// <summary>
        /// Base64 decodes a string.
        /// </summary>
        /// <param name="base64EncodedData">BASE64 data to decode.</param>
        /// <returns>The plain text (UTF8 encoded) from Base64 decoding.</returns>
        /// <exception cref="System.ArgumentNullException">
        ///  for System.Convert ArgumentNullException
        /// </exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Base64Decode(string base64EncodedData)
        {
            // Input that is not valid Base64 throws FormatException; decoded bytes that are not
            // valid UTF-8 become replacement characters rather than an error.
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// Returns the Noah version ID number in format 1.2.3.4
        ///
        /// where "1" is the Base number, "2" is the Major Release or Build Release number,
        /// "3" is the Minor Increment, and "4" is the Minor Private Increment.
        /// </summary>
        [System.Serializable]
        public class NoahVersion
        {
            /// <summary>
            /// The Base number if using a 1.2.3.4 version ID.
            /// </summary>
            [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int fileMajorPart;

            /// <summary>
            /// The Major Release or Build Release number used if using a 1.2.3.4 version ID.
            /// </summary>
            [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int fileMinorPart;

            /// <summary>
            /// The Minor Increment number used if using a 1.2.3.4 version ID.
            /// </summary>
            [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int fileBuildPart;

            /// <summary>
            /// The Minor Private Increment number used if using a 1.2.3.4 version ID.
            /// </summary>
            [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private int filePrivatePart;

            /// <summary>
            /// Description of PatchVersion.
            /// </summary>
            [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string patchVersion;

            /// <summary>
            /// Initializes a new instance of the NoahVersion class with default 
            /// values.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public NoahVersion()
            {
            }

            /// <summary>
            /// Initializes a new instance of the NoahVersion class with 
            /// specified values.
            /// </summary>
            /// <param name="fileMajorPart">The Base number.</param>
            /// <param name="fileMinorPart">The Major Release or Build Release number.</param>
            /// <param name="fileBuildPart">The Minor Increment number.</param>
            /// <param name="filePrivatePart">The Minor Private Increment number.</param>
            /// <param name="patchVersion">The Patch Version.</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public NoahVersion(int fileMajorPart, int fileMinorPart, int fileBuildPart, int filePrivatePart, string patchVersion)
            {
                // Every value goes through SetVersionValues and the private setters; no public
                // member changes a version after construction, while the parameterless constructor
                // leaves zeros and a null patch.
                this.SetVersionValues(fileMajorPart, fileMinorPart, fileBuildPart, filePrivatePart, patchVersion);
            }

            /// <summary>
            /// Gets the Base number if using a 1.2.3.4 version ID.
            /// </summary>
            public int FileMajorPart
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                 get
                {
                    return this.fileMajorPart;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set
                {
                    this.fileMajorPart = value;
                }
            }

            /// <summary>
            /// Gets the Major Release or Build Release number used if using a 1.2.3.4 version ID.
            /// </summary>
            public int FileMinorPart
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                 get
                {
                    return this.fileMinorPart;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set
                {
                    this.fileMinorPart = value;
                }
            }

            /// <summary>
            /// Gets the Minor Increment number used if using a 1.2.3.4 version ID.
            /// </summary>
            public int FileBuildPart
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                 get
                {
                    return this.fileBuildPart;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set
                {
                    this.fileBuildPart = value;
                }
            }

            /// <summary>
            /// Gets the Minor Private Increment number used if using a 1.2.3.4 version ID.
            /// </summary>
            public int FilePrivatePart
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                 get
                {
                    return this.filePrivatePart;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set
                {
                    this.filePrivatePart = value;
                }
            }

            /// <summary>
            /// Gets The Patch Version.
            /// </summary>
            public string PatchVersion
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                 get
                {
                    return this.patchVersion;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                private set
                {
                    this.patchVersion = value;
                }
            }

            #region ToString()
            /// <devdoc>
            /// Prints a version ID number in the format 1.4.3.2A
            /// </devdoc>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}{4}", this.FileMajorPart, this.FileMinorPart, this.FileBuildPart, this.FilePrivatePart, this.PatchVersion);
            }
            #endregion

            /// <summary>
            /// Set the values to display of a currently installed Noah instance.
            /// </summary>
            /// <param name="fileMajorPart">The Base number.</param>
            /// <param name="fileMinorPart">The Major Release or Build Release number.</param>
            /// <param name="fileBuildPart">The Minor Increment number.</param>
            /// <param name="filePrivatePart">The Minor Private Increment number.</param>
            /// <param name="patchVersion">The Patch Version.</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void SetVersionValues(int fileMajorPart, int fileMinorPart, int fileBuildPart, int filePrivatePart, string patchVersion)
            {
                // Assigns through the private setters, so any check later added to a setter also
                // applies during construction.
                this.FileMajorPart = fileMajorPart;
                this.FileMinorPart = fileMinorPart;
                this.FileBuildPart = fileBuildPart;
                this.FilePrivatePart = filePrivatePart;
                this.PatchVersion = patchVersion;
            }
        }
    }
}
