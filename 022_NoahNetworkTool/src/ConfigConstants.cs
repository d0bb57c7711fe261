/*
 * Names of the appSettings keys the tool reads; ConfigHandler reads the licence, colour and
 * font-header keys by these names.
 */
namespace NoahNetworkTool
{
    /// <summary>appSettings keys of the tool's config file.</summary>
    internal static class ConfigConstants
    {
        /// <summary>
        /// NoahAppPort and NoahAppHost are the defaults the usage text gives for the port and
        /// server options.
        /// </summary>
        internal const string NoahAppPort = "NoahAppPort";
        internal const string NoahAppHost = "NoahAppHost";
        internal const string NoahAppPortAlt = "NoahAppPortAlt";
        internal const string NoahAppHostAlt = "NoahAppHostAlt";
        internal const string NetUtilName = "NetUtilName";
        internal const string NetUtilHelpFile = "NetUtilHelpFile";
        internal const string NetUtilLicenseName = "NetUtilLicenseName";
        internal const string NetUtilLicenseCount = "NetUtilLicenseCount";
        internal const string NetUtilTextColour = "NetUtilTextColour";
        internal const string NetUtilMenuColour = "NetUtilMenuColour";
        internal const string NetUtilMenuBackColour = "NetUtilMenuBackColour";
        internal const string NetUtilFontHeaderMust = "NetUtilFontHeaderMust";
    }
}
