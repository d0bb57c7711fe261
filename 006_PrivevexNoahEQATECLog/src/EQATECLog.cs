/*
 * Records product usage, feature counts and exceptions through the EQATEC analytics monitor.
 * Monitor data goes to one binary file per collector type, and throttling state goes to a shared
 * XML settings file, both under the common application data folder. An EQATECLog instance wraps
 * one started monitor. Its installation ID is either a license number passed in by the caller or a
 * GUID kept in the settings file, and Dispose stops the monitor. Static helpers such as GenericLog
 * and MonthlyLog take a machine-wide named mutex, wait up to ten seconds, then create a
 * short-lived instance, track one item and dispose it. License number and type known in this
 * process sit in static fields guarded by LicenseLocker, and EQATECLogGUI holds one long-lived
 * instance for the GUI processes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using System.IO;
using EQATEC.Analytics.Monitor;
using System.Threading;
using System.Security.Principal;
using System.Security.AccessControl;
using Privevex.Utility;
using PRIVEVEX.Noah.CommonUtil;


namespace Privevex.Noah.EQATECLog
{
	/// <summary>
	/// Storage interface given to the monitor, keeping its state in one file per instance; the
	/// productID argument of Load and Save is ignored.
	/// </summary>
	class Storage : IStorage
	{
		private string FilePath;
		/// <summary>
		/// Per-instance lock, so it only serializes Load and Save calls made on the same Storage
		/// object.
		/// </summary>
		private object Locker = new object();

		public Storage(string Path)
		{
			this.FilePath = Path;
		}

		/// <summary>
		/// OpenOrCreate means a missing file is created empty and an empty array is returned rather
		/// than an error. Any exception, including a file longer than int.MaxValue bytes, is logged
		/// and returns null.
		/// </summary>
		public byte[] Load(string productID)
		{
			try
			{
				lock (Locker)
				{
					using (FileStream fs = new FileStream(FilePath, FileMode.OpenOrCreate))
					using (BinaryReader reader = new BinaryReader(fs))
						return reader.ReadBytes((int)reader.BaseStream.Length);
				}
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("Storage.Load: Exception caught: {0}", e);
				return null;
			}
		}

		/// <summary>
		/// A null payload is dropped, so the existing file keeps its previous contents.
		/// </summary>
		public void Save(string productID, byte[] data)
		{
			if (data == null)
				return;

			try
			{
				lock (Locker)
				{
					// FileMode.Create truncates, so each save replaces the whole file with the new
					// bytes; failures are logged and swallowed.
					using (FileStream fs = new FileStream(FilePath, FileMode.Create))
					using (BinaryWriter writer = new BinaryWriter(fs))
						if (data != null)
							writer.Write(data);
				}
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("Storage.Save: Exception caught: {0}", e);
			}
		}

	}

	/// <summary>
	/// Feature identifiers; FeatureLogToString turns each underscore into a dot to form the tracked
	/// name, and MakeKey groups server features by the text before the first underscore.
	/// </summary>
	public enum DataCollectorFeatureLog
	{
		Help_NoahHelp,
		Help_OnlineSupport,
		Help_AboutNoah,
		Help_CheckForUpdates,
		Print_SingleGraph,
		Print_LeftAndRightGraph,
		Print_SpeechGraphTable,
		Search_Advanced_PersonalData,
		Search_Advanced_AddressData,
		Search_Advanced_UserActivity,
		Search_Advanced_PatientActivity,
		Search_Advanced_Devices,
		Search_Advanced_HearingLoss,
		Search_Advanced_Multiple,
		Import_nhax,
		Import_nha,
		Import_csv,
		Import_xml,
		Export_nhax,
		Export_nha,
		Export_csv,
		Export_xml,
		Patient_Advanced,
		Patient_Advanced_Configure,
		View_Mixed,
		View_List,
		View_Detail,
		RestartServices_ClientService,
		PatientNumber_Manual,
		PatientNumber_Automatic,
		Softwareupdate_Enabled,
		Softwareupdate_Disabled,
		HIPAALog_Enabled,
		HIPAALog_Disabled,
		BackupSettings_Disabled,
		BackupSettings_EnabledDaily,
		BackupSettings_EnabledWeekly,
		BackupSettings_EnabledTimeUndefined,
		UserLevel_Administrator,
		UserLevel_Level1,
		UserLevel_Level2,
		Modules,
		Database_MSSQLServer,
		Database_MSSQLCE,

	}

	/// <summary>
	/// Selects the product key, the installation ID source and the storage subfolder in the
	/// EQATECLog constructor; only ServerLicense uses LicenseProductKey and a caller-supplied ID.
	/// </summary>
	public enum DataCollectorType
	{
		ServerLicense,
		Server,
		BusinessGUI,
		PatientGUI,
		InternalUsage,
	}


	public class EQATECLog : IDisposable
	{
		/// <summary>
		/// Minimum gap used by both UpdateLogTime and FeatureServerLog before a throttled entry is
		/// tracked again.
		/// </summary>
		private const int DaysBetweenLogs = 30;

		/// <summary>
		/// Named mutex shared by every static logging helper; the Global prefix makes it visible
		/// across sessions.
		/// </summary>
		private static readonly string MutexName = @"Global\PRIVEVEX_NOAH_EQATEC_GlobalLock";
		private static readonly string ProductKey = @"YOUR_EQATEC_PRODUCT_KEY";
		private static readonly string LicenseProductKey = @"YOUR_EQATEC_LICENSE_PRODUCT_KEY";
		private static readonly string SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"PRIVEVEX\Noah\ConfigFiles");
		private static readonly string SettingsFilePath = Path.Combine(SettingsPath, @"LoggingSettings.xml");
		/// <summary>
		/// Separate name handed to SettingsCollection for locking the settings file.
		/// </summary>
		private static readonly string SettingsMutexName = @"Global\PRIVEVEX_NOAH_EQATECStorage_GlobalLock";
		/// <summary>
		/// Current layout of the settings file; UpdateRepositoryVersionNo upgrades older layouts to
		/// this number.
		/// </summary>
		private static int RepositoryVersion = 2;
		private static readonly string Repository = "EQATEC";
		private static readonly string VersionKey = Repository + @"\Version";
		private static readonly string GUIDKey = Repository + @"\GUID";
		private static readonly string WSIMaxConcurrentUsersKey = Repository + @"\WSIMaxConcurrentUsers";
		private static readonly string WSINextLogDateKey = Repository + @"\WSIMaxNextLogDate";
		private static readonly string LoggingEnabledKey = Repository + @"\LoggingEnabled";

		// Old repository constants 
		private static readonly string WSILastLogDateTimeKeyOldVer1 = Repository + @"\WSILastLogDateTime";
		private static readonly string WSIMaxConcurrentUsersKeyOldVer1 = Repository + @"\WSIMaxConcurrentUsers";
		private static readonly string WSILicenseNoKeyOldVer1 = Repository + @"\WSILicenseNo";


		/// <summary>
		/// Read from the settings only in the static constructor, so later EnableLogging calls do
		/// not change it in a running process.
		/// </summary>
		private static bool LoggingEnabled = true;
		private static int NoahLicenseNo;
		private static long NoahLicenseType;
		/// <summary>
		/// Set when a quarterly WSI report was due before the Noah license number was known;
		/// LicenseLog sends the pending report and clears the flag.
		/// </summary>
		private static bool MustCallLogWSILog = false;
		private static object LicenseLocker = new Object();
		/// <summary>
		/// Server features queued by GenericServerLog while the license type is still 0; LicenseLog
		/// drains and replaces the list.
		/// </summary>
		private static List<DataCollectorFeatureLog> ServerFeatureLogs = new List<DataCollectorFeatureLog>();

		/// <summary>
		/// Loads the enabled flag once per process. A missing key is written as true, and on any
		/// failure the field keeps its initializer value true.
		/// </summary>
		static EQATECLog()
		{
			try
			{
				LoggingEnabled = (bool)GetSetting(GetSettingsCollection(), LoggingEnabledKey, true);
			}
			catch (Exception)
			{
				Log.log.ErrorFormat("EQATECLog.EQATECLog: Failed to retrieve key {0}", LoggingEnabledKey);
			}
		}

		/// <summary>
		/// Deleting an absent key is only logged at debug level, so upgrades can run on files that
		/// never had the old keys.
		/// </summary>
		private static void RemoveKey(SettingsCollection sc, string Key)
		{
			if (sc.KeyExists(Key))
			{
				sc.Remove(Key);
				if (Log.log.IsDebugEnabled) Log.log.DebugFormat("EQATECLog.RemoveKey: Key {0} removed", Key);
			}
			else
			{
				if (Log.log.IsDebugEnabled) Log.log.DebugFormat("EQATECLog.RemoveKey: Key {0} didn't exist (this is not an error)", Key);
			}
		}

		/// <summary>
		/// Steps the stored version up to RepositoryVersion and saves only if a step changed
		/// anything. A missing version key is first written as 2, so nothing happens. A file at
		/// version 1 removes the old keys, then the loop stops at 2 and saves 2. A file at version
		/// 0 logs an error, then upgrades as version 1.
		/// </summary>
		private static void UpdateRepositoryVersionNo(SettingsCollection sc)
		{
			bool Changed = false;

			int Version = (int)GetSetting(sc, VersionKey, RepositoryVersion);

			do
			{
				switch (Version)
				{
					case 1:
						RemoveKey(sc, WSILastLogDateTimeKeyOldVer1);
						RemoveKey(sc, WSIMaxConcurrentUsersKeyOldVer1);
						RemoveKey(sc, WSILicenseNoKeyOldVer1);
						Changed = true;
						break;
					case 2:
						// In version 2 the key LoggingEnabled is added. This key will be added for each version of datacollection component.
						// This case is not nessesary here since the key is added if never before existing.
						break;
					default:
						Log.log.ErrorFormat("EQATECLog.UpdateRepositoryVersionNo: Internal error Version {0} is greater than RepositoryVersion {1}", Version, RepositoryVersion);
						break;
				}
			} while ((++Version) < RepositoryVersion);

			if (Changed)
			{
				sc[VersionKey] = RepositoryVersion;
				sc.Save();
			}
		}

		/// <summary>
		/// Every settings read goes through here, so the version upgrade has run before any key is
		/// used.
		/// </summary>
		private static SettingsCollection GetSettingsCollection()
		{
			SettingsCollection Settings = new SettingsCollection(SettingsFilePath, SettingsMutexName);
			UpdateRepositoryVersionNo(Settings);
			return Settings;
		}

		/// <summary>
		/// A missing key is stored with the default and saved immediately, so the first read also
		/// persists the value. Errors are logged and rethrown to the caller.
		/// </summary>
		private static object GetSetting(SettingsCollection sc, string Key, object DefaultValue)
		{
			try
			{
				if (!sc.KeyExists(Key))
					SetSetting(sc, Key, DefaultValue, true);

				return sc[Key];
			}
			catch (Exception)
			{
				Log.log.ErrorFormat("EQATECLog.GetSetting: Failed to get key {0}", Key);
				throw;
			}
		}

		private static void SetSetting(SettingsCollection Settings, string Key, object o, bool Save)
		{
			try
			{
				Settings[Key] = o;
				if (Save) Settings.Save();
			}
			catch (Exception)
			{
				Log.log.ErrorFormat("EQATECLog.SetSetting: Failed to set key {0}, to value {1}", Key, o);
				throw;
			}
		}

		/// <summary>
		/// Returns the persisted installation GUID, creating and saving a new random one on first
		/// use so all later instances on this machine report the same ID.
		/// </summary>
		private string GetInstallationID(SettingsCollection sc)
		{
            string Key = GUIDKey;
			// We pass always null from "ExceptionLogEx" and "SystemInfLog" functions 
			if (sc == null) 
				sc = GetSettingsCollection();

            if (sc.KeyExists(Key))
            {
                return (string)sc[Key];
            }
            else
            {
                // If don't exists, generate new GUID.
                return (string)GetSetting(sc, Key, Guid.NewGuid().ToString());
            }
		}

		private bool Disposed = false;
		/// <summary>
		/// Stays null if the constructor fails, in which case every Feature and Exception method
		/// hits a NullReferenceException that its catch logs.
		/// </summary>
		private IAnalyticsMonitor Monitor;
		private string InstalationID;

		/// <summary>
		/// For ServerLicense the given installationID is used as is and sc is not read; other types
		/// take the GUID from sc, or from a freshly loaded settings file when sc is null. The
		/// monitor's version is built from Util.GetNoahVersion, and its storage file comes from
		/// MakePath. Any exception is logged rather than thrown, leaving Monitor null.
		/// </summary>
		public EQATECLog(DataCollectorType dct, string installationID, SettingsCollection sc)
		{
			try
			{
				string StoragePath = "";
				string AnalyticProductKey = "";
				try
				{
					if (dct == DataCollectorType.ServerLicense)
					{
						AnalyticProductKey = LicenseProductKey;
						InstalationID = installationID;
					}
					else
					{
						AnalyticProductKey = ProductKey;
						InstalationID = GetInstallationID(sc);
					}
				}
				catch (Exception e)
				{
					Log.log.ErrorFormat("EQATECLog.CTOR: Exception caucght: {0}", e);
					// Returning here skips monitor creation entirely.
					return;
				}

				StoragePath = MakePath(dct.ToString());

				int Mayor;
				int Minor;
				int MajVer;
				int MinVer;
				string NoahVerType;
				Util.GetNoahVersion(out Mayor, out Minor, out MajVer, out MinVer, out NoahVerType);

				AnalyticsMonitorSettings Settings = new AnalyticsMonitorSettings(AnalyticProductKey)
					{
						StorageInterface = new Storage(StoragePath),
						Version = new Version(Mayor, Minor, MajVer, MinVer),
					};

				Monitor = AnalyticsMonitorFactory.Create(Settings);
				Monitor.SetInstallationInfo(InstalationID);
				Monitor.Start();

			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.CTOR: Exception caught: {0}", e);
			}
		}

		/// <summary>
		/// Finalizer path: stops the monitor if the instance was never disposed.
		/// </summary>
		~EQATECLog()
		{
			Dispose();
		}

		/// <summary>
		/// Stops the monitor at most once. The finally block marks the instance disposed and drops
		/// the monitor even if Stop throws, so a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (!Disposed && Monitor != null)
				{
					Monitor.Stop();
				}

				System.GC.SuppressFinalize(this);
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.Dispose: Exception caught: {0}", e);
			}
			finally
			{
				Disposed = true;
				Monitor = null;
			}
		}

		/// <summary>
		/// Search_Advanced_Devices becomes Search.Advanced.Devices.
		/// </summary>
		private string FeatureLogToString(DataCollectorFeatureLog fl)
		{
			return fl.ToString().Replace("_", ".");
		}

		/// <summary>
		/// Creates the folder if needed and returns a file named after it. For InternalUsage this
		/// is CommonApplicationData\PRIVEVEX\Noah\Logging\InternalUsage\InternalUsage.bin.
		/// </summary>
		private string MakePath(string Dir)
		{
			string Path = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), String.Format(@"PRIVEVEX{0}Noah{0}Logging{0}{1}", System.IO.Path.DirectorySeparatorChar, Dir));
			if (!System.IO.Directory.Exists(Path))
				System.IO.Directory.CreateDirectory(Path);

			return System.IO.Path.Combine(Path, Dir + ".bin");
		}

		public void FeatureLog(DataCollectorFeatureLog fl)
		{
			if (!LoggingEnabled)
				return;

			try
			{
				if (Log.log.IsDebugEnabled)
					Log.log.DebugFormat("EQATECLog.FeatureLog: fl {0}", fl);
				
				Monitor.TrackFeature(FeatureLogToString(fl));
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.FeatureLog: Exception caught: {0}", e);
			}
		}

		/// <summary>
		/// The number is appended as a last name segment: Import_csv with 3 is tracked as
		/// Import.csv.3.
		/// </summary>
		public void FeatureNumberLog(DataCollectorFeatureLog fl, long No)
		{
            if (!LoggingEnabled)
                return;

			try
			{
				if (Log.log.IsDebugEnabled)
					Log.log.DebugFormat("EQATECLog.FeatureNumberLog: fl {0}, No {1}", fl, No);

                Monitor.TrackFeature(FeatureLogToString(fl) + "." + No.ToString());
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.FeatureLog: Exception caught: {0}", e);
			}
		}

        /// <summary>
        /// The parameter named Log hides the Log class, so the logger is reached as log4net.Log.log
        /// here. LogText only appears, wrapped in parentheses, in the debug message; only Log is
        /// tracked.
        /// </summary>
        public void FeatureStringLog(string Log, string LogText)
        {
            if (!LoggingEnabled)
                return;

            try
            {
                if (LogText != null && LogText != "")
                    LogText = "(" + LogText + ")";

                if (log4net.Log.log.IsDebugEnabled)
                    log4net.Log.log.DebugFormat("EQATECLog.FeatureStringLog: Log {0} {1}", Log, LogText);

                Monitor.TrackFeature(Log);
            }
            catch (Exception e)
            {
                log4net.Log.log.ErrorFormat("DataCollector.FeatureLog: Exception caught: {0}", e);
            }
        }

		/// <summary>
		/// Sends a numeric value with the feature name rather than a plain count.
		/// </summary>
		public void FeatureValueLog(DataCollectorFeatureLog fl, long Value)
		{
			if (!LoggingEnabled)
				return;

			try
			{
				Monitor.TrackFeatureValue(FeatureLogToString(fl), Value);
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.FeatureLog: Exception caught: {0}", e);
			}
		}

		/// <summary>
		/// Start and stop calls use the same name, so FeatureLogStart and FeatureLogStop must
		/// receive the same enum value to pair up.
		/// </summary>
		public void FeatureLogStart(DataCollectorFeatureLog fl)
		{
			if (!LoggingEnabled)
				return;

			try
			{
				Monitor.TrackFeatureStart(FeatureLogToString(fl));
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.FeatureLogStart: Exception caught: {0}", e);
			}
		}

		public void FeatureLogStop(DataCollectorFeatureLog fl)
		{
			if (!LoggingEnabled)
				return;

			try
			{
				Monitor.TrackFeatureStop(FeatureLogToString(fl));
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.FeatureLogStop: Exception caught: {0}", e);
			}
		}

		public void ExceptionLog(Exception e)
		{
			if (!LoggingEnabled)
				return;

			try
			{
				Monitor.TrackException(e);
			}
			catch (Exception ee)
			{
				Log.log.ErrorFormat("DataCollector.ExceptionLog (1): Exception caught: {0}", ee);
			}
		}

		public void ExceptionLog(Exception e, string contextMessage)
		{
			if (!LoggingEnabled)
				return;

			try
			{
				Monitor.TrackException(e, contextMessage);
			}
			catch (Exception ee)
			{
				Log.log.ErrorFormat("DataCollector.ExceptionLog (2): Exception caught: {0}", ee);
			}

		}

		public void ExceptionLog(Exception e, string contextMessage, params object[] args)
		{
			if (!LoggingEnabled)
				return;

			try
			{
				Monitor.TrackException(e, contextMessage, args);
			}
			catch (Exception ee)
			{
				Log.log.ErrorFormat("DataCollector.ExceptionLog (3): Exception caught: {0}", ee);
			}
		}

		/// <summary>
		/// Opens or creates the named mutex with an access rule granting the Everyone SID full
		/// control, so processes under other accounts can also open it. InitialOwned is passed
		/// through and CreatedNew reports whether this call created it.
		/// </summary>
		public static Mutex MutexSessionIndepend(bool InitialOwned, String MutexName, out bool CreatedNew)
		{
			MutexSecurity ms = new MutexSecurity();
			MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
			ms.AddAccessRule(rule);

			Mutex mutex = new Mutex(InitialOwned, MutexName, out CreatedNew, ms);

			return mutex;
		}

		/// <summary>
		/// Static form for callers without an instance. If the mutex is not obtained within ten
		/// seconds, nothing is tracked.
		/// </summary>
		public static void ExceptionLogEx(Exception e, string contextMessage, params object[] args)
		{
			if (!LoggingEnabled)
				return;

			bool Released = false;
			bool CreatedNew;
			Mutex mutex = MutexSessionIndepend(false, MutexName, out CreatedNew);
			try
			{
				if (mutex.WaitOne(10000))
				{
					// Set right after ownership is gained, so the finally block releases only a
					// mutex this thread actually holds.
					Released = true;
					EQATECLog dc = new EQATECLog(DataCollectorType.InternalUsage, null, null);
					dc.ExceptionLog(e, contextMessage, args);
					dc.Dispose();
				}
			}
			catch (Exception ee)
			{
				Log.log.ErrorFormat("DataCollector.ExceptionLogEx: Exception caught: {0}", ee);
			}
			finally
			{
				if (Released)
					mutex.ReleaseMutex();

				mutex.Close();
			}
		}

		/// <summary>
		/// Counts an error number shown to the user (Text.GetError hands it here) as the feature
		/// "Noah4Error.&lt;number&gt;", under the same lock as ExceptionLogEx.
		/// </summary>
		public static void Noah4ErrorLog(int ErrorID)
		{
			if (!LoggingEnabled)
				return;

			bool Released = false;
			bool CreatedNew;
			Mutex mutex = MutexSessionIndepend(false, MutexName, out CreatedNew);
			try
			{
				if (mutex.WaitOne(10000))
				{
					Released = true;
					EQATECLog dc = new EQATECLog(DataCollectorType.InternalUsage, null, null);
					// Only LoggingEnabled is checked here, not the license type.
					dc.FeatureStringLog("Noah4Error." + ErrorID, null);
					dc.Dispose();
				}
			}
			catch (Exception ee)
			{
				Log.log.ErrorFormat("DataCollector.Noah4ErrorLog: Exception caught: {0}", ee);
			}
			finally
			{
				if (Released)
					mutex.ReleaseMutex();

				mutex.Close();
			}
		}

		/// <summary>
		/// No feature is tracked here; creating, starting and stopping an InternalUsage monitor is
		/// the whole effect.
		/// </summary>
		public static void SystemInfLog(int LicenseType)
		{
			if (!LegalToLog(LicenseType))
				return;

			bool CreatedNew;
			Mutex mutex = MutexSessionIndepend(false, MutexName, out CreatedNew);
			EQATECLog dc = null;

			bool Released = false;
			try
			{
				if (mutex.WaitOne(10000))
				{
					Released = true;
					dc = new EQATECLog(DataCollectorType.InternalUsage, null, null);
				}
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.SystemInfLog: Exception caught: {0}", e);
			}
			finally
			{
				if (dc != null)
					dc.Dispose();

				if (Released)
					mutex.ReleaseMutex();

				mutex.Close();
			}
		}

		/// <summary>
		/// Creates a ServerLicense monitor whose installation ID is the license number. Under
		/// LicenseLocker it sends any WSI report that was waiting for this number, then records
		/// license number and type for later server and WSI logging.
		/// </summary>
		public static void LicenseLog(long licenseType, int licenseNo)
		{
			if (!LegalToLog(licenseType))
				return;

			bool CreatedNew;
			Mutex mutex = MutexSessionIndepend(false, MutexName, out CreatedNew);
			EQATECLog dc = null;

			bool Released = false;
			try
			{
				if (mutex.WaitOne(10000))
				{
					Released = true;
					dc = new EQATECLog(DataCollectorType.ServerLicense, licenseNo.ToString(), null);

					lock (LicenseLocker)
					{
						if (MustCallLogWSILog)
							WSILicenseLog(dc, null);

						MustCallLogWSILog = false;
						NoahLicenseNo = licenseNo;
						NoahLicenseType = licenseType;
					}
				}
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.LicenseLog: Exception caught: {0}", e);
			}
			finally
			{
				if (dc != null)
					dc.Dispose();

				if (Released)
					mutex.ReleaseMutex();

				mutex.Close();
			}

			// Runs after the mutex is released and closed, and even if it was never obtained. Each
			// queued feature goes through FeatureServerLog, which applies its own license check,
			// mutex and 30-day throttle.
			lock (LicenseLocker)
			{
				if (ServerFeatureLogs != null && ServerFeatureLogs.Count > 0)
				{
					foreach (DataCollectorFeatureLog fl in ServerFeatureLogs)
						FeatureServerLog(NoahLicenseType, fl);
					
					ServerFeatureLogs = new List<DataCollectorFeatureLog>();
				}
			}
		}

		/// <summary>
		/// A null No tracks the plain feature; any value, including 0, tracks the numbered form
		/// such as Modules.5.
		/// </summary>
		public static void GenericLog(long licenseType, DataCollectorFeatureLog fl, long? No = null)
		{
			if (!LegalToLog(licenseType))
				return;

			bool CreatedNew;
			Mutex mutex = MutexSessionIndepend(false, MutexName, out CreatedNew);
			EQATECLog dc = null;

			bool Released = false;
			try
			{
				if (mutex.WaitOne(10000))
				{
					Released = true;
					dc = new EQATECLog(DataCollectorType.InternalUsage, null, null);
					if (No == null)
						dc.FeatureLog(fl);
					else
						dc.FeatureNumberLog(fl, (long)No);
				}
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.GenericLog: Exception caught: {0}", e);
			}
			finally
			{
				if (dc != null)
					dc.Dispose();

				if (Released)
					mutex.ReleaseMutex();

				mutex.Close();
			}
		}

		/// <summary>
		/// Startup becomes LastLogTime.Startup.
		/// </summary>
		private static string MakeKeyFromString(string Log)
		{
			return "LastLogTime" + "." + Log;
		}

		/// <summary>
		/// Returns false if the message was logged 30 days ago or less: 10 days gives false, 31
		/// days gives true. On true the new time is saved before anything is tracked.
		/// </summary>
		private static bool UpdateLogTime(SettingsCollection sc, string LogMsg)
		{
			string Key = MakeKeyFromString(LogMsg);

			if (sc.KeyExists(Key))
			{
				DateTime LoggedDate = (DateTime)sc[Key];
				
				if ((DateTime.Now.Subtract(LoggedDate).TotalDays <= DaysBetweenLogs))
					return false;
			}

			sc[Key] = DateTime.Now;
			sc.Save();

			return true;
		}

		/// <summary>
		/// At most one entry per message in each 30-day window across all processes using the
		/// settings file. The loaded settings are passed to the constructor so the installation ID
		/// comes from the same collection.
		/// </summary>
		public static void MonthlyLog(int licenseType, string LogMsg)
		{
			if (!LegalToLog(licenseType))
				return;

			bool CreatedNew;
			Mutex mutex = MutexSessionIndepend(false, MutexName, out CreatedNew);
			EQATECLog dc = null;

			bool Released = false;
			try
			{
				if (mutex.WaitOne(10000))
				{
					Released = true;
					SettingsCollection sc = GetSettingsCollection();
					if (UpdateLogTime(sc, LogMsg))
					{
						dc = new EQATECLog(DataCollectorType.InternalUsage, null, sc);
						dc.FeatureStringLog(LogMsg, null);
					}
				}
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.GenericLog: Exception caught: {0}", e);
			}
			finally
			{
				if (dc != null)
					dc.Dispose();

				if (Released)
					mutex.ReleaseMutex();

				mutex.Close();
			}
		}


		/// <summary>
		/// The name up to the first underscore forms the key, so all BackupSettings_* values share
		/// BackupSettingsLastDateTime and log only once per window. Names without an underscore,
		/// such as Modules, give EQATEC\ModulesLastDateTime.
		/// </summary>
		private static string MakeKey(DataCollectorFeatureLog fl)
		{
			string s = fl.ToString();
			int i = s.IndexOf(@"_");
			if (i == -1)
				return Repository + @"\" + s + @"LastDateTime";
			else
				return s.Remove(i) + @"LastDateTime";
		}

		/// <summary>
		/// A missing timestamp defaults to DateTime.MinValue, so the first call always logs. The
		/// timestamp is saved only after FeatureLog returns.
		/// </summary>
		private static void FeatureServerLog(long LicenseType, DataCollectorFeatureLog fl)
		{
			if (!LegalToLog(LicenseType))
				return;

			string Key = MakeKey(fl);
			DateTime LastDateTime;
			bool CreatedNew;
			Mutex mutex = MutexSessionIndepend(false, MutexName, out CreatedNew);
			EQATECLog dc = null;

			bool Released = false;
			try
			{
				if (mutex.WaitOne(10000))
				{
					Released = true;
					SettingsCollection sc = GetSettingsCollection();
					LastDateTime = (DateTime)GetSetting(sc, Key, DateTime.MinValue);
					if (DateTime.Now.Subtract(LastDateTime).TotalDays >= DaysBetweenLogs)
					{
						dc = new EQATECLog(DataCollectorType.InternalUsage, null, sc);
						dc.FeatureLog(fl);
						SetSetting(sc, Key, DateTime.Now, true);
					}
				}
			}
			catch (Exception e)
			{
				Log.log.ErrorFormat("DataCollector.FeatureServerLog: Exception caught: {0}", e);
			}
			finally
			{
				if (dc != null)
					dc.Dispose();

				if (Released)
					mutex.ReleaseMutex();

				mutex.Close();
			}
		}

		/// <summary>
		/// Until LicenseLog has set a non-zero license type, features are queued instead of logged.
		/// NoahLicenseType is read again after the lock is left.
		/// </summary>
		public static void GenericServerLog(DataCollectorFeatureLog fl)
		{
			if (!LoggingEnabled)
				return;

			lock (LicenseLocker)
			{
				if (NoahLicenseType == 0)
				{
					ServerFeatureLogs.Add(fl);
					return;
				}
			}

			FeatureServerLog(NoahLicenseType, fl);
		}

		/// <summary>
		/// Returns the first day of the next calendar quarter. Month 2 gives 1 April of the same
		/// year, and month 11 gives 1 January of the next year.
		/// </summary>
		private static DateTime GetNextLogDate(DateTime dt)
		{
			int Month;
			if (dt.Month >= 1 && dt.Month <= 3)
				Month = 4;
			else if (dt.Month >= 4 && dt.Month <= 6)
				Month = 7;
			else if (dt.Month >= 7 && dt.Month <= 9)
				Month = 10;
			else
				Month = 1;

			int Year;
			if (Month == 1)
				Year = dt.Year + 1;
			else
				Year = dt.Year;

			return new DateTime(Year, Month, 1);
		}

		/// <summary>
		/// Tracks &lt;WSILicenseNo&gt;.&lt;WSIMaxConcurrentUsers&gt;, such as 1234.5, then moves
		/// the next report date to the following quarter. It also resets the peak count to 0 in
		/// both the static field and the settings file.
		/// </summary>
		private static void WSILicenseLog(EQATECLog dc, SettingsCollection sc)
		{
			if (sc == null)
				sc = GetSettingsCollection();

			dc.FeatureStringLog(WSILicenseNo.ToString() + "." + WSIMaxConcurrentUsers.ToString(), "WSILicenseLog");
			
			WSINextLogDate = GetNextLogDate(DateTime.Now);
			sc[WSINextLogDateKey] = WSINextLogDate;
			sc[WSIMaxConcurrentUsersKey] = WSIMaxConcurrentUsers = 0;
			sc.Save();
		}

		/// <summary>
		/// Strictly after the stored date, so a report is due from the first instant past the start
		/// of a quarter.
		/// </summary>
		private static bool TimeToMakeWSILog()
		{
			return (DateTime.Now > WSINextLogDate);
		}

		/// <summary>
		/// Under the mutex and LicenseLocker, sends the quarterly report if due. If the Noah
		/// license number is still 0, it sets MustCallLogWSILog so LicenseLog sends the report
		/// later. On failure, WSILicenseNo is set to 0, which makes SetConcurrentUsers return early
		/// until the public WSILicenseLog sets it again.
		/// </summary>
		private static void WSILicenseLog(SettingsCollection sc)
		{
			bool CreatedNew;
			bool Released = false;
			Mutex mutex = MutexSessionIndepend(false, MutexName, out CreatedNew);

			EQATECLog dc = null;
			try
			{
				if (mutex.WaitOne(10000))
				{
					Released = true;
					lock (LicenseLocker)
					{
						if (TimeToMakeWSILog())
						{
							if (NoahLicenseNo != 0)
							{
								dc = new EQATECLog(DataCollectorType.ServerLicense, NoahLicenseNo.ToString(), sc);
								if (sc == null)
									sc = GetSettingsCollection();

								WSILicenseLog(dc, sc);
							}
							else
							{
								MustCallLogWSILog = true;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				WSILicenseNo = 0; 
				Log.log.ErrorFormat("EQATECLog.WSILicenseLog: Exception caught: {0}", e);
			}
			finally
			{
				if (dc != null)
					dc.Dispose();

				if (Released)
					mutex.ReleaseMutex();

				mutex.Close();
			}
		}

		private static int WSILicenseNo = 0;
		private static int WSIMaxConcurrentUsers;
		private static DateTime WSINextLogDate;

		/// <summary>
		/// Loads the stored peak user count and next report date into the static fields. On a
		/// machine without a stored date, the next quarter start is saved and no report is sent
		/// now; a report is sent only if a stored date has already passed.
		/// </summary>
		public static void WSILicenseLog(int WSILicenseNumber)
		{
			if (!LoggingEnabled)
				return;

			if (Log.log.IsDebugEnabled)
				Log.log.DebugFormat("EQATECLog.WSILicenseLog: WSILicenseNumber {0}", WSILicenseNumber);

			WSILicenseNo = WSILicenseNumber;
			SettingsCollection sc = GetSettingsCollection();
			bool KeyExisted = sc.KeyExists(WSINextLogDateKey);
			WSIMaxConcurrentUsers = (int)GetSetting(sc, WSIMaxConcurrentUsersKey, 0);
			WSINextLogDate = (DateTime)GetSetting(sc, WSINextLogDateKey, GetNextLogDate(DateTime.Now));
			if (KeyExisted && TimeToMakeWSILog())
				WSILicenseLog(sc);
		}


		/// <summary>
		/// Keeps a high-water mark: with a stored peak of 3, a value of 5 is saved as 5, while a
		/// later 4 changes nothing. Settings stays null unless the peak changed, and the report
		/// path then loads its own collection.
		/// </summary>
		public static void SetConcurrentUsers(int NoahLicenseType, int NoahConcurrentUsers)
		{
			if (!LoggingEnabled)
				return;

			if (WSILicenseNo <= 0 || !LegalToLog(NoahLicenseType))
				return;

			if (Log.log.IsDebugEnabled)
				Log.log.DebugFormat("EQATECLog.SetConcurrentUsers: NoahConcurrentUsers {0}, WSIMaxConcurrentUsers {1}", NoahConcurrentUsers, WSIMaxConcurrentUsers);

			SettingsCollection Settings = null;
			if (NoahConcurrentUsers > WSIMaxConcurrentUsers)
			{
				Settings = GetSettingsCollection();
				Settings[WSIMaxConcurrentUsersKey] = WSIMaxConcurrentUsers = NoahConcurrentUsers;
				Settings.Save();
			}

			if (TimeToMakeWSILog())
				WSILicenseLog(Settings);
		}

		/// <summary>
		/// False when logging is disabled or the license type is Undefine or BasisMultiBE.
		/// </summary>
		public static bool LegalToLog(long LicenseType)
		{
			return (LoggingEnabled && !((LicenseType == (long)Privevex.Noah.LicenseSettings.LicenseType.Undefine) || (LicenseType == (long)Privevex.Noah.LicenseSettings.LicenseType.BasisMultiBE)));
		}

		/// <summary>
		/// Only the stored setting changes; LoggingEnabled in this process stays as the static
		/// constructor read it.
		/// </summary>
		public static void EnableLogging(bool Enable)
		{
			SetSetting(GetSettingsCollection(), LoggingEnabledKey, Enable, true);
		}
	}


	/// <summary>
	/// Holds one GUI-wide instance; Log does nothing before Initialize or after UnInitialize.
	/// </summary>
	public static class EQATECLogGUI
	{
		private static EQATECLog log;

		/// <summary>
		/// Only BusinessGUI and PatientGUI are accepted; any other type is logged and throws
		/// ArgumentException.
		/// </summary>
		public static void Initialize(DataCollectorType dct)
		{
			if ( !(dct == DataCollectorType.BusinessGUI || dct == DataCollectorType.PatientGUI))
			{
				string s = string.Format("EQATECLogGUI.Initialize: Illegal argument {0}", dct);
				log4net.Log.log.ErrorFormat(s);
				throw new ArgumentException(s);
			}

			log = new EQATECLog(dct, null, null);
		}

		public static void UnInitialize()
		{
			if (log != null)
				log.Dispose();

			log = null;
		}

		public static void Log(DataCollectorFeatureLog fl)
		{
			if (log != null)
			{
				log.FeatureLog(fl);
				log4net.Log.log.DebugFormat("EQATECLogGUI.Log: Logging {0}", fl);
			}
		}

	}
}
