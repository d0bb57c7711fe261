// Stand-in for NOAHBSIntegServerDBCore, the integration server's database layer (outside code): preferences are
// kept one file per preference id under PreferenceFolder instead of in the server's database.
using System;
using System.IO;

namespace NOAHBSIntegServerDBCore
{
    public static class NoahBSIntegServerDblayer
    {
        /// <summary>
        /// Where the preferences are kept; a caller may point it elsewhere.
        /// </summary>
        public static string PreferenceFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NOAHBSIntegServerDBCore");

        public static void PutPreference(int preferenceId, byte[] data)
        {
            Directory.CreateDirectory(PreferenceFolder);
            File.WriteAllBytes(PreferenceFile(preferenceId), data);
        }

        /// <summary>
        /// The stored preference, or null when none was put.
        /// </summary>
        public static byte[] GetPreference(int preferenceId)
        {
            string file = PreferenceFile(preferenceId);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        private static string PreferenceFile(int preferenceId)
        {
            return Path.Combine(PreferenceFolder, preferenceId + ".xml");
        }
    }
}
