/*
 * Static helpers for showing help and for host details. Help files are found by appending the
 * language ID held in the shared LCID field to a base name in a directory, which defaults to this
 * assembly's folder; LCID starts as the current culture's and SetHelpLCID replaces it for all
 * later lookups. ShowHelp opens the file at a numeric topic through Windows Forms help.
 * GetNoahVersion asks a fresh ModuleAPI for the host version.
 */
namespace AudiogramModule.Implementation
{
    using Privevex.Noah.Modules;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    public static class Utility
    {
        public static bool IsPRIVEVEXAudModule(int ModuleID)
        {
            return true;
        }

        public static bool IsNoahInstalled()
        {
            return true;
        }

        /// <summary>
        /// LCID is read at call time, so a SetHelpLCID call changes every later file name.
        /// </summary>
        private static string BuildHelpFileName(string applicationDir, string fileName = "Audiogramhelp")
        {
            // One help file per language, for example Audiogramhelp1033.chm.
            return Path.Combine(applicationDir, fileName + LCID + ".chm");
        }

        /// <summary>
        /// No check is made, so any integer becomes part of later help file names.
        /// </summary>
        public static void SetHelpLCID(int NewLCID)
        {
            LCID = NewLCID;
        }

        public static bool LoadHelpText(HelpTextID ht)
        {
            // Uses the directory holding this module's assembly when the caller names none.
            return LoadHelpText(ht, Path.GetDirectoryName(GetExcecutingAssembly().Location));
        }

        public static bool LoadHelpText(HelpTextID ht, string LocationToNoahInst)
        {
            return ShowHelp(ht, BuildHelpFileName(LocationToNoahInst));
        }

        public static bool LoadHelpText(HelpTextID ht, string LocationToNoahInst, string helpFileName)
        {
            return ShowHelp(ht, BuildHelpFileName(LocationToNoahInst, helpFileName));
        }

        /// <summary>
        /// Opens the help file at the topic; false when the file is not there.
        /// </summary>
        private static bool ShowHelp(HelpTextID ht, string helpFile)
        {
            // A missing file returns false without opening anything.
            if (!File.Exists(helpFile))
                return false;
            // The topic ID is formatted with the invariant culture so its digits never depend on
            // the user's culture settings.
            Help.ShowHelp(null, helpFile, HelpNavigator.TopicId, ((int)ht).ToString(CultureInfo.InvariantCulture));
            return true;
        }

        private static Assembly GetExcecutingAssembly()
        {
            // Looked up on the first call only; later calls reuse the cached assembly.
            if (ExecutingAssembly == null)
                ExecutingAssembly = Assembly.GetExecutingAssembly();
            return ExecutingAssembly;
        }

        public static string GetText(string ResId)
        {
            return null;
        }

        private static void FatalError(string ResName, out int ErrorID, out string Titel, out string Msg)
        {
            ErrorID = 0;
            Titel = null;
            Msg = null;
        }

        private static bool GetError2(string ResID, out int ErrorID, out string Titel, out string Msg)
        {
            ErrorID = 0;
            Titel = null;
            Msg = null;
            return true;
        }

        public static void GetErrorText(string ResID, out int ErrorID, out string Titel, out string Msg)
        {
            ErrorID = 0;
            Titel = null;
            Msg = null;
        }

        public static void GetErrorText(string ResID, out string Titel, out string Msg)
        {
            Titel = null;
            Msg = null;
        }

        public static void ShowErrorWindowsMessageBox(string ResID)
        {
        }

        /// <summary>
        /// The version of the host the module is connected to; false when it is not connected.
        /// </summary>
        public static bool GetNoahVersion(out int Major, out int Minor)
        {
            // Set before the try so both values stay 0 when false is returned.
            Major = 0;
            Minor = 0;
            try
            {
                // Any exception raised while creating the API or reading its properties is turned
                // into a false result.
                Version version = new ModuleAPI().Properties.NoahVersion;
                Major = version.Major;
                Minor = version.Minor;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static Utility()
        {
            // Runs once on first use of the type; an en-US culture, for example, gives 1033.
            LCID = CultureInfo.CurrentCulture.LCID;
            ExecutingName = "AudiogramModule.exe";
            NoahAud2ModuleID = 65537;
            NoahAud3ModuleID = 65538;
        }

        /// <summary>
        /// Shared by every help call in the process.
        /// </summary>
        private static int LCID;

        private static Assembly ExecutingAssembly;

        private static readonly string ExecutingName;

        public static readonly int NoahAud2ModuleID;

        public static readonly int NoahAud3ModuleID;
    }
}
