/*
 * Registers this tool as an application in the client, or removes it, over a connector session.
 * Connect must run first because Install and Uninstall use the NoahClient it stores, and
 * Disconnect closes that session afterwards. Host and port come from app settings, read from
 * alternate keys when a debugger is attached. Install builds an InstallAsApplication from
 * configuration and ConfigHandler values, attaches it to the client, sets managed licences,
 * colours and the font flag, then commits it. Uninstall removes the tool by its configured name.
 */
using System;

using System.Diagnostics;
using log4net;
using System.Configuration;
using Privevex.Noah.ClientIF;
using static Privevex.Noah.ClientIF.Common;
using PRIVEVEX.Noah.CommonUtil;
using static log4net.l;
namespace NoahNetworkTool
{
    class RegisterApp
    {

        private INoahClient NoahClient = null;
        private Privevex.Noah.ClientIF.NoahClientConnect NCConnect;
        private string _companyName;
        private int InstanceID = 0;
        private string UtilityName;
        private NoahAppType UtilityType;
        private string UtilityCmdLineArgs;
        /// <summary>
        /// Host and port come from the alternate keys under a debugger, otherwise from the normal
        /// keys. A null value falls back to the normal key.
        /// </summary>
        public void Connect()
        {
            string NoahClientPort;
            string NoahClientHost;

            if (Debugger.IsAttached)
            {
                NoahClientPort = ConfigurationManager.AppSettings[ConfigConstants.NoahAppPortAlt];
                NoahClientHost = ConfigurationManager.AppSettings[ConfigConstants.NoahAppHostAlt];
            }
            else
            {
                NoahClientPort = ConfigurationManager.AppSettings[ConfigConstants.NoahAppPort];
                NoahClientHost = ConfigurationManager.AppSettings[ConfigConstants.NoahAppHost];
            }
            log.Debug("Before Connect()");

            string Host = "";
            string Port = "";

            try
            {


                if (NoahClientHost != null)
                    Host = NoahClientHost;
                else
                    Host = ConfigurationManager.AppSettings[ConfigConstants.NoahAppHost];

                if (NoahClientPort != null)
                    Port = NoahClientPort;
                else
                    Port = ConfigurationManager.AppSettings[ConfigConstants.NoahAppPort];
            }

            catch (Exception)
            {
                if (NoahClientHost == null)
                    NCConnect.Start();
                else
                {
                    Host = NoahClientHost;
                    if (NoahClientPort == null)
                        throw new Exception("NOAH port not specified.");
                    Port = NoahClientPort;
                }
                if (NCConnect.Lasterror != null)
                {
                    if (NoahClientHost == null)
                        throw new Exception("NOAH Host not specified in configuration file. Install / Repair QuaroRio Client.");
                    else if (NoahClientPort == null)
                        throw new Exception("NOAH port not specified.");
                }
            }

            // Convert.ToInt32 throws FormatException when the port text is not numeric, and turns
            // a null port into 0.
            ConnectUsingConnector conClient = new ConnectUsingConnector(Host, Convert.ToInt32(Port));
            NoahClient = conClient.Connect();

            // A null client becomes an exception, so Main's try block skips Install or Uninstall.
            if (!(NoahClient != null))
                throw new Exception("No values return Connect()");

        }

        /// <summary>
        /// Errors are logged rather than rethrown, which lets Main call this in a finally block
        /// even after a failed Connect.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                NoahClient.Disconnect();
            }
            catch (Exception e)
            {
                log.Error(Text.GetString(ResID.NPERR_DISCONNECT), e);
            }
        }

        /// <summary>
        /// exeStartIn is the start-in folder recorded for the installed tool; Main passes the
        /// executable's directory.
        /// </summary>
        public void Install(string exeStartIn)
        {
            string[] licenseNames;
            int MaxLicence;

            IAppLicense UtilityLicense;

            // InstanceID here is the current process id, whereas NetworkTest asks the client core
            // for it.
            InstanceID = System.Diagnostics.Process.GetCurrentProcess().Id;

            ConfigHandler confHandler = ConfigHandler.Instance;

            IAppLicense NetUtilityLicense;
            NetUtilityLicense = confHandler.NetUtilityLicense;
            // A missing licence object stops the install before anything is sent to the client.
            if (NetUtilityLicense == null)
            {
                throw new Exception("Configuration file has problem (no NetUtilityLicense)");
            }
            else
            {
                UtilityLicense = NetUtilityLicense;
            }

            UtilityName = ConfigurationManager.AppSettings[ConfigConstants.NetUtilName];

            UtilityType = NoahAppType.Tool;
            if (UtilityType == NoahAppType.Tool)
            {
                UtilityCmdLineArgs = ConfigurationManager.AppSettings["NetPerfArgs"];
            }
            else
            {
                UtilityCmdLineArgs = ConfigurationManager.AppSettings["ConnectionArgs"];
            }

            //NOAH spefics parameters 
            string UtilityHelpFile = ConfigurationManager.AppSettings[ConfigConstants.NetUtilHelpFile];
            // A missing help-file setting is sent as an empty string instead of null.
            if (UtilityHelpFile == null) UtilityHelpFile = "";

            string UtilityStartIN = exeStartIn;

            log.DebugFormat("Uitlity Details UtilityName-{0}, UtilityType-{1}, UtilityCmdLineArgs-{2}, UtilityHelpFile-{3}, UtilityStartIN-{4}", UtilityName, UtilityType, UtilityCmdLineArgs, UtilityHelpFile, UtilityStartIN);

            InstallAsApplication instClient = new InstallAsApplication(UtilityName, UtilityType, UtilityCmdLineArgs, UtilityHelpFile, UtilityStartIN);
            NoahClient.ClientInstall = instClient;

            licenseNames = new string[1];
            licenseNames[0] = confHandler.NetUtilityLicenseName;
            MaxLicence = confHandler.NetUtilityLicenseCount;

            // If the utility is going to use a limited license, then tell NOAH to manage
            // the limited license.
            if (licenseNames[0] != NoahConst.LICENSE_NOAH_FREE)
            {
                // A single licence name is sent with the maximum count taken from ConfigHandler,
                // and only when the name differs from the free-licence constant.
                instClient.SetLicensesManaged(licenseNames, MaxLicence, 0);
            }

            log.InfoFormat("picked up text colour as: {0}", Convert.ToString(confHandler.NetUtilityTextColourValue));
            log.InfoFormat("picked up main colour as: {0}", Convert.ToString(confHandler.NetUtilityMenuColourValue));
            log.InfoFormat("picked up back colour as: {0}", Convert.ToString(confHandler.NetUtilityMenuBackColourValue));
            log.InfoFormat("picked up font header must be true as: {0}", Convert.ToString(confHandler.NetUtilityFontHeaderMust));

            //NOAH 4.0 client check updates. 
            instClient.SetColours(confHandler.NetUtilityMenuColourValue, confHandler.NetUtilityMenuBackColourValue, confHandler.NetUtilityTextColourValue);
            instClient.IsFontHeaderMust = confHandler.NetUtilityFontHeaderMust;

            // The commit comes last, after licences, colours and the font flag are set on
            // instClient.
            int InstallId = NoahClient.CommitInstall((int)StartMethod.ApplicationMenuBar);
        }

        /// <summary>
        /// Needs a prior Connect. The tool is identified only by the configured utility name, so
        /// that setting must match the name used at install.
        /// </summary>
        public void Uninstall()
        {
            UtilityName = ConfigurationManager.AppSettings[ConfigConstants.NetUtilName];
            NoahClient.Uninstall(UtilityName);
        }
    }
}
