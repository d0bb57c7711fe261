/*
 * Loads network tuning settings from NetworkSettings.config in the common application data folder,
 * exposes them as public fields, derives a threshold from speed or load, and writes them back. The
 * constructor fetches the "Network" settings collection, hands it to the repository upgrade, and
 * only then reads values, so the fields reflect the upgraded data. ReadValues fills the scalar
 * fields with fixed defaults and fills two seven-entry arrays whose positions pair with fixed
 * keys. Save writes the same keys back in the same index order. CalcThressHold reads the
 * Thresshold and LoadPreDef arrays, so it needs ReadValues to have run first.
 */
using System;
using System.Configuration;
using System.IO;
using Privevex.Utility;

namespace PRIVEVEX.Noah.CommonUtil
{
    public class NetworkSettingCollections
    {
        #region Locals

        /// <summary>
        /// Path.Combine joins the all-users application data folder with a relative subfolder, so
        /// load and save share one machine-wide file.
        /// </summary>
        static readonly string SettingsPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Spine Data\\Configuration");
		static readonly string NetworkSettingsFilePath = Path.Combine(SettingsPath, "NetworkSettings.config");

        /// <summary>
        /// Fixed load boundaries from 0 to 30 in steps of 5, set in ReadValues. CalcThressHold
        /// compares a load only against entries 1 to 6, and Save never stores them.
        /// </summary>
        public uint[] LoadPreDef;
        /// <summary>
        /// Seven nullable entries: index i pairs with the i-th LoadUp key in ReadValues and Save,
        /// and null means the key was absent.
        /// </summary>
        public uint?[] Load;
        /// <summary>
        /// Seven nullable entries: index i pairs with the i-th Thresshold key in ReadValues and
        /// Save. CalcThressHold picks one of them by speed or load.
        /// </summary>
        public uint?[] Thresshold;
        public uint NetworkSpeed;
        public bool ShowMessages;
        public uint WaitTime;
        public uint ReconnectWaitTime;
        public uint PingWaitTime;
        public bool WAN;

        private SettingsCollection _SettingsCollection;

        #endregion Locals

        #region Constructors

        /// <summary>
        /// The order is required: the collection must exist before the upgrade can take it by ref,
        /// and values are read only after the upgrade has changed it.
        /// </summary>
        public NetworkSettingCollections()
        {
            _SettingsCollection = GetNetworkSettingsCollection();
            UpgradeRepository();
            ReadValues();
        }

        #endregion Constructors

        #region Methods

        #region Interface

        /// <summary>
        /// Builds a fresh collection bound to the network config file and its "Network" section on
        /// each call, and caches nothing.
        /// </summary>
        internal static SettingsCollection GetNetworkSettingsCollection()
        {
            SettingsCollection Settings = new SettingsCollection();
            Settings.Initilize(NetworkSettingsFilePath, "Network");
            return Settings;
        }

        private void UpgradeRepository()
        {
            // Passed by ref, so the upgrade may replace the field with another collection. Later
            // reads use whatever it leaves there.
            Update_UpdateRepository.UpdateSettingCollection(ref this._SettingsCollection);
        }

        private void ReadValues()
        {
            // Each cast unboxes the object GetSetting returns, so a stored value must be a boxed
            // value of exactly the cast type. A mismatch throws InvalidCastException here, outside
            // GetSetting's catch. The defaults apply only when the collection or the key is
            // missing.
            NetworkSpeed = (uint)GetSetting("NetworkSpeed", 0u);
            ShowMessages = (bool)GetSetting("ShowMessages", false);
            WaitTime = (uint)GetSetting("WaitTime", 12000u);
            WAN = (bool)GetSetting("WAN", false);
            ReconnectWaitTime = (uint)GetSetting("ReconnectWaitTime", 15000u);
            PingWaitTime = (uint)GetSetting("PingWaitTime", 3000u);

            // A missing key yields null rather than a number, and the nullable cast keeps it null.
            Load =
                new uint?[] 
					{
						(uint?)GetSetting("LoadUpToK256", null),
						(uint?)GetSetting("LoadUp512kToM2", null),
						(uint?)GetSetting("LoadUp3MToM10", null),
						(uint?)GetSetting("LoadUp11MToM45", null),
						(uint?)GetSetting("LoadUp54MToM155", null),
						(uint?)GetSetting("LoadUp155MToM622", null),
						(uint?)GetSetting("LoadUpGigabit", null),
					};

            LoadPreDef =
                new uint[] 
					{
						0,
						5,
						10,
						15,
						20,
						25,
						30,
					};

            Thresshold = new uint?[]
            {
                (uint?)GetSetting("Thresshold64kbps_K256", null),
                (uint?)GetSetting("Thresshold512kbps_M2", null),
                (uint?)GetSetting("Thresshold3Mbps_M10", null),
                (uint?)GetSetting("Thresshold11Mbps_M45", null),
                (uint?)GetSetting("Thresshold54Mbps_M155", null),
                (uint?)GetSetting("Thresshold155Mbps_M622", null),
                (uint?)GetSetting("Thresshold_Gigabit", null),
            };
        }

        /// <summary>
        /// Picks one Thresshold entry and, on the WAN path, multiplies it by a fixed factor. The
        /// NetworkSpeed parameter hides the field of the same name, so only the argument counts.
        /// The chosen entry must be non-null, because .Value on a null entry throws
        /// InvalidOperationException.
        /// </summary>
        public uint CalcThressHold(uint NetworkSpeed, uint? Load, bool IsWAN)
        {
            // Lookup dlowspeed, thooldef, tmillwait
            if (!IsWAN)
            {
                if (Load == null)
                {
                    // Without a load, speed picks the entry: 1024000 or more gives index 5, 512000
                    // or more gives index 3, 64000 or more gives index 2, and anything lower gives
                    // index 1. Indexes 0, 4 and 6 are never chosen on this path.
                    if (NetworkSpeed >= 1024000)
                    {
                        return Thresshold[5].Value;
                    }
                    else if (NetworkSpeed >= 512000)
                    {
                        return Thresshold[3].Value;
                    }
                    else if (NetworkSpeed >= 64000)
                    {
                        return Thresshold[2].Value;
                    }
                    else
                    {
                        return Thresshold[1].Value;
                    }
                }
                else
                {
                    // The comparisons are strictly greater, from the top boundary down: a load of
                    // 31 or more gives index 6, 26 to 30 gives 5, and so on down to 6 to 10 giving
                    // 1, with 5 or less giving 0. Example: a load of 12 is not above 15 but is
                    // above 10, so Thresshold[2] is returned.
                    if (Load > LoadPreDef[6])
                    {
                        return Thresshold[6].Value;
                    }
                    else if (Load > LoadPreDef[5])
                    {
                        return Thresshold[5].Value;
                    }
                    else if (Load > LoadPreDef[4])
                    {
                        return Thresshold[4].Value;
                    }
                    else if (Load > LoadPreDef[3])
                    {
                        return Thresshold[3].Value;
                    }
                    else if (Load > LoadPreDef[2])
                    {
                        return Thresshold[2].Value;
                    }
                    else if (Load > LoadPreDef[1])
                    {
                        return Thresshold[1].Value;
                    }
                    else
                    {
                        return Thresshold[0].Value;
                    }
                }
            }
            else
            {
                if (Load == null)
                {
                    // Uses the same speed bands as the non-WAN path, scaled by 11, 12, 14 or 23 as
                    // the speed falls.
                    if (NetworkSpeed >= 1024000)
                    {
                        return Thresshold[5].Value * 11;
                    }
                    else if (NetworkSpeed >= 512000)
                    {
                        return Thresshold[3].Value * 12;
                    }
                    else if (NetworkSpeed >= 64000)
                    {
                        return Thresshold[2].Value * 14;
                    }
                    else
                    {
                        return Thresshold[1].Value * 23;
                    }
                }
                else
                {
                    // Uses the same load bands as the non-WAN path, with factors rising from 10 in
                    // the top band to 23 in the bottom one. Example: a load of 12 with
                    // Thresshold[2] equal to 100 returns 100 * 14 = 1400.
                    if (Load > LoadPreDef[6])
                    {
                        return Thresshold[6].Value * 10;
                    }
                    else if (Load > LoadPreDef[5])
                    {
                        return Thresshold[5].Value * 11;
                    }
                    else if (Load > LoadPreDef[4])
                    {
                        return Thresshold[4].Value * 11;
                    }
                    else if (Load > LoadPreDef[3])
                    {
                        return Thresshold[3].Value * 12;
                    }
                    else if (Load > LoadPreDef[2])
                    {
                        return Thresshold[2].Value * 14;
                    }
                    else if (Load > LoadPreDef[1])
                    {
                        return Thresshold[1].Value * 20;
                    }
                    else
                    {
                        return Thresshold[0].Value * 23;
                    }
                }
            }


        }

        #endregion Interface

        #region Support

        /// <summary>
        /// A helper method that returns a setting or a default value if no setting is found.
        /// </summary>
        /// <param name="Key">The setting key.</param>
        /// <param name="DefaultValue">The default value.</param>
        /// <returns>The setting or the default value.</returns>
        private object GetSetting(string Key, object DefaultValue)
        {
            try
            {
                // A null collection or a missing key yields the default, and any exception from
                // the lookup is traced and also yields the default, so reads never throw from
                // here.
                if (_SettingsCollection == null) return DefaultValue;
                if (!_SettingsCollection.ContainsKey(Key)) return DefaultValue;
                return _SettingsCollection[Key];
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("XSettings failed, " + ex.Message);
                return DefaultValue;
            }
        }

        private void SetSetting(SettingsCollection Settings, string Key, object o)
        {
            // Assigns through the indexer only, and nothing reaches disk until Save calls SaveXML.
            Settings[Key] = o;
        }

        /// <summary>
        /// Writes every field under the same key ReadValues reads, with Load and Thresshold stored
        /// by index so null entries stay null. It then persists once with SaveXML at the end.
        /// LoadPreDef is not stored.
        /// </summary>
        public void Save()
        {
            SetSetting(_SettingsCollection, "NetworkSpeed", NetworkSpeed);
            SetSetting(_SettingsCollection, "WaitTime", WaitTime);
            SetSetting(_SettingsCollection, "ShowMessages", ShowMessages);
            SetSetting(_SettingsCollection, "WAN", WAN);
            SetSetting(_SettingsCollection, "ReconnectWaitTime", ReconnectWaitTime);
            SetSetting(_SettingsCollection, "PingWaitTime", PingWaitTime);

            SetSetting(_SettingsCollection, "LoadUpToK256", Load[0]);
            SetSetting(_SettingsCollection, "LoadUp512kToM2", Load[1]);
            SetSetting(_SettingsCollection, "LoadUp3MToM10", Load[2]);
            SetSetting(_SettingsCollection, "LoadUp11MToM45", Load[3]);
            SetSetting(_SettingsCollection, "LoadUp54MToM155", Load[4]);
            SetSetting(_SettingsCollection, "LoadUp155MToM622", Load[5]);
            SetSetting(_SettingsCollection, "LoadUpGigabit", Load[6]);
            SetSetting(_SettingsCollection, "Thresshold64kbps_K256", Thresshold[0]);
            SetSetting(_SettingsCollection, "Thresshold512kbps_M2", Thresshold[1]);
            SetSetting(_SettingsCollection, "Thresshold3Mbps_M10", Thresshold[2]);
            SetSetting(_SettingsCollection, "Thresshold11Mbps_M45", Thresshold[3]);
            SetSetting(_SettingsCollection, "Thresshold54Mbps_M155", Thresshold[4]);
            SetSetting(_SettingsCollection, "Thresshold155Mbps_M622", Thresshold[5]);
            SetSetting(_SettingsCollection, "Thresshold_Gigabit", Thresshold[6]);

            _SettingsCollection.SaveXML();
        }

        #endregion Support

        #endregion Methods
    }
}
