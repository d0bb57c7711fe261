/*
 * Holds the command line settings that NOAH Main and its modules pass when starting a business or
 * module API client, as public fields filled through constructors. CmdLineBusinessAPI extends
 * CmdLineModuleAPI, so a business argument set also carries every module field, and it hides the
 * base prefix and module key constants with its own. NoahLicenseLock separately exposes one shared
 * object for NOAH locks.
 */
using System;
using PRIVEVEX.Noah.API.BusinessAccess;

namespace PRIVEVEX.Noah.CommonUtil
{
    /// <summary>
    /// Used for parsing command line arguments for the business api from NOAH Main.
    /// arg structure: 
    /// -NoahBusinessAPI,AppToConnect=<AppToConnectType>,Module=<int>,StartHidden=<true/false>,PlugIn=<link>
    /// </summary>
    public class CmdLineBusinessAPI : CmdLineModuleAPI
    {
        /// <summary>
        /// AppToConnect keeps its default, BusinessSystem, because that member is 0, and PlugIn
        /// stays null.
        /// </summary>
        public CmdLineBusinessAPI()
        {
            this.ModuleID = null;
            this.StartHidden = null;
        }

        /// <summary>
        /// PlugIn stays null here; use the four-argument overload to name a plug-in.
        /// </summary>
        public CmdLineBusinessAPI(AppToConnectType appToConnect, int? moduleID, bool? startHidden)
        {
            this.AppToConnect = appToConnect;
            this.ModuleID = moduleID;
            this.StartHidden = startHidden;
        }

        public CmdLineBusinessAPI(AppToConnectType appToConnect, int? moduleID, bool? startHidden, string plugIn)
        {
            this.AppToConnect = appToConnect;
            this.ModuleID = moduleID;
            this.StartHidden = startHidden;
            this.PlugIn = plugIn;
        }

        /// <summary>
        /// Explicit numbers keep each member's integer value unchanged if members are reordered or
        /// added.
        /// </summary>
        public enum AppToConnectType
        {
            BusinessSystem = 0,
            PatientManager = 1,
            UserManager = 2,
            NoahConsole = 3,
            NotStartedByNoah = 4,
        }

        /// <summary>
        /// NoahKey and ModuleKey hide the base constants of the same name, so the string you get
        /// depends on whether you write CmdLineBusinessAPI or CmdLineModuleAPI before the dot.
        /// Unlike the base keys, these carry no trailing "=".
        /// </summary>
        public const string NoahKey = "-NoahBusinessAPI";
        public const string ModuleKey = "Module";
        public const string AppToConnectKey = "AppToConnect";
        public const string StartHiddenKey = "StartHidden";
        public const string PlugInToActivate = "PlugIn";

        public AppToConnectType AppToConnect;
        public bool? StartHidden;
        public string PlugIn;
    }

    /// <summary>
    /// Used for parsing command line arguments for the module api from NOAH Main and other NOAH modules. Arg structure:
    /// -NoahModuleAPI,Module=<int>,Action=<int>,UnboundAction=<int>,ArchivedAction=<int>,ActionGroup=<string>,Print=<bool>
    /// </summary>
    public class CmdLineModuleAPI
    {
        public const string NoahKey = "-NoahModuleAPI";
        public const string ActionKey = "Action=";
        public const string UnboundActionKey = "UnboundAction=";
        public const string ArchivedActionKey = "AchivedAction=";
        public const string ModuleKey = "Module=";
        public const string PrintKey = "Print=";
        public const string ActionGroupKey = "ActionGroup=";

        // module indicates which module should be opened
        public int? ActionID;
        public int? UnboundActionID;
        public int? ArchivedActionID;
        public int? ModuleID;
        public DateTime? ActionGroup;
        public bool? Print;

        // The "Key:value;" form that Util.MakeCmdLineModuleAPI writes and ParseCmdLineModuleAPI reads.
        public string FunctionName;
        public ModuleType ModuleType;
        public string ModuleURI;
        public int? Timeout;
        public bool WriteTransactions;
        public string BusinessType;

        /// <summary>
        /// Null unless a constructor is given a value, and both parameterised constructors default
        /// it to null.
        /// </summary>
        public string CustomCmdLineArg = null;

        public CmdLineModuleAPI()
        {   
        }

        /// <summary>
        /// Sets every module field except the Key:value group that starts at FunctionName, which
        /// keeps its defaults.
        /// </summary>
        public CmdLineModuleAPI(int? moduleID, int? actionID, int? unboundActionID, int? archivedActionID, DateTime? actionGroup, bool? print, string customCmdLineArg = null)
        {
            this.ModuleID = moduleID;
            this.ActionID = actionID;
            this.UnboundActionID = unboundActionID;
            this.ArchivedActionID = archivedActionID;
            this.ActionGroup = actionGroup;
            this.Print = print;
            this.CustomCmdLineArg = customCmdLineArg;
        }

        /// <summary>
        /// ModuleID stays null here, and because actionGroup is not nullable, ActionGroup always
        /// ends up holding a value.
        /// </summary>
        public CmdLineModuleAPI(int? actionID, int? unboundActionID, int? archivedActionID, DateTime actionGroup, bool? print, string customCmdLineArg = null)
        {
            this.ActionID = actionID;
            this.UnboundActionID = unboundActionID;
            this.ArchivedActionID = archivedActionID;
            this.ActionGroup = actionGroup;
            this.Print = print;
            this.CustomCmdLineArg = customCmdLineArg;
        }
    }

    /// <summary>
    /// offers a lock object for NOAH locks
    /// </summary>
    public class NoahLicenseLock
    {
        /// <summary>
        /// Static, so every caller shares the same object whatever NoahLicenseLock instance it
        /// holds.
        /// </summary>
        public static object NoahLicenseLockObject;

        /// <summary>
        /// Runs once before the class is first used, so the object exists before any caller locks
        /// on it.
        /// </summary>
        static NoahLicenseLock()
        {            
            NoahLicenseLockObject = new object();
        }

        /// <summary>
        /// Instances carry no state, because the lock belongs to the type.
        /// </summary>
        public NoahLicenseLock()
        {
        }
    }
}
