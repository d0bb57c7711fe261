/*
 * Holds the server's configuration as a lazily created, process-wide singleton backed by a
 * settings file under the common application data folder. Construction happens in a fixed order.
 * It first seeds defaults, then imports values from HKEY_LOCAL_MACHINE, but only when no settings
 * file exists yet. It then reads every value from the file, writing any missing key with the
 * current value as its default, and saves once. After that, each public property setter writes its
 * key through setSettings, which saves at once unless the bInLoadSettings flag marks a batch in
 * progress. The backup free-space threshold is parsed from text such as "50 %" or "500 MB" into a
 * multiplier or byte count, tagged by enumFreeSpaceValueTypes, and two nested UITypeEditor classes
 * give string properties file and folder pickers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Globalization;
using System.ComponentModel;
using Microsoft.Win32;
using Privevex.Utility;
using PRIVEVEX.Noah.CommonUtil;
using Privevex.Noah.EQATECLog;

namespace CoreUtil
{
	/// <summary>
	/// The Category, Description, Editor and Browsable attributes on the public properties are the
	/// System.ComponentModel metadata read by designer-style UI such as a PropertyGrid, so each
	/// property's grouping and editor are set here rather than by the caller.
	/// </summary>
	public class ServerSettings
	{//-----------------------------------------------------------------------------------------------
		#region Local constants
		//----------- Constants:

        /// <summary>
        ///  Registry key Database - Root:HKEY_LOCAL_MACHINE
        /// </summary>
        private const string registryRootDatabase = @"Software\PRIVEVEX\Noah\Version 3.0\Database";
        /// <summary>
        /// Value names under registryRootDatabase. The same names are reused as the last part of
        /// the settings-file keys further down, so a registry value and its file entry share a
        /// name.
        /// </summary>
        private const string registryValueStgPath = @"StgPath";
		private const string registryValueDatabaseType = @"DatabaseType";
		private const string registryValueManagedDatabase = @"ManagedDatabaseInterface";
		private const string registryValueHIPAALog = @"HIPAALogInterface";

		/// <summary>
		/// Registry key eTONA Server - Root:HKEY_LOCAL_MACHINE
		/// </summary>
		private const string registryRootEtonaServer = @"Software\PRIVEVEX\etona\Server";
		/// <summary>
		/// Value names under registryRootEtonaServer, read in LoadFromRegistry and reused as the
		/// last part of the matching file keys.
		/// </summary>
		private const string registryValueTransactionDir = @"TransactionDir";
		private const string registryValueFileItemsPath = @"FileItemsDir";
		private const string registryValueLastScheduledSendReceiveKey = @"LastScheduledSendReceive";
		private const string registryValueTransactionID = @"TransactionID";

		/// <summary>
		/// Registry key eTONA CommunicationManager - Root:HKEY_LOCAL_MACHINE
		/// </summary>
		private const string registryRootCommunicationManager = @"SOFTWARE\PRIVEVEX\eTONA\ComponentSettings\CommunicationManager";
		/// <summary>
		/// Value names under registryRootCommunicationManager. LoadFromRegistry reads each one with
		/// Convert.ToInt32, so either a DWORD or a numeric string is accepted.
		/// </summary>
		private const string registryValueDefaultConnectDisconnectTimeout = @"DefaultConnectDisconnectTimeout";
		private const string registryValueDefaultDialupSendReceiveTimeout = @"DefaultDialupSendReceiveTimeout";
		private const string registryValueDefaultWANSendReceiveTimeout = @"DefaultWANSendReceiveTimeout";

		/// <summary>
		/// Registry key eTONA Database - Root:HKEY_LOCAL_MACHINE
		/// </summary>
		private const string registryRootEtonaDatabase = @"SOFTWARE\PRIVEVEX\eTONA\Database";
		/// <summary>
		/// Value names under registryRootEtonaDatabase. The database group of file keys below ends
		/// in these same names.
		/// </summary>
		private const string registryValueServerName = @"ServerName";
		private const string registryValueDatabaseName = @"DatabaseName";
		private const string registryValueStationID = @"StationID";
		private const string registryValueDefaultBackupDir = @"DefaultBackupDir";
		private const string registryValueCommandTimeout = @"CommandTimeout";
		private const string registryValueCommandTimeoutStd = @"CommandTimeoutStd";
		private const string registryValueConnectRetryCount = @"ConnectRetryCount";
		private const string registryValueConnectRetryInterval = @"ConnectRetryInterval";
		private const string registryValueFreeSpaceFactor = @"MinFreeSpace4Backup";
        //-------------------------
        //----------------------------------------------------------------------------
        //-----Keys in the settings file, Noah server group
        private const string NoahQualifier = @"NoahServer\";
        /// <summary>
        /// Each file key is a group qualifier plus the registry value name, so keyStgPath is
        /// NoahQualifier followed by "StgPath". A backslash separates the group from the value
        /// name.
        /// </summary>
        private const string keyStgPath = NoahQualifier + registryValueStgPath;
        private const string keyManagedDatabase = NoahQualifier + registryValueManagedDatabase;
        private const string keyHIPAALogInterface = NoahQualifier + registryValueHIPAALog;
        private const string keyBroadCastEnabled = NoahQualifier + "BroadCastEnabled";
        private const string keyWMIServiceTimeout = NoahQualifier + "WMIServiceTimeout";
        private const string keyPre48LogsRemoved = NoahQualifier + "Pre48LogsRemoved";

        //-----------------------------------------------------------------------------
        // Keys in the settings file, eTONA server group
        private const string eTONAQualifier = @"eTONA\";
        /// <summary>
        /// Unlike its neighbours, this key carries no qualifier, so the database type sits at the
        /// top level of the file's key space and not under the eTONA group.
        /// </summary>
        private const string keyDatabaseType = registryValueDatabaseType;
		private const string keyeTONATransactionDir = eTONAQualifier + registryValueTransactionDir;
		private const string keyeTONAFileItemsPath = eTONAQualifier + registryValueFileItemsPath;
		private const string keyeTONALastScheduledSendReceiveKey = eTONAQualifier + registryValueLastScheduledSendReceiveKey;
		private const string keyeTONATransactionID = eTONAQualifier + registryValueTransactionID;
		private const string keyeTONADefaultConnectDisconnectTimeout = eTONAQualifier + registryValueDefaultConnectDisconnectTimeout;
		private const string keyeTONADefaultDialupSendReceiveTimeout = eTONAQualifier + registryValueDefaultDialupSendReceiveTimeout;
		private const string keyeTONADefaultWANSendReceiveTimeout = eTONAQualifier + registryValueDefaultWANSendReceiveTimeout;

		//-----------------------------------------------------------------------------
		// Keys in the settings file, eTONA database group
		private const string eTONASqlQualifier = eTONAQualifier + @"Database\";
		/// <summary>
		/// The database group nests under the eTONA qualifier, which gives keys such as
		/// eTONAQualifier + "Database\" + "ServerName".
		/// </summary>
		private const string keyeTONAServerName = eTONASqlQualifier + registryValueServerName;
		private const string keyeTONADatabaseName = eTONASqlQualifier + registryValueDatabaseName;
		private const string keyeTONAStationID = eTONASqlQualifier + registryValueStationID;
		private const string keyeTONADefaultBackupDir = eTONASqlQualifier + registryValueDefaultBackupDir;
		private const string keyeTONACommandTimeout = eTONASqlQualifier + registryValueCommandTimeout;
		private const string keyeTONACommandTimeoutStd = eTONASqlQualifier + registryValueCommandTimeoutStd;
		private const string keyeTONAConnectRetryCount = eTONASqlQualifier + registryValueConnectRetryCount;
		private const string keyeTONAConnectRetryInterval = eTONASqlQualifier + registryValueConnectRetryInterval;
		private const string keyeTONAFreeSpaceFactor = eTONASqlQualifier + registryValueFreeSpaceFactor;
		private const string NoahClientQualifier = @"NoahClient\";
		/// <summary>
		/// The enabled flag lives under the client qualifier, while HIPAALogInterface above lives
		/// under the server group. Both are read in LoadFromSettings.
		/// </summary>
		private const string keyHIPAALogEnabled = NoahClientQualifier + "HIPAALogEnabled";
        /// <summary>
        /// Ends with a backslash, so SetGlobalClientSettings and its partners can append a caller's
        /// key directly: key "X" becomes NoahClientQualifier + "GlobalSetting\X".
        /// </summary>
        private const string keyGlobalClientSettings = NoahClientQualifier + "GlobalSetting" + "\\";
        /// <summary>
		/// BusinessSystem Qualifier
		/// </summary>
		private const string BusinessSystemQualifier = @"BusinessSystem\";
		/// <summary>
		/// Login system information
		/// </summary>
		private const string keyLoginSystemInf = BusinessSystemQualifier + "LoginSystemInf" + "\\";
		/// <summary>
		/// The six login flags sit directly under BusinessSystemQualifier, not under
		/// keyLoginSystemInf. FixLoginSystemInfKey also looks for each of them with an extra
		/// leading backslash.
		/// </summary>
		private const string subkeyLoginSystemEnabled = BusinessSystemQualifier + "LoginSystemEnabled";
		private const string subkeyLockAccountAfterBadAtempts = BusinessSystemQualifier + "LockAccountAfterBadAtempts";
		private const string subkeyPasswordNeverExpires = BusinessSystemQualifier + "PasswordNeverExpires";
		private const string subkeyPasswordExpiresAfter = BusinessSystemQualifier + "PasswordExpiresAfter";
		private const string subkeyForcePasswordChange = BusinessSystemQualifier + "ForcePasswordChange";
		private const string subkeyPasswordReminder = BusinessSystemQualifier + "PasswordReminder";

		#endregion Local constants


		//-----------------------------------------------------------------------------------------------
		#region Instance variables
		private Privevex.Utility.SettingsCollection settings;

		/// <summary>
		/// Registry value names read only by the eTONA database section of LoadFromRegistry.
		/// </summary>
		private readonly string registryValueNoahUserName	= "mivatin";
		private readonly string registryValueNoahUserPassword= "kifromon";
		private readonly string registryValueNoahUseLoginType= "fromonky";

		/// <summary>
		/// File keys in the database group whose final part repeats the registry value names above,
		/// so the imported registry entry and its file entry match.
		/// </summary>
		private readonly string keyeTONANoahUserName		= eTONASqlQualifier + "mivatin";
        private readonly string keyeTONANoahUserPassword	= eTONASqlQualifier + "kifromon";
        private readonly string keyeTONANoahUseLoginType	= eTONASqlQualifier + "fromonky";

        //----
        private readonly string _mutexName = @"Global\PRIVEVEX_NOAH_ServerApplicationStorage_GlobalLock";

		#endregion Instance variables
		//-----------------------------------------------------------------------------------------------
		#region Singleton
		private static ServerSettings instance = null;
		/// <summary>
		/// Order matters. Defaults are set first, so that the registry and file reads, which pass
		/// the current value as their fallback, fall back to them. The registry import runs only
		/// when no saved file exists. The file is read last, so its values win.
		/// </summary>
		private ServerSettings()
		{
			// Any exception ends construction early but is caught, so Instance still returns an
			// object. Fields not yet loaded at that point keep their defaults.
			try
			{
				// Get root data folder
				string iniFile = System.IO.Path.Combine(SettingsPath, SettingsFileName);

				// The same _mutexName is passed here and to Util.BackupFile in Backup, so both
				// calls name the same object when they work on this file.
				settings = new Privevex.Utility.SettingsCollection(iniFile, _mutexName);

                // Set default values
                _StgPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"PRIVEVEX Shared\");
				// Default backup folder under Program Files. It is kept unless the registry or the
				// file supplies another.
				_eTONADefaultBackupDir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"PRIVEVEX\eTONA\temp");
				// The station ID defaults to this computer's name. Both loaders reset it to the
				// machine name again before reading, so a missing entry never keeps an older
				// value.
				_eTONADbStationID = Environment.MachineName;

                // The registry section assigns through property setters while bInLoadSettings is
                // false, so each imported value is written and saved as it is read.
                // LoadFromSettings below then finds those keys present.
                if (!settings.SaveFileExists()) // If OLD registry ini load registry data
				{
					LoadFromRegistry();
				}

				LoadFromSettings();

				// Runs after loading, so it reports the stored _HIPAALogEnabled value rather than
				// the field's initial false.
				EQATECLogHIPAALogSettings();


			}
			catch(Exception ex)
			{
				log4net.l.log.Error(ex);
			}
		}

		// Backup old settings file
		public bool Backup()
		{
			// Returns true only when the settings file existed and BackupFile returned without
			// throwing. A missing file or any exception gives false.
			bool bRet=false;
			try
			{
				// Get root data folder
				string iniFile = System.IO.Path.Combine(SettingsPath, SettingsFileName);
				if (log4net.l.log.IsDebugEnabled) log4net.l.log.Debug(iniFile);
				if (System.IO.File.Exists(iniFile))
				{
					// File exists, backup it
					if (log4net.l.log.IsDebugEnabled) log4net.l.log.Debug("File exists");
					// The shared mutex name ties this call to the same name given to the
					// SettingsCollection constructor. The other arguments are passed through as
					// they stand.
					Util.BackupFile(iniFile, "NoahServer", 5, false, _mutexName);
					bRet = true;
					if (log4net.l.log.IsDebugEnabled) log4net.l.log.Debug("File backupped");
				}
			}
			catch( Exception ex )
			{
				log4net.l.log.Error( ex );
			}
			return bRet;
		}

		/// <summary>
		/// The instance is created on first access. The lock on the type object makes concurrent
		/// first calls build only one instance, and every later call returns that same object.
		/// Because the constructor catches its own exceptions, a failed load is not retried on
		/// later calls.
		/// </summary>
		public static ServerSettings Instance
		{
			get
			{
				lock( typeof( ServerSettings ) )
				{
					if ( instance == null )
					{
						instance = new ServerSettings();
					}
				}

				return instance;
			}
		}
		#endregion Singleton
		//-----------------------------------------------------------------------------------------------

		private void EQATECLogHIPAALogSettings()
		{
			try
			{
				// Reads the field rather than HIPAALogEnabled, so a HIPAALogTempDisable call does
				// not change what is reported here.
				EQATECLog.GenericServerLog(_HIPAALogEnabled ? DataCollectorFeatureLog.HIPAALog_Enabled : DataCollectorFeatureLog.HIPAALog_Disabled);
			}
			catch(Exception ex)
			{
				log4net.l.log.ErrorFormat("ServerSettings.EQATECLogHIPAALogSettings: Exception caught {0}",ex);
			}

		}

        /// <summary>
        /// Built anew on each read from the common application data folder. Together with
        /// SettingsFileName, it gives the file the constructor loads and Backup copies.
        /// </summary>
        public string SettingsPath
        {
            get
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                                   @"PRIVEVEX\Noah");
            }
        }

        public string SettingsFileName
        {
            get
            {
                return "ServerSettings.xml"; 
            }
        }



		private void LegacyLoadFromRegistry()
		{
			RegistryKey key;

			key = Registry.LocalMachine.OpenSubKey(registryRootDatabase,false);
			if( key != null)
			{
				ManagedDatabaseInterface=(string)key.GetValue(registryValueManagedDatabase,ManagedDatabaseInterface);
				key.Close();
			}

			key = Registry.LocalMachine.OpenSubKey(registryRootDatabase,false);
			if( key != null)
			{
				StgPath = (string)key.GetValue(registryValueStgPath,StgPath);
				key.Close();
			}
		}

		/// <summary>
		/// Load parameters from windows registry
		/// </summary>
		private void LoadFromRegistry()
		{
			// Each section opens its key read-only and is skipped when the key is absent. A throw
			// anywhere is caught here and ends the import, leaving every later value at its
			// default.
			try
			{
				RegistryKey key;

				key = Registry.LocalMachine.OpenSubKey(registryRootDatabase,false);
				if( key != null)
				{
					// GetValue returns the given fallback when the value is missing. Passing the
					// current property value leaves the default in place for an absent entry.
					ManagedDatabaseInterface=(string)key.GetValue(registryValueManagedDatabase,ManagedDatabaseInterface);
					key.Close();
				}

				key = Registry.LocalMachine.OpenSubKey(registryRootDatabase,false);
				if( key != null)
				{
					StgPath = (string)key.GetValue(registryValueStgPath,StgPath);
					key.Close();
				}


				key = Registry.LocalMachine.OpenSubKey(registryRootDatabase,false);
				if( key != null)
				{
					DatabaseType = (string)key.GetValue(registryValueDatabaseType,DatabaseType);
					key.Close();
				}

                // Points HIPAALogInterface at HIPAALog.dll in the folder that holds
                // ManagedDatabaseInterface; for example, C:\Apps\Db\Managed.dll gives
                // C:\Apps\Db\HIPAALog.dll. The step is skipped when the path is blank, so
                // GetParent is not called on it.
                if (!string.IsNullOrWhiteSpace(ManagedDatabaseInterface))
                {
                    HIPAALogInterface = System.IO.Directory.GetParent(ManagedDatabaseInterface) + @"\HIPAALog.dll";
                }

				key = Registry.LocalMachine.OpenSubKey(registryRootEtonaServer);
				if( key != null)
				{
					TransactionDir = (string)key.GetValue(registryValueTransactionDir,TransactionDir);
					FileItemsDir = (string)key.GetValue(registryValueFileItemsPath,FileItemsDir);
					// The timestamp is kept as a ticks count in text. A missing or empty value
					// gives a default DateTime, and the property setter then stores its Ticks,
					// "0".
					string dt = (string)key.GetValue(registryValueLastScheduledSendReceiveKey,"");
					if (dt.Length > 0)
						LastScheduledSendReceiveKey = new DateTime(Convert.ToInt64(dt));
					else
						LastScheduledSendReceiveKey = new DateTime();
					// Unlike its neighbours, this read falls back to an empty string rather than
					// the current value.
					TransactionID = (string)key.GetValue(registryValueTransactionID,"");
					key.Close();
				}

				key = Registry.LocalMachine.OpenSubKey(registryRootCommunicationManager);
				if( key != null)
				{
					// Convert.ToInt32 turns the returned object into an int. A missing value falls
					// back to the current timeout, which is 60 unless changed earlier.
					DefaultConnectDisconnectTimeout = Convert.ToInt32(key.GetValue(registryValueDefaultConnectDisconnectTimeout,DefaultConnectDisconnectTimeout));
					DefaultDialupSendReceiveTimeout = Convert.ToInt32(key.GetValue(registryValueDefaultDialupSendReceiveTimeout,DefaultDialupSendReceiveTimeout));
					DefaultWANSendReceiveTimeout = Convert.ToInt32(key.GetValue(registryValueDefaultWANSendReceiveTimeout,DefaultWANSendReceiveTimeout));
					key.Close();
				}

				key = Registry.LocalMachine.OpenSubKey(registryRootEtonaDatabase);
				if( key != null)
				{
					eTONADbServerName = (string)key.GetValue(registryValueServerName,eTONADbServerName);
					// Keeps only the text after the last backslash or space: "HOST\INSTANCE"
					// becomes "INSTANCE", and a name with neither character passes through
					// unchanged.
					string[] serverName=eTONADbServerName.Split("\\ ".ToCharArray());
					eTONADbServerName=serverName[serverName.Length - 1];
					eTONADbStationID = Environment.MachineName;
					eTONADbStationID = (string)key.GetValue(registryValueStationID,eTONADbStationID);
					eTONADatabaseName = (string)key.GetValue(registryValueDatabaseName,eTONADatabaseName);
					eTONADefaultBackupDir = (string)key.GetValue(registryValueDefaultBackupDir,eTONADefaultBackupDir);
					eTONADbCommandTimeout = Convert.ToInt32(key.GetValue(registryValueCommandTimeout,eTONADbCommandTimeout));
					eTONADbCommandTimeoutStd = Convert.ToInt32(key.GetValue(registryValueCommandTimeoutStd,eTONADbCommandTimeoutStd));
					eTONADbConnectRetryCount = Convert.ToInt32(key.GetValue(registryValueConnectRetryCount,eTONADbConnectRetryCount));
					eTONADbConnectRetryInterval = Convert.ToInt32(key.GetValue(registryValueConnectRetryInterval,eTONADbConnectRetryInterval));
					// Read with a null fallback, so a missing value skips parsing and leaves the
					// 1.5 multiplier with PctValue untouched.
					string sFreeSpace4Backup = (string)key.GetValue(registryValueFreeSpaceFactor,null);
					if(sFreeSpace4Backup != null)
					{
						try
						{
							CultureInfo culture = new CultureInfo("en-US");
							// Matches a positive whole number, optional whitespace and a unit (%,
							// KB, MB or GB, in any case) at the end of the string. A value of zero
							// never matches, and the start is not anchored, so text before the
							// number is ignored.
							System.Text.RegularExpressions.Regex expr =
								new System.Text.RegularExpressions.Regex(@"(?<FreeSpaceValue>0*[1-9][0-9]*)\s*(?<FreeSpaceValueType>%|KB|MB|GB)\s*$",
								System.Text.RegularExpressions.RegexOptions.IgnoreCase);

							System.Text.RegularExpressions.Match ma = expr.Match(sFreeSpace4Backup);
							if(ma.Success)
							{
								if(ma.Groups.Count == 3)
								{
									switch (ma.Groups["FreeSpaceValueType"].Value.ToUpper())
									{
										// Percent is kept as a multiplier rather than as the
										// percentage: "50 %" becomes 1 + 50/100 = 1.5.
										case "%":
											eTONADbMinFreeSpace4Backup = Convert.ToDouble(ma.Groups["FreeSpaceValue"].Value,culture);
											eTONADbMinFreeSpace4Backup = 1 + (eTONADbMinFreeSpace4Backup / 100);
											eTONADbFreeSpaceValueType = enumFreeSpaceValueTypes.PctValue;
											break;
										// Byte units are scaled by 1024 per step: "300 KB" becomes
										// 307,200 and "500 MB" becomes 524,288,000.
										case "KB":
											eTONADbMinFreeSpace4Backup = Convert.ToDouble(ma.Groups["FreeSpaceValue"].Value,culture);
											eTONADbFreeSpaceValueType = enumFreeSpaceValueTypes.BytesValue;
											eTONADbMinFreeSpace4Backup *= 1024;
											break;
										case "MB":
											eTONADbMinFreeSpace4Backup = Convert.ToDouble(ma.Groups["FreeSpaceValue"].Value,culture);
											eTONADbFreeSpaceValueType = enumFreeSpaceValueTypes.BytesValue;
											eTONADbMinFreeSpace4Backup *= 1024;
											eTONADbMinFreeSpace4Backup *= 1024;
											break;
										case "GB":
											eTONADbMinFreeSpace4Backup = Convert.ToDouble(ma.Groups["FreeSpaceValue"].Value,culture);
											eTONADbFreeSpaceValueType = enumFreeSpaceValueTypes.BytesValue;
											eTONADbMinFreeSpace4Backup *= 1024;
											eTONADbMinFreeSpace4Backup *= 1024;
											eTONADbMinFreeSpace4Backup *= 1024;
											break;
										default:
											log4net.l.log.Error("Invalid string, syntax is :value %|KB|MB|GB");
											break;
									}
								}
							}
							else
							{
								// A string that does not match is reported, and the previous value
								// and type are kept.
								log4net.l.log.Error("Invalid string, syntax is :value %|KB|MB|GB");
							}
						}
						catch(Exception ex)
						{
							log4net.l.log.Error(ex);
						}
					}

					eTONADbNoahUserName			= (string)key.GetValue(registryValueNoahUserName,null);
					eTONADbNoahUserPassword		= (string)key.GetValue(registryValueNoahUserPassword,null);
					eTONADbNoahUseLoginType		= ((int)key.GetValue(registryValueNoahUseLoginType,0)) == 0;	// 0 is windows authentication

					key.Close();
				}
			}
			catch( Exception ex )
			{
				log4net.l.log.Error( "ServerSettings.LoadFromRegistry", ex );
			}
		}

		/// <summary>
		/// While true, setSettings updates the in-memory collection without saving, so a batch of
		/// writes ends in one settings.Save() call.
		/// </summary>
		bool bInLoadSettings=false;

        string _TransactionID = "";
		/// <summary>
		/// Load Settings from new settings file
		/// </summary>
		private void LoadFromSettings()
		{
			// Assigns backing fields directly and bypasses the property setters, so reading values
			// triggers no saves. getSettings still writes each missing key with the field's
			// current value as the default, and the single Save at the end persists them.
			try
			{
				bInLoadSettings = true;
				// Each call passes the current field as its default, so a key missing from the
				// file keeps whatever the constructor or the registry import set.
				_ManagedDatabaseInterface = getSettings( keyManagedDatabase, _ManagedDatabaseInterface );
                _StgPath = getSettings(keyStgPath, _StgPath);
				_HIPAALogInterface = getSettings( keyHIPAALogInterface, _HIPAALogInterface );
				_broadCastEnabled = getSettings(keyBroadCastEnabled, _broadCastEnabled);
				_WMIServiceTimeout = getSettings(keyWMIServiceTimeout, _WMIServiceTimeout);
				_pre48LogsRemoved = getSettings(keyPre48LogsRemoved, _pre48LogsRemoved);

				_DatabaseType = getSettings(keyDatabaseType, _DatabaseType);
				_TransactionDir = getSettings(keyeTONATransactionDir, _TransactionDir);
				_FileItemsDir = getSettings(keyeTONAFileItemsPath, _FileItemsDir);
				_LastScheduledSendReceiveKey = getSettings(keyeTONALastScheduledSendReceiveKey, _LastScheduledSendReceiveKey);
				_TransactionID = getSettings(keyeTONATransactionID, _TransactionID);

                _DefaultConnectDisconnectTimeout = getSettings(keyeTONADefaultConnectDisconnectTimeout, _DefaultConnectDisconnectTimeout);
                _DefaultDialupSendReceiveTimeout = getSettings(keyeTONADefaultDialupSendReceiveTimeout, _DefaultDialupSendReceiveTimeout);
                _DefaultWANSendReceiveTimeout = getSettings(keyeTONADefaultWANSendReceiveTimeout, _DefaultWANSendReceiveTimeout);

				_HIPAALogEnabled = getSettings(keyHIPAALogEnabled, _HIPAALogEnabled);

				// Reads the six login flags. Before that, it moves any entries stored under a
				// leading-backslash key to their proper keys.
				_LoginSystemInf = getLoginSystemInf() ;
				_eTONADbServerName = getSettings(keyeTONAServerName, _eTONADbServerName);
				// Applies the same trimming as the registry import, so a file value containing a
				// backslash or space is cut to its last part.
				string[] serverName=eTONADbServerName.Split("\\ ".ToCharArray());
				_eTONADbServerName = serverName[serverName.Length - 1];
				// Reset before reading, so on a reload a missing station key yields the machine
				// name and not the previous value.
				_eTONADbStationID = Environment.MachineName;
				_eTONADbStationID = getSettings(keyeTONAStationID, _eTONADbStationID);
				_eTONADatabaseName = getSettings(keyeTONADatabaseName, _eTONADatabaseName);
				_eTONADefaultBackupDir = getSettings(keyeTONADefaultBackupDir, _eTONADefaultBackupDir);
				_eTONADbCommandTimeout = getSettings(keyeTONACommandTimeout, _eTONADbCommandTimeout);
				_eTONADbCommandTimeoutStd = getSettings(keyeTONACommandTimeoutStd, _eTONADbCommandTimeoutStd);
				_eTONADbConnectRetryCount = getSettings(keyeTONAConnectRetryCount, _eTONADbConnectRetryCount);
				_eTONADbConnectRetryInterval = getSettings(keyeTONAConnectRetryInterval, _eTONADbConnectRetryInterval);
				// The empty default means a missing key is written as an empty string and parsing
				// is skipped, so the 1.5 multiplier stays as it was.
				string sFreeSpace4Backup = getSettings(keyeTONAFreeSpaceFactor, "");
				if(!string.IsNullOrEmpty(sFreeSpace4Backup))
				{
					try
					{
						CultureInfo culture = new CultureInfo("en-US");
						System.Text.RegularExpressions.Regex expr =
							new System.Text.RegularExpressions.Regex(@"(?<FreeSpaceValue>0*[1-9][0-9]*)\s*(?<FreeSpaceValueType>%|KB|MB|GB)\s*$",
							System.Text.RegularExpressions.RegexOptions.IgnoreCase);

						System.Text.RegularExpressions.Match ma = expr.Match(sFreeSpace4Backup);
						if(ma.Success)
						{
							if(ma.Groups.Count == 3)
							{
								switch (ma.Groups["FreeSpaceValueType"].Value.ToUpper())
								{
									case "%":
										_eTONADbMinFreeSpace4Backup = Convert.ToDouble(ma.Groups["FreeSpaceValue"].Value,culture);
										// "20 %" gives 1 + 20/100 = 1.2, tagged as PctValue.
										_eTONADbMinFreeSpace4Backup = 1 + (_eTONADbMinFreeSpace4Backup/100);
										_eTONADbFreeSpaceValueType = enumFreeSpaceValueTypes.PctValue;
										break;
									case "KB":
										_eTONADbMinFreeSpace4Backup = Convert.ToDouble(ma.Groups["FreeSpaceValue"].Value,culture);
										_eTONADbFreeSpaceValueType = enumFreeSpaceValueTypes.BytesValue;
										_eTONADbMinFreeSpace4Backup *= 1024;
										break;
									case "MB":
										_eTONADbMinFreeSpace4Backup = Convert.ToDouble(ma.Groups["FreeSpaceValue"].Value,culture);
										_eTONADbFreeSpaceValueType = enumFreeSpaceValueTypes.BytesValue;
										_eTONADbMinFreeSpace4Backup *= 1024;
										_eTONADbMinFreeSpace4Backup *= 1024;
										break;
									// "2 GB" gives 2 × 1024 × 1024 × 1024 = 2,147,483,648 bytes.
									// This exceeds the int range but is held exactly in the double
									// field.
									case "GB":
										_eTONADbMinFreeSpace4Backup = Convert.ToDouble(ma.Groups["FreeSpaceValue"].Value,culture);
										_eTONADbFreeSpaceValueType = enumFreeSpaceValueTypes.BytesValue;
										_eTONADbMinFreeSpace4Backup *= 1024;
										_eTONADbMinFreeSpace4Backup *= 1024;
										_eTONADbMinFreeSpace4Backup *= 1024;
										break;
									default:
										log4net.l.log.Error("Invalid string, syntax is :value %|KB|MB|GB");
										break;
								}
							}
						}
						else
						{
							// The value and type parsed earlier, or the defaults, remain in
							// effect.
							log4net.l.log.Error("Invalid string, syntax is :value %|KB|MB|GB");
						}
					}
					catch(Exception ex)
					{
						log4net.l.log.Error(ex);
					}
				}

				_eTONADbNoahUserName		= getSettings(keyeTONANoahUserName		,_eTONADbNoahUserName);
				_eTONADbNoahUserPassword	= getSettings(keyeTONANoahUserPassword	,_eTONADbNoahUserPassword);
				_eTONADbNoahUseLoginType	= getSettings(keyeTONANoahUseLoginType	,_eTONADbNoahUseLoginType);

				// One save covers every default that getSettings wrote above, since
				// bInLoadSettings held those writes back.
				settings.Save();
			}
			finally
			{
				bInLoadSettings = false;
			}
		}

        /// <summary>
        /// Re-reads the file into the fields without consulting the registry, so values changed in
        /// the file since start become visible. Keys that are missing are written with the current
        /// field values.
        /// </summary>
        public void LoadReloadableSettings()
        {
            try
            {
                bInLoadSettings = true;
                // LoadFromSettings clears bInLoadSettings in its own finally block, so the flag is
                // already false when control returns here.
                LoadFromSettings();
            }
            finally
            {
                bInLoadSettings = false;
            }
        }

        /// <summary>
		/// Save parameters into the settings file
		/// </summary>
		private void SaveToSettings()
		{
			// Writes every field through setSettings. With bInLoadSettings normally false, each
			// key setSettings stores saves the file on its own, before the final Save.
			setSettings( keyManagedDatabase, _ManagedDatabaseInterface );
			setSettings( keyStgPath, _StgPath );

			setSettings( keyHIPAALogInterface, _HIPAALogInterface );
			setSettings( keyBroadCastEnabled, _broadCastEnabled );
			setSettings( keyWMIServiceTimeout, _WMIServiceTimeout );
			setSettings( keyPre48LogsRemoved, _pre48LogsRemoved );
			setSettings( keyDatabaseType, _DatabaseType );
			setSettings( keyeTONATransactionDir, _TransactionDir );
			setSettings( keyeTONAFileItemsPath, _FileItemsDir );
			setSettings( keyeTONALastScheduledSendReceiveKey, _LastScheduledSendReceiveKey );
			setSettings( keyeTONATransactionID, _TransactionID );

			setSettings( keyeTONADefaultConnectDisconnectTimeout, _DefaultConnectDisconnectTimeout );
			setSettings( keyeTONADefaultDialupSendReceiveTimeout, _DefaultDialupSendReceiveTimeout );
			setSettings( keyeTONADefaultWANSendReceiveTimeout, _DefaultWANSendReceiveTimeout );

			setSettings( keyHIPAALogEnabled, _HIPAALogEnabled );

			// Writes the six login flags as one batch with a single save; see setLoginSystemInf.
			setLoginSystemInf( _LoginSystemInf );
			setSettings( keyeTONAServerName, _eTONADbServerName );
			setSettings( keyeTONAStationID, _eTONADbStationID );
			setSettings( keyeTONADatabaseName, _eTONADatabaseName );
			setSettings( keyeTONADefaultBackupDir, _eTONADefaultBackupDir );
			setSettings( keyeTONACommandTimeout, _eTONADbCommandTimeout );
			setSettings( keyeTONACommandTimeoutStd, _eTONADbCommandTimeoutStd );
			setSettings( keyeTONAConnectRetryCount, _eTONADbConnectRetryCount );
			setSettings( keyeTONAConnectRetryInterval, _eTONADbConnectRetryInterval );
			// Converts the parsed free-space value back into the text form that LoadFromSettings
			// parses. It formats with en-US, so the number uses that culture's separators.
			CultureInfo culture = new CultureInfo("en-US");
            switch(_eTONADbFreeSpaceValueType)
			{
				case enumFreeSpaceValueTypes.PctValue:
					// Undoes the multiplier: 1.5 becomes (1.5 − 1) × 100 = 50, written as "50 %".
					setSettings(keyeTONAFreeSpaceFactor,string.Format("{0} %",((_eTONADbMinFreeSpace4Backup-1)*100).ToString(culture)));
					break;
				case enumFreeSpaceValueTypes.BytesValue:
					// Picks the largest unit strictly below the value. 524,288,000 is over 1024²
					// but not over 1024³, so it is written as "500 MB". Exactly 1,073,741,824 is
					// not greater than 1024³ and is written as "1024 MB".
					if(_eTONADbMinFreeSpace4Backup > 1024*1024*1024)
					{
						setSettings(keyeTONAFreeSpaceFactor,string.Format("{0} GB",(_eTONADbMinFreeSpace4Backup/(1024*1024*1024)).ToString(culture)));
					}
					else if(_eTONADbMinFreeSpace4Backup > 1024*1024)
					{
						setSettings(keyeTONAFreeSpaceFactor,string.Format("{0} MB",(_eTONADbMinFreeSpace4Backup/(1024*1024)).ToString(culture)));
					}
					else
					{
						setSettings(keyeTONAFreeSpaceFactor,string.Format("{0} KB",(_eTONADbMinFreeSpace4Backup/1024).ToString(culture)));
					}
					break;
			}
			setSettings( keyeTONANoahUserName , _eTONADbNoahUserName );
			setSettings( keyeTONANoahUserPassword , _eTONADbNoahUserPassword );
			setSettings( keyeTONANoahUseLoginType , eTONADbNoahUseLoginType );
			settings.Save();
		}

		#region Settings file management functions

        /// <summary>
        /// Does nothing when KeyValueExists(key, val) is true. Otherwise it stores the value and,
        /// unless bInLoadSettings marks a batch, saves the file at once.
        /// </summary>
        private void setSettings(string key, object val)
		{
			if(!settings.KeyValueExists(key, val))
			{
				settings[key] = val;
				if (!bInLoadSettings)
				{
					settings.Save();
				}
			}
		}

		/// <summary>
		/// Raises bInLoadSettings for the six writes so none of them saves. It then saves once, but
		/// only if no outer batch was running, and restores the caller's flag. Called from the
		/// property setter, this gives one save instead of six; inside LoadFromSettings, that
		/// method's final Save covers the writes.
		/// </summary>
		private void setLoginSystemInf(LoginSystemInf lsi)
		{
			bool bTmp = bInLoadSettings;
			bInLoadSettings =true;
			setSettings(subkeyLoginSystemEnabled, lsi.LoginSystemEnabled);
			setSettings(subkeyLockAccountAfterBadAtempts, lsi.LockAccountAfterBadAtempts);
			setSettings(subkeyPasswordNeverExpires, lsi.PasswordNeverExpires);
			setSettings(subkeyPasswordExpiresAfter, lsi.PasswordExpiresAfter);
			setSettings(subkeyForcePasswordChange, lsi.ForcePasswordChange);
			setSettings(subkeyPasswordReminder, lsi.PasswordReminder);
			// This save runs even when none of the six values was stored.
			if ( !bTmp) settings.Save();
			bInLoadSettings = bTmp;
		}

		/// <summary>
		/// Saves immediately, regardless of bInLoadSettings, and only when the key was present.
		/// </summary>
		private void removeSettings( string key)
		{
			if (settings.KeyExists(key))
			{
				settings.Remove(key);
				settings.Save();
			}
		}

		/// <summary>
		/// A missing key is first written with the default, without a save while bInLoadSettings is
		/// set. A stored value that is not a string gives null through the as cast, not the
		/// default.
		/// </summary>
		private string getSettings(string key, string defaultval)
		{
			if (settings.KeyExists(key))
			{
				return settings[key] as string;
			}
			else
			{
				setSettings(key, defaultval);
				return defaultval;
			}

		}

		/// <summary>
		/// Read-only lookup: returns null for a missing key and, unlike the overload with a
		/// default, writes nothing.
		/// </summary>
		private string getSettings(string key)
		{
			if (settings.KeyExists(key))
			{
				return settings[key] as string;
			}
			else
				return null;
		}

		/// <summary>
		/// Returns the stored object whatever its type, or null when the key is absent.
		/// GetGlobalClientSettings uses this because client settings are not limited to one type.
		/// </summary>
		private object getSettingsObj(string key)
		{
			if (settings.KeyExists(key))
			{
				return settings[key];
			}
			else
				return null;
		}

        /// <summary>
        /// The unboxing cast needs the stored value to be a boxed int; any other stored type throws
        /// InvalidCastException.
        /// </summary>
        private int getSettings(string key, int defaultval)
		{
			if (settings.KeyExists(key))
			{
				return (int)settings[key];
			}
			else
			{
                setSettings(key, defaultval);
				return defaultval;
			}

		}

        /// <summary>
        /// As with the int overload, a stored value that is not a boxed bool makes the cast throw.
        /// </summary>
        private bool getSettings(string key, bool defaultval)
		{
			if (settings.KeyExists(key))
			{
				return (bool)settings[key];
			}
			else
			{
                setSettings(key, defaultval);
				return defaultval;
			}
		}

		/// <summary>
		/// Moves a value stored under "\" + Key to Key itself. For subkeyPasswordReminder, it looks
		/// for the same key with a leading backslash, copies its value across and removes the old
		/// entry. The removal is not saved here; LoadFromSettings' final Save persists it.
		/// </summary>
		private void FixLoginSystemInfKey( string Key)
		{
			string Nam = "\\" + Key;
			if (settings.KeyExists( Nam ))
			{
				setSettings( Key, settings[ Nam ]);
				settings.Remove( Nam );
			}
		}

		private void FixLoginSystemInf()
		{
			FixLoginSystemInfKey( subkeyLoginSystemEnabled );
			FixLoginSystemInfKey( subkeyLockAccountAfterBadAtempts );
			FixLoginSystemInfKey( subkeyPasswordNeverExpires );
			FixLoginSystemInfKey( subkeyPasswordExpiresAfter );
			FixLoginSystemInfKey( subkeyForcePasswordChange );
			FixLoginSystemInfKey( subkeyPasswordReminder );
		}
		
		/// <summary>
		/// Starts from a new LoginSystemInf, whose initial property values serve as the defaults
		/// for any flag missing from the file.
		/// </summary>
		private LoginSystemInf getLoginSystemInf()
		{
			LoginSystemInf lsi = new LoginSystemInf();

			// Need by version upgrading 
			FixLoginSystemInf( );

			lsi.LoginSystemEnabled		=	getSettings(subkeyLoginSystemEnabled	,lsi.LoginSystemEnabled );
			lsi.LockAccountAfterBadAtempts
				= (getSettings(subkeyLockAccountAfterBadAtempts	,lsi.LockAccountAfterBadAtempts ));
			lsi.PasswordNeverExpires	= (getSettings(subkeyPasswordNeverExpires	,lsi.PasswordNeverExpires ));
			lsi.PasswordExpiresAfter	= (getSettings(subkeyPasswordExpiresAfter	,lsi.PasswordExpiresAfter ));
			lsi.ForcePasswordChange		= (getSettings(subkeyForcePasswordChange	,lsi.ForcePasswordChange ));
			lsi.PasswordReminder		= (getSettings(subkeyPasswordReminder	,lsi.PasswordReminder ));
			
			return lsi;
		}

		#endregion Settings file management functions

        /// <summary>
        /// Trims trailing spaces, backslashes and forward slashes. This matters because the default
        /// StgPath ends in a separator; "C:\Data\ " becomes "C:\Data".
        /// </summary>
        public string GetNoahDatabaseFolder()
        {
            return StgPath.TrimEnd(" \\/".ToCharArray());
        }

        #region Noah 4 - file dialog editor

        //---
        #region Noah 4 Absolute path getter properties

        public class FileSelectorTypeEditor : UITypeEditor
		{

			/// <summary>
			/// Modal tells the host to offer a button that opens EditValue. Without a context
			/// instance, the base UITypeEditor style applies, which is None.
			/// </summary>
			public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
			{
				if ( context != null && context.Instance != null )
					return UITypeEditorEditStyle.Modal;

				return base.GetEditStyle( context );
			}

			/// <summary>
			/// Returns the value unchanged when there is no context, no instance or no provider, so
			/// no dialog opens.
			/// </summary>
			public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
			{
				// Check context and provider
				if ( context == null || context.Instance == null || provider == null )
					return value;

				try
				{
					// Get edit service
					IWindowsFormsEditorService edSvc =
						(IWindowsFormsEditorService)provider.GetService( typeof( IWindowsFormsEditorService ) );

					OpenFileDialog FDialog = new OpenFileDialog();
					FDialog.Filter = "All Files (*.*)|*.*";
					FDialog.CheckFileExists = true;

					string val = (string)value;
					// A path whose file does not exist is not used as the dialog's starting file
					// name.
					if ( !System.IO.File.Exists( val ) ) val = null;
					FDialog.FileName = val;

					// The using block disposes the dialog once ShowDialog returns; oFileDlg and
					// FDialog refer to the same object.
					using ( OpenFileDialog oFileDlg = FDialog )
					{
						DialogResult tmpRetDlgRes = FDialog.ShowDialog();
						// On OK, the chosen file replaces the value; otherwise val is returned as
						// it stood after the existence check.
						if ( tmpRetDlgRes == DialogResult.OK )
						{
							val = FDialog.FileName;
						}
					}

					return val;
				}
				finally { }
			}
		}

        public class FolderSelectorTypeEditor : UITypeEditor
		{
			public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
			{
				if ( context != null && context.Instance != null )
					return UITypeEditorEditStyle.Modal;

				return base.GetEditStyle( context );
			}

			public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
			{
				// Check context and provider
				if ( context == null || context.Instance == null || provider == null )
					return value;

				try
				{
					// Get edit service
					IWindowsFormsEditorService edSvc =
						(IWindowsFormsEditorService)provider.GetService( typeof( IWindowsFormsEditorService ) );

					FolderBrowserDialog fbd = new FolderBrowserDialog();
					string val = (string)value;
					// The current value preselects the folder. On any result other than OK, that
					// original value is returned unchanged.
					fbd.SelectedPath = val;

					using ( FolderBrowserDialog oFolderDlg = fbd )
					{
						DialogResult tmpRetDlgRes = fbd.ShowDialog();
						if (tmpRetDlgRes  == DialogResult.OK )
						{
							val = fbd.SelectedPath;
						}
					}

					return val;
				}
				finally { }
			}

		}

        #endregion
        //---

        #region Noah 4

        #region Noah 4 properties

        #region noah4 managed db interface file selector.

        /// <summary>
		/// Noah 4 managed db interface file selector.
		/// </summary>
		[Editor( typeof( ServerSettings.FileSelectorTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[Category( "Noah 4 Database" )]
		[Description( "" )]
		public string ManagedDatabaseInterface
		{
			get { return _ManagedDatabaseInterface; }
			set
			{
				// Each setter stores the field and then persists it through setSettings, which
				// saves at once outside a batch. The loaders instead assign backing fields
				// directly, to avoid one save per value.
				_ManagedDatabaseInterface = value;
				setSettings( keyManagedDatabase, _ManagedDatabaseInterface );
			}
        }
		string _ManagedDatabaseInterface = "";

        #endregion

        #region Noah 4 stg path

        /// <summary>
		/// Noah 4 db path.
		/// </summary>
		[Category( "Noah 4 Database" )]
		[Description( "" )]
		[Editor( typeof( ServerSettings.FolderSelectorTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public string StgPath
		{
			get { return _StgPath; }
			set
			{
				_StgPath = value;
				setSettings( keyStgPath, _StgPath );
			}
        }
		string _StgPath = "";

        #endregion

        #region Noah 4  Server settings - broadcast
        /// <summary>
        /// Noah 4 server broadcast
        /// </summary>
        [Description("")]
		[Category( "Noah 4 Server" )]
		public bool BroadCastEnabled
		{
			get { return _broadCastEnabled; }
			set
			{
				_broadCastEnabled = value;
				setSettings( keyBroadCastEnabled , _broadCastEnabled);
			}
		}
		bool _broadCastEnabled = false;

        #endregion

        #region Noah 4 Server settings wmi timeout
        /// <summary>
        /// Noah 4 server wmi timeout
        /// </summary>
        [Description("")]
		[Category( "Noah 4 Server" )]
		public int WMIServiceTimeout
		{
			get { return _WMIServiceTimeout; }
			set
			{
				_WMIServiceTimeout = value;
				setSettings( keyWMIServiceTimeout, _WMIServiceTimeout );
			}
		}

		int _WMIServiceTimeout = 120;
        #endregion

        #region Noah 4 Server settings, logs of versions before 4.8 removed
        /// <summary>
        /// Set once the service has cleaned the log folder of versions before 4.8.
        /// </summary>
        [Browsable(false)]
        public bool Pre48LogsRemoved
        {
            get { return _pre48LogsRemoved; }
            set
            {
                _pre48LogsRemoved = value;
                setSettings( keyPre48LogsRemoved, _pre48LogsRemoved );
            }
        }
        bool _pre48LogsRemoved = false;
        #endregion
        #endregion

        #region eTONA, Server,  Database Type
        /// <summary>
        /// Noah 4 Database type update
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		public string DatabaseType
		{
			get { return _DatabaseType; }
			set
			{
				_DatabaseType = value;
				setSettings( keyDatabaseType, DatabaseType );
			}
		}
		/// <summary>
		/// Used when neither the registry nor the file supplies a database type.
		/// </summary>
		string _DatabaseType = "SQLCe";
		#endregion

		#region eTONA, Server,  Batch path
		/// <summary>
		/// eTONA batch path update.
		/// </summary>
		[Description("")]
		[Category( "Noah 4 eTONA" )]
		[Editor( typeof( ServerSettings.FolderSelectorTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public string TransactionDir
		{
			get { return _TransactionDir; }
			set
			{
				_TransactionDir = value;
				setSettings( keyeTONATransactionDir, _TransactionDir );
			}
        }
		string _TransactionDir = "";

        #endregion

        #region eTONA, Server ,Item files path
        /// <summary>
        /// Noah 4 Item files path
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		[Editor( typeof( ServerSettings.FolderSelectorTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public string FileItemsDir
		{
			get { return _FileItemsDir; }
			set
			{
				_FileItemsDir = value;
				setSettings( keyeTONAFileItemsPath, _FileItemsDir );
			}
        }
		string _FileItemsDir = "";

        #endregion

        #region eTONA, Server ,Last sent  transaction
        /// <summary>
        /// Noah 4 Last sent  transaction
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		public string TransactionID
		{
			get { return _TransactionID; }
			set
			{
				_TransactionID = value;
				setSettings( keyeTONATransactionID, _TransactionID );
			}
		}
		//---
		#endregion

		#region eTONA, Server, Last sent
		/// <summary>
		/// Noah 4  Last sent
		/// </summary>
		[Category( "Noah 4 eTONA" )]
		[Description("")]
		public DateTime LastScheduledSendReceiveKey
		{
			get
			{
				// The field holds DateTime ticks as text. An empty string gives a default
				// DateTime, and a non-numeric string makes Convert.ToInt64 throw FormatException
				// to the caller.
				if ( _LastScheduledSendReceiveKey.Length > 0 )
					return new DateTime( Convert.ToInt64( _LastScheduledSendReceiveKey ) );
				else
					return new DateTime();
			}
			set
			{
				// Stores ticks rather than a formatted date, so the round trip is exact and does
				// not depend on culture; a default DateTime is stored as "0".
				_LastScheduledSendReceiveKey = value.Ticks.ToString();
				setSettings( keyeTONALastScheduledSendReceiveKey, _LastScheduledSendReceiveKey );
			}
        }
		string _LastScheduledSendReceiveKey = "";

        #endregion

        #region eTONA, Server, Connect Disconnect Timeout
        //---
        /// <summary>
        /// Noah 4 Connect Disconnect Timeout
        /// </summary>
        [Description("")]
		[Category( "Noah 4 eTONA" )]
		public int DefaultConnectDisconnectTimeout
		{
			get { return _DefaultConnectDisconnectTimeout; }
			set
			{
				_DefaultConnectDisconnectTimeout = value;
				setSettings( keyeTONADefaultConnectDisconnectTimeout, _DefaultConnectDisconnectTimeout);
			}
        }
		int _DefaultConnectDisconnectTimeout = 60;

        #endregion

        #region eTONA, Server, Dialup Send Timeout
        /// <summary>
        /// Noah 4 Dialup Send Timeout
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		public int DefaultDialupSendReceiveTimeout
		{
			get { return _DefaultDialupSendReceiveTimeout; }
			set
			{
				_DefaultDialupSendReceiveTimeout = value;
				setSettings( keyeTONADefaultDialupSendReceiveTimeout, _DefaultDialupSendReceiveTimeout);
			}
        }
		int _DefaultDialupSendReceiveTimeout = 60;

        #endregion

        #region eTONA, Server, WAN
        /// <summary>
       /// Noah 4 WAN Send Timeout
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		public int DefaultWANSendReceiveTimeout
		{
			get { return _DefaultWANSendReceiveTimeout; }
			set
			{
				_DefaultWANSendReceiveTimeout = value;
				setSettings( keyeTONADefaultWANSendReceiveTimeout, _DefaultWANSendReceiveTimeout);
			}
        }
		int _DefaultWANSendReceiveTimeout = 60;

        #endregion

        #region HIPAA File selector, add dll
        /// <summary>
        /// Noah 4 HIPAA File selector, add dll
        /// </summary>
        [Editor(typeof(ServerSettings.FileSelectorTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category( "Noah 4 HIPAA" )]
		[Description("")]
		public string HIPAALogInterface
		{
			get { return _HIPAALogInterface; }
			set
			{
				_HIPAALogInterface = value;
				setSettings( keyHIPAALogInterface, _HIPAALogInterface );
			}
        }
		string _HIPAALogInterface = "";

        #endregion

        #region HIPAA, enabled
        /// <summary>
        /// Noah 4 HIPAA, enabled
        /// </summary>
        [Category( "Noah 4 HIPAA" )]
		[Description("")]
		public bool HIPAALogEnabled
		{
			// The temporary flag masks the stored value without changing it, so the file keeps the
			// configured setting.
			get { return _HIPAALogEnabled && !_HIPAALogTempDisabled; }
			set
			{
				// Assigning here does not clear a temporary disable; the getter still returns
				// false while that flag is set.
				_HIPAALogEnabled = value;
				setSettings( keyHIPAALogEnabled, _HIPAALogEnabled );
			}
		}
		bool _HIPAALogEnabled = false;
		bool _HIPAALogTempDisabled = false;
        #endregion

        /// <summary>
        /// Nothing in this class clears the flag, so the disable lasts for the life of the
        /// singleton.
        /// </summary>
        public void HIPAALogTempDisable()
        {
            _HIPAALogTempDisabled = true;
        }

        #endregion

        #region Login system info

        #region Login system info  
        /// <summary>
        /// Noah 4 Login system info
        /// </summary>
        [Browsable(false)]
        public LoginSystemInf LoginSystemInf
		{
			get { return _LoginSystemInf; }
			set
			{
				_LoginSystemInf = value;
				// Writes all six flags as one batch, with at most one save.
				setLoginSystemInf( _LoginSystemInf );
			}
		}
		LoginSystemInf _LoginSystemInf;
		#endregion
		#endregion

		#region Client setting  "client setting" + "\\" + Key key exists or remove
		/// <summary>
		/// Noah 4 global client setting, stored under "client setting" + "\\" + Key
		/// </summary>
		/// <param name="Key"></param>
		/// <param name="o"></param>
		public void SetGlobalClientSettings( string Key, object o )
		{
			// The caller's key is appended under keyGlobalClientSettings, and the object is stored
			// as given. It is saved unless a batch is running.
			setSettings( keyGlobalClientSettings + Key, o );
		}

		/// <summary>
		/// Removing first means the key is absent when setSettings runs, so the new value is stored
		/// and saved. It accepts any object and does not update _ManagedDatabaseInterface, so the
		/// ManagedDatabaseInterface property keeps its earlier value until the next load.
		/// </summary>
		public void UpdateManagedDBInterfaceSetting( object o )
		{
			removeSettings( keyManagedDatabase );
			setSettings( keyManagedDatabase, o );
		}

		public object GetGlobalClientSettings( string Key )
		{
			// Returns null when the key is absent; the caller casts the result back to the type it
			// stored.
			return getSettingsObj( keyGlobalClientSettings + Key );
		}

		public void RemoveGlobalClientSettings( string Key ) { removeSettings( keyGlobalClientSettings + Key ); }

		#endregion

		#region eTONA, Server Info 

		#region eTONA, ServerName
		//----
		/// <summary>
		/// Noah 4 eTONA server name
		/// </summary>
		[Description("")]
		[Category( "Noah 4 eTONA" )]
		public string eTONADbServerName
		{
			get { return _eTONADbServerName; }
			set
			{
				_eTONADbServerName = value;
				// The backslash and space trimming done by both loaders is not applied here, so
				// the value is stored as given until the next load trims it.
				setSettings( keyeTONAServerName, _eTONADbServerName );
			}
        }
		string _eTONADbServerName = "PRIVEVEX";

        #endregion

        #region eTONA, Database Name
        /// <summary>
        /// Noah 4  eTONA  - Database Name
        /// </summary>
        [Description("")]
		[Category( "Noah 4 eTONA" )]
		public string eTONADatabaseName
		{
			get { return _eTONADatabaseName; }
			set
			{
				_eTONADatabaseName = value;
				setSettings( keyeTONADatabaseName, _eTONADatabaseName );
			}
        }
		string _eTONADatabaseName = "eTONA";

        #endregion

        #region eTONA, Stationid
        /// <summary>
        /// Noah 4 eTONA Stationid
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		public string eTONADbStationID
		{
			get { return _eTONADbStationID; }
			set
			{
				_eTONADbStationID = value;
				setSettings( keyeTONAStationID, _eTONADbStationID );
			}
		}
		string _eTONADbStationID = "";

        #endregion

        #region eTONA,  DB Backup Directory
        /// <summary>
        /// Noah 4 eTONA - DB Backup Directory
        /// </summary>
        [Description("")]
		[Editor( typeof( ServerSettings.FolderSelectorTypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[Category( "Noah 4 eTONA" )]
		public string eTONADefaultBackupDir
		{
			get { return _eTONADefaultBackupDir; }
			set
			{
				_eTONADefaultBackupDir = value;

				setSettings( keyeTONADefaultBackupDir, _eTONADefaultBackupDir );
			}
        }
		string _eTONADefaultBackupDir = "";

        #endregion

        #region eTONA, Command Timeout
        /// <summary>
        /// Noah 4 eTONA Command Timeout
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		public int eTONADbCommandTimeout
		{
			get { return _eTONADbCommandTimeout; }
			set
			{
				_eTONADbCommandTimeout = value;
				setSettings( keyeTONACommandTimeout, _eTONADbCommandTimeout );
			}
		}
		int _eTONADbCommandTimeout = 600;

        #endregion

        #region eTONA, CommandTimeout
        /// <summary>
        /// Noah 4 eTONA, CommandTimeout
        /// </summary>
        [Description("")]
		[Category( "Noah 4 eTONA" )]
		public int eTONADbCommandTimeoutStd
		{
			get { return _eTONADbCommandTimeoutStd; }
			set
			{
				_eTONADbCommandTimeoutStd = value;
				setSettings( keyeTONACommandTimeoutStd, _eTONADbCommandTimeoutStd );
			}
        }
		int _eTONADbCommandTimeoutStd = 30;

        #endregion

        #region eTONA, ConnectRetryCount
        /// <summary>
        /// Noah 4 eTONA ConnectRetryCount
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		public int eTONADbConnectRetryCount
		{
			get { return _eTONADbConnectRetryCount; }
			set
			{
				_eTONADbConnectRetryCount = value;
				setSettings( keyeTONAConnectRetryCount, _eTONADbConnectRetryCount );
			}
		}
		int _eTONADbConnectRetryCount = 30;

        #endregion

        #region eTONA, ConnectRetryInterval
        /// <summary>
        /// Noah 4 eTONA, ConnectRetryInterval
        /// </summary>
        [Description("")]
		[Category( "Noah 4 eTONA" )]
		public int eTONADbConnectRetryInterval
		{
			get { return _eTONADbConnectRetryInterval; }
			set
			{
				_eTONADbConnectRetryInterval = value;
				setSettings( keyeTONAConnectRetryInterval, _eTONADbConnectRetryInterval );
			}
        }
		int _eTONADbConnectRetryInterval = 2000;

        #endregion

        #region eTONA, MinimumFreeSpace
        /// <summary>
        /// Noah 4 eTONA - MinimumFreeSpace
        /// </summary>
        [Category("Noah 4 eTONA")]
        [Description("")]
        public double eTONADbMinFreeSpace4Backup
        {
            // Holds either a multiplier (PctValue, for example 1.5 for 50 %) or a byte count
            // (BytesValue). Read it together with eTONADbFreeSpaceValueType to know which.
            get
            {
                return _eTONADbMinFreeSpace4Backup;
            }
            // Unlike most setters here, this one does not write to the file. The value is
            // persisted only when SaveToSettings formats it back into text.
            private set
            {
                _eTONADbMinFreeSpace4Backup = value;
            }
        }
        /// <summary>
        /// Together with the PctValue default below, this means "50 %".
        /// </summary>
        double _eTONADbMinFreeSpace4Backup = 1.5;

        #endregion

        #region eTONA,  MinimumFreeSpace FreeSpaceValueType
        /// <summary>
        /// Tells how eTONADbMinFreeSpace4Backup is to be read: PctValue means 1 + percent/100, and
        /// BytesValue means an absolute byte count.
        /// </summary>
        public enum enumFreeSpaceValueTypes
		{
			PctValue,
			BytesValue
		};
		/// <summary>
		/// Noah 4 eTONA,  MinimumFreeSpace FreeSpaceValueType
		/// </summary>
		[Description("")]
		[Category( "Noah 4 eTONA" )]
		public enumFreeSpaceValueTypes eTONADbFreeSpaceValueType
		{
			get { return _eTONADbFreeSpaceValueType; }
			private set
			{
				_eTONADbFreeSpaceValueType = value;
			}
		}
		enumFreeSpaceValueTypes _eTONADbFreeSpaceValueType = enumFreeSpaceValueTypes.PctValue;

        #endregion

        #region eTONA, service login Username
        /// <summary>
        /// Noah 4 eTONA, service login Username
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		public string eTONADbNoahUserName
		{
			get { return _eTONADbNoahUserName; }
			private set
			{
				_eTONADbNoahUserName = value;
				setSettings( keyeTONANoahUserName, _eTONADbNoahUserName );
			}
        }
		string _eTONADbNoahUserName = "";

        #endregion

        #region eTONA  Password
        /// <summary>
        /// Noah 4 eTONA  Password
        /// </summary>
        [Description("")]
		[Category( "Noah 4 eTONA" )]
		public string eTONADbNoahUserPassword
		{
			get { return _eTONADbNoahUserPassword; }
			private set
			{
				_eTONADbNoahUserPassword = value;
				setSettings( keyeTONANoahUserPassword, _eTONADbNoahUserPassword );
			}
        }
		string _eTONADbNoahUserPassword = "";
        #endregion

        #region eTONA, Username/Password
        /// <summary>
        /// Noah 4 eTONA, Username/Password
        /// </summary>
        [Category( "Noah 4 eTONA" )]
		[Description("")]
		public bool eTONADbNoahUseLoginType
		{
			get { return _eTONADbNoahUseLoginType; }
			// LoadFromRegistry sets this to true when the registry value is 0; the file stores the
			// bool directly.
			set
			{
				_eTONADbNoahUseLoginType = value;
				setSettings( keyeTONANoahUseLoginType, _eTONADbNoahUseLoginType );
			}
		}
		bool _eTONADbNoahUseLoginType = false;

		#endregion

		#region Client compatibillity check code

		/// <summary>
		/// Fixed at 3 and hidden from the property grid. It has no setting key and is never read
		/// from the registry or the file.
		/// </summary>
		[Browsable(false)]
		public int eTONATransmitAttemptsBeforeNotification { get { return 3; } }

		#region related enum
		public enum InstallationType
		{
			Undefined = -1,
			Server,
			Client,
			NonNetwork,
			ClientServer
		};
		#endregion
		#region Noah 4  eTONAInstallationType
		/// <summary>
		/// Noah 4  eTONAInstallationType
		/// </summary>
		[Description("")]
		[Category("Noah 4 InstallationInfo ")]
		public InstallationType eTONAInstallationType { get; private set; }

		#endregion
		#region Noah 4  EngineInstallationType
		/// <summary>
		/// Noah 4  EngineInstallationType = -1:undefined, 0:server, 1:client, 2:nonnetwork, 3:clientserver
		/// </summary>
		[Description( "" )]
		[Category( "Noah 4 InstallationInfo " )]
		public InstallationType EngineInstallationType { get; private set; }

		#endregion

		#endregion

		//---
		#endregion

		//---
		#endregion

    }
}
