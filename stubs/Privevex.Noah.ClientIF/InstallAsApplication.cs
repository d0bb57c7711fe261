// Stand-in for the application-install types of Privevex.Noah.ClientIF (outside code): what an application hands
// the server when it installs itself (ClientCore.CommitInstall records it).
namespace Privevex.Noah.ClientIF
{
    public enum NoahAppType { Tool, Type128 = 128 }

    public enum StartMethod { ApplicationMenuBar }

    public enum NetPerfReason { Manual }

    public interface IAppLicense
    {
        string Name { get; }
        int Count { get; }
    }

    public static class NoahConst
    {
        public const string LICENSE_NOAH_FREE = "NoahFree";
    }

    public class InstallAsApplication
    {
        public InstallAsApplication(string name, NoahAppType type, string commandLineArgs, string helpFile, string startIn)
        {
            Name = name;
            Type = type;
            CommandLineArgs = commandLineArgs;
            HelpFile = helpFile;
            StartIn = startIn;
        }

        public string Name { get; }
        public NoahAppType Type { get; }
        public string CommandLineArgs { get; }
        public string HelpFile { get; }
        public string StartIn { get; }
        public string[] LicenseNames { get; private set; }
        public int MaxLicenses { get; private set; }
        public int InitialLicenses { get; private set; }
        public int MenuColour { get; private set; }
        public int MenuBackColour { get; private set; }
        public int TextColour { get; private set; }
        public bool IsFontHeaderMust { get; set; }

        public void SetLicensesManaged(string[] licenseNames, int maxLicenses, int initialLicenses)
        {
            LicenseNames = licenseNames;
            MaxLicenses = maxLicenses;
            InitialLicenses = initialLicenses;
        }

        public void SetColours(int menuColour, int menuBackColour, int textColour)
        {
            MenuColour = menuColour;
            MenuBackColour = menuBackColour;
            TextColour = textColour;
        }
    }
}
