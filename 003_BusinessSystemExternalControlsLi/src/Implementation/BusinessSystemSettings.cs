using System;
using System.Collections.Generic;
using System.IO;
using Privevex.Utility;

namespace BusinessSystemExternalControlsLibrary.Implementation
{
    /// <summary>
    /// A server the business system connects to; the last one used is marked.
    /// </summary>
    public class ServerProfile
    {
        public string ServerName { get; set; }

        public bool IsLastUsedProfile { get; set; }
    }

    /// <summary>
    /// The business system's settings of the current user, kept in
    /// ApplicationData\PRIVEVEX\Noah\BusinessSystemSettings.xml. Server profile n is stored under
    /// "ServerProfile\n\ServerName" and "ServerProfile\n\IsLastUsedProfile", numbered from 0.
    /// </summary>
    public class BusinessSystemSettings
    {
        private static readonly string SettingsFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"PRIVEVEX\Noah\BusinessSystemSettings.xml");

        public IList<ServerProfile> GetServerProfiles()
        {
            var settings = new SettingsCollection(SettingsFilePath, "BusinessSystemSettings");
            var profiles = new List<ServerProfile>();
            for (int n = 0; settings.KeyExists(@"ServerProfile\" + n + @"\ServerName"); n++)
            {
                profiles.Add(new ServerProfile
                {
                    ServerName = (string)settings[@"ServerProfile\" + n + @"\ServerName"],
                    IsLastUsedProfile = Equals(settings[@"ServerProfile\" + n + @"\IsLastUsedProfile"], true),
                });
            }
            return profiles;
        }
    }
}
