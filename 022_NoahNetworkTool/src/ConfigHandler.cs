/*
 * Reads the tool's appSettings once, on first use of Instance, and keeps the results in read-only
 * properties. The licence is built only when a licence name is set; otherwise NetUtilityLicense
 * stays null, and reading the licence name or count then throws.
 */
using System;
using System.Configuration;
using System.Drawing;
using Privevex.Noah.ClientIF;

namespace NoahNetworkTool
{
    /// <summary>
    /// The tool's install settings from the config file: its licence (none without a licence
    /// name), menu colours (HTML colour names or #RRGGBB) and whether the font header is a must.
    /// </summary>
    internal sealed class ConfigHandler
    {
        private static ConfigHandler instance;

        /// <summary>
        /// Created on first access; a setting that fails to convert makes that access throw, and
        /// the next access tries again because nothing was stored.
        /// </summary>
        internal static ConfigHandler Instance => instance ?? (instance = new ConfigHandler());

        internal IAppLicense NetUtilityLicense { get; }
        internal string NetUtilityLicenseName => NetUtilityLicense.Name;
        internal int NetUtilityLicenseCount => NetUtilityLicense.Count;
        internal int NetUtilityTextColourValue { get; }
        internal int NetUtilityMenuColourValue { get; }
        internal int NetUtilityMenuBackColourValue { get; }
        internal bool NetUtilityFontHeaderMust { get; }

        private ConfigHandler()
        {
            string licenseName = ConfigurationManager.AppSettings[ConfigConstants.NetUtilLicenseName];
            if (licenseName != null)
            {
                // A missing count converts to 0; text that is not a whole number throws.
                NetUtilityLicense = new AppLicense(licenseName, Convert.ToInt32(ConfigurationManager.AppSettings[ConfigConstants.NetUtilLicenseCount]));
            }
            NetUtilityTextColourValue = ColourValue(ConfigConstants.NetUtilTextColour);
            NetUtilityMenuColourValue = ColourValue(ConfigConstants.NetUtilMenuColour);
            NetUtilityMenuBackColourValue = ColourValue(ConfigConstants.NetUtilMenuBackColour);
            // A missing key gives false; only the texts True and False, in any letter case, are
            // accepted.
            NetUtilityFontHeaderMust = Convert.ToBoolean(ConfigurationManager.AppSettings[ConfigConstants.NetUtilFontHeaderMust]);
        }

        private static int ColourValue(string key)
        {
            // A missing key gives Color.Empty, whose ARGB value is 0.
            return ColorTranslator.FromHtml(ConfigurationManager.AppSettings[key]).ToArgb();
        }

        private sealed class AppLicense : IAppLicense
        {
            internal AppLicense(string name, int count)
            {
                Name = name;
                Count = count;
            }

            public string Name { get; }
            public int Count { get; }
        }
    }
}
