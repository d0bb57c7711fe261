using Privevex.Utility;

namespace PRIVEVEX.Noah.CommonUtil
{
    /// <summary>
    /// Brings the network settings repository into use: a collection not yet loaded is opened on
    /// the network settings file.
    /// </summary>
    internal static class Update_UpdateRepository
    {
        public static void UpdateSettingCollection(ref SettingsCollection settings)
        {
            if (settings == null)
                settings = NetworkSettingCollections.GetNetworkSettingsCollection();
        }
    }
}
