/*
 * Keeps process-wide static settings in UserSettings.config in the common application data folder:
 * an installation GUID and two comma-separated lists of data type numbers. The static constructor
 * builds the collection and calls LoadSettings. LoadSettings reloads the collection, runs the
 * versioned upgrade in UpdateSettings, then reads each value through its property. Each property
 * setter persists through SetSetting, which saves the whole file on every write, and updates its
 * cached field only when the value changes. Read and write failures are traced and swallowed, so
 * callers get defaults instead of exceptions.
 */
using Privevex.Utility;
using System;
using System.Collections.Generic;
using System.IO;

namespace PRIVEVEX.Noah.CommonUtil
{
    public partial class NoahSettings
    {
        private static string SettingsPath = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Spine Data\\Configuration");
        private static string SettingsFileName = "UserSettings.config";
        private static string SettingsFilePath = System.IO.Path.Combine(SettingsPath, SettingsFileName);
        private static string keyVersion = "NoahSettings.Version";
        private static string keyNoahInstallationGuid = "NoahSettings.NoahInstallationGuid";

        /// <summary>
        ///  Span settings version, for handle upgrades.
        /// </summary>
        private static int SettingsVersion = 4;
        private static string _NoahInstallationGuid;

        public const string DefaultLegacyValidationUncheckedDT       = "5,6,15,16"; // Version 1
        public const string DefaultLegacyValidationUncheckedDTVersion2 = "5,6,15,16"; // Version 2
        /// <summary>
        /// Cached list values; the getters turn null into an empty string.
        /// </summary>
        private static string _legacyValidationUncheckedDT = "";

        // DataTypes for Dates that NOT should be validated
        public const string DefaultNotValidatedDateTypes = "259,260,261,262,300,301,302"; // Version 3
        private static string _notValidatedDataTypes = "";

        /// <summary>
        /// Runs once per process before any static member is used, so the properties are loaded
        /// before the first access.
        /// </summary>
        static NoahSettings()
        {
            Settings = new SettingsCollection(SettingsFilePath, "NoahSettings");
            LoadSettings();
        }

        #region SettingsCollection holder

        private static SettingsCollection _settings;

        private static SettingsCollection Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        #endregion SettingsCollection holder

        #region Rutiner för lagring/inläsning av Settings
        /// <summary>
        /// True only while LoadSettings runs, so a nested call returns at once instead of
        /// reloading.
        /// </summary>
        private static bool InLoadSettings = false;
        private static void UpdateSettings()
        {
            // 	upgrade for Noah 3.4.3
            // add noah guid
            // add LegacyValidationUncheckedDT

            if (Settings.ContainsKey(keyVersion))
            {
                // Unboxing to int requires the stored version to be a boxed int; any other type
                // throws here.
                int SettingsVersion_local = (int) Settings[keyVersion];

                // The upgrade steps cascade on the stored version, so an older file gets every
                // later step. Example: version 2 skips this step, gets the default not-validated
                // types and a new GUID, then is stamped 4. The direct indexer writes reach disk
                // through the Save in the final SetSetting.
                if (SettingsVersion_local == 1)
                {
                    Settings[keyLegacyValidationUncheckedDT] = DefaultLegacyValidationUncheckedDT;
                }

                if (SettingsVersion_local <= 2)
                {
                    Settings[keyNotValidatedDataTypes] = DefaultNotValidatedDateTypes; // Version 3
                }

                if (SettingsVersion_local <= 3)
                {
                    NoahInstallationGuid = Guid.NewGuid().ToString(); // generate new
                }
            }
            else
            {
                // A missing version key means a fresh file, so all three values get defaults
                // through their setters, each of which saves the file.
                LegacyValidationUncheckedDT = DefaultLegacyValidationUncheckedDT;
                NotValidatedDataTypes = DefaultNotValidatedDateTypes;
                NoahInstallationGuid = Guid.NewGuid().ToString(); // generate new
            }

            // Stamps the current version, 4. Its Save also persists the direct indexer writes made
            // above.
            SetSetting(keyVersion, SettingsVersion);
        }

        /// <summary>
        /// UpdateSettings must run before the reads so the upgraded keys exist. The reads then go
        /// through the property setters, which write back only when a value differs from the cache.
        /// </summary>
        private static void LoadSettings()
        {
            // block recursive
            if (InLoadSettings) return;
            InLoadSettings = true;
            try
            {
                // Rebuilds the collection from the file, replacing the one the static constructor
                // created.
                Settings = new SettingsCollection(SettingsFilePath, "NoahSettings");

                UpdateSettings();

                NoahInstallationGuid = (string) GetSetting(keyNoahInstallationGuid, "");
                LegacyValidationUncheckedDT = (string) GetSetting(keyLegacyValidationUncheckedDT, DefaultLegacyValidationUncheckedDT);
                NotValidatedDataTypes = (string) GetSetting(keyNotValidatedDataTypes, DefaultNotValidatedDateTypes); // Version 3

                // now all values must be set
                // check if something is empty
                if (string.IsNullOrWhiteSpace(NoahInstallationGuid) ||
                    string.IsNullOrWhiteSpace(LegacyValidationUncheckedDT) ||
                    string.IsNullOrWhiteSpace(NotValidatedDataTypes))
                {
                    // fix values
                    UpdateSettings();

                    // Rereads after the second UpdateSettings so the properties reflect whatever
                    // it wrote.
                    NoahInstallationGuid = (string) GetSetting(keyNoahInstallationGuid, "");
                    LegacyValidationUncheckedDT = (string) GetSetting(keyLegacyValidationUncheckedDT, DefaultLegacyValidationUncheckedDT);
                    NotValidatedDataTypes = (string) GetSetting(keyNotValidatedDataTypes, DefaultNotValidatedDateTypes); // Version 3
                }
            }
            finally
            {
                // Cleared in finally so that an exception during loading does not block every
                // later call.
                InLoadSettings = false;
            }
        }

        /// <summary>
        /// Removes a key and saves at once. A null collection makes this do nothing, and failures
        /// are only traced.
        /// </summary>
        private static void RemoveSetting(string key)
        {
            try
            {
                if (Settings == null) return;
                Settings.Remove(key);
                Settings.Save();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("SpinesSettings failed, " + ex.Message);
            }
        }

        /// <summary>
        /// A null collection or a missing key returns the default, and an exception is traced and
        /// also returns the default.
        /// </summary>
        private static object GetSetting(string key, object defaultval)
        {
            try
            {
                if (Settings == null) return defaultval;
                if (!Settings.ContainsKey(key)) return defaultval;
                return Settings[key];
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("SpinesSettings failed, " + ex.Message);
                return defaultval;
            }
        }

        /// <summary>
        /// Each successful write saves the whole file immediately. With a null collection nothing
        /// is stored, and a failure is traced together with the key and the value.
        /// </summary>
        private static void SetSetting(string key, object val)
        {
            try
            {
                if (Settings == null)
                    return;

                Settings[key] = val;
                Settings.Save();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Set value " + key + " to " + val + ", FAILED: " + ex.Message);
            }
        }

        #endregion Rutiner för lagring/inläsning av Settings

        #region Settings
        public static string NoahInstallationGuid
        {
            get
            {
                if (_NoahInstallationGuid == null) _NoahInstallationGuid = "";
                return _NoahInstallationGuid;
            }
            set
            {
                // Comparing first avoids a file save when the value is unchanged. The cache is
                // still updated if SetSetting failed, because SetSetting swallows its errors.
                if (_NoahInstallationGuid == null || _NoahInstallationGuid != value)
                {
                    SetSetting(keyNoahInstallationGuid, value);
                    _NoahInstallationGuid = value;
                }
            }
        }
        public static string LegacyValidationUncheckedDT
        {
            get
            {
                if (_legacyValidationUncheckedDT == null) _legacyValidationUncheckedDT = "";
                return _legacyValidationUncheckedDT;
            }
            set
            {
                if (_legacyValidationUncheckedDT == null || _legacyValidationUncheckedDT != value)
                {
                    SetSetting(keyLegacyValidationUncheckedDT, value);
                    _legacyValidationUncheckedDT = value;
                }
            }
        }

        public static string NotValidatedDataTypes
        {
            get
            {
                if (_notValidatedDataTypes == null) _notValidatedDataTypes = "";
                return _notValidatedDataTypes;
            }
            set
            {
                if (_notValidatedDataTypes == null || _notValidatedDataTypes != value)
                {
                    SetSetting(keyNotValidatedDataTypes, value);
                    _notValidatedDataTypes = value;
                }
            }
        }

        /// <summary>
        /// Splits the legacy list on commas and keeps, in order, only the pieces int.TryParse
        /// accepts. Example: "5,6,15,16" gives 5, 6, 15, 16; "5,x,6" gives 5, 6; an empty string
        /// gives an empty list.
        /// </summary>
        public static List<int> GetLegacyValidationUncheckedDT()
        {
            List<int> ret = new List<int>();

            string[] arr = LegacyValidationUncheckedDT.Split(',');

            for (int i = 0; i < arr.Length; i++)
            {
                int v;
                if (int.TryParse(arr[i], out v))
                {
                    ret.Add(v);
                }
            }

            return ret;
        }

        /// <summary>
        /// Always true; no stored setting backs it.
        /// </summary>
        public static bool UseCOMConverters
        {
            get
            {
                // use c# converters
                return true;
            }
        }
        #endregion Settings
    }
}
