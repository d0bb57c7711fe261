/*
 * Builds the audiogram profile paths under the machine-wide application data folder, creating the
 * folder when needed.
 */
using System;
using System.IO;

namespace Privevex.Noah.CommonControls
{
    public static class CommonConfig
    {
        public static String AudiogramProfilesPath
        {
            get
            {
                String pathCommonApplicationData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PRIVEVEX\\AudiogramModule");
                // Each read checks for the folder and creates it if missing, so callers get a path
                // that exists.
                if (!Directory.Exists(pathCommonApplicationData))
                {
                    Directory.CreateDirectory(pathCommonApplicationData);
                }
                return pathCommonApplicationData;
            }
        }

        public static String AudiogramProfileFileName
        {
            get
            {
                // Reading this also goes through AudiogramProfilesPath and so creates the folder,
                // but not the file itself.
                return System.IO.Path.Combine(AudiogramProfilesPath, "NoahAudiogramProfile.xml");
            }

        }
    }
}
