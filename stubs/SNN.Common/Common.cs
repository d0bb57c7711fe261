// Stand-in for the maker's shared installer library SNN.Common that 033 calls: the installation parameters it is
// given, and zip extraction handed on to SharpZipLib (which handles password-protected packages).
using ICSharpCode.SharpZipLib.Zip;

namespace SNN.Common
{
    public static class Config
    {
        public static string InstallationPath { get; private set; }
        public static string InstallationType { get; private set; }

        public static void SetInstallationParams(string installationPath, string installationType)
        {
            InstallationPath = installationPath;
            InstallationType = installationType;
        }
    }

    public static class Util
    {
        /// <summary>Unpacks the zip into outFolder; an encrypted entry needs the right password, else ZipException.</summary>
        public static void ExtractZipFile(string archiveFilename, string password, string outFolder)
        {
            new FastZip { Password = string.IsNullOrEmpty(password) ? null : password }.ExtractZip(archiveFilename, outFolder, null);
        }
    }
}
