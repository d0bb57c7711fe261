using System.IO;
using System.Xml;

namespace NoahWebIntegration
{
    /// <summary>
    /// The WSI configuration check that WebIntegrationSettings runs before the settings are reloaded.
    /// </summary>
    internal static class WebIntegration
    {
        /// <summary>
        /// Updates the WSI config file when its level is below the WSI conformance level.
        /// </summary>
        internal static void EnsureWSIConfigIsLatest()
        {
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            if (File.Exists(Utility.WSIConfigFile))
                doc.Load(Utility.WSIConfigFile);

            if (Utility.GetWsiLevelAttribute(doc) < Utility.NoahWSIConformanceLevel)
                Utility.UpdateWSIConfigFile();
        }
    }
}
