// Stand-in for Privevex.Noah.BusinessAPI (outside code), the members the internet-update parts (018, 020) use:
// sign-on, language, the installed modules, the installed Noah version, and the configuration database commands
// (*_CONFIG_INFODB), whose entries it keeps in the file %ProgramData%/PRIVEVEX/Noah/ConfigurationData.xml (or the
// file the environment variable NOAH_CONFIGURATION_DATA names) so that the plug-in and the download service (two
// processes) share them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NoahSystemCS_SharedLib;

namespace Privevex.Noah.BusinessAPI
{
    public enum NoahAppType
    {
        CfgDb
    }

    public class Manufacturer
    {
        public short Code { get; set; }
    }

    /// <summary>A module installed in Noah.</summary>
    public class Module
    {
        public int ModuleID { get; set; }

        public string Name { get; set; }

        public string ModuleVersionNumber { get; set; }

        public Manufacturer Manufacturer { get; set; }
    }

    public class NoahVersion
    {
        public int FileMajorPart { get; set; }

        public int FileMinorPart { get; set; }

        public int FileBuildPart { get; set; }
    }

    public class NoahProperties
    {
        public NoahVersion ClientVersion { get; set; }
    }

    public partial class BusinessAPI
    {
        /// <summary>The modules installed in this Noah (none unless some are added).</summary>
        public static readonly List<Module> InstalledModules = new List<Module>();

        public static string ConfigurationDataFile = Environment.GetEnvironmentVariable("NOAH_CONFIGURATION_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PRIVEVEX", "Noah", "ConfigurationData.xml");

        private NoahAppType? appType;

        public void Initialize(object host, NoahAppType appType)
        {
            this.appType = appType;
        }

        public int LanguageID => CultureInfo.CurrentUICulture.LCID;

        public IEnumerable<Module> Modules => InstalledModules;

        /// <summary>The installed Noah's version: the file version of this business layer.</summary>
        public static NoahProperties GetNoahProperties()
        {
            var version = FileVersionInfo.GetVersionInfo(typeof(BusinessAPI).Assembly.Location);
            return new NoahProperties { ClientVersion = new NoahVersion { FileMajorPart = version.FileMajorPart, FileMinorPart = version.FileMinorPart, FileBuildPart = version.FileBuildPart } };
        }

        public void Dispose()
        {
            appType = null;
        }

        partial void HandleSystemCommand(Noah4SystemCommand command, ref object result)
        {
            if (appType == null)
                throw new InvalidOperationException("BusinessAPI is not initialized.");
            var data = command.Data as Noah4ConfigurationDataByPropertyValue;
            lock (typeof(BusinessAPI))
            {
                var file = File.Exists(ConfigurationDataFile) ? XElement.Load(ConfigurationDataFile) : new XElement("ConfigurationData");
                var entries = file.Elements("Entry");
                switch (command.Command)
                {
                    case Noah4SystemCommandEnum.GET_CONFIG_INFODB:
                        var found = entries.Where(e => (string)e.Attribute("Scope") == data.Scope)
                            .Select(e => new Noah4ConfigurationDataByPropertyValue { Scope = data.Scope, Property = (string)e.Attribute("Property"), Value = (string)e.Attribute("Value") })
                            .ToArray();
                        result = found.Length == 0 ? null : found;
                        return;
                    case Noah4SystemCommandEnum.GET_ALL_CONFIG_SCOPES_INFODB:
                        result = entries.Select(e => (string)e.Attribute("Scope")).Distinct().ToArray();
                        return;
                    case Noah4SystemCommandEnum.ADD_CONFIG_INFODB:
                        file.Add(new XElement("Entry", new XAttribute("Scope", data.Scope), new XAttribute("Property", data.Property ?? ""), new XAttribute("Value", data.Value ?? "")));
                        break;
                    case Noah4SystemCommandEnum.REMOVE_CONFIG_INFODB:
                        entries.Where(e => (string)e.Attribute("Scope") == data.Scope).Remove();
                        break;
                    default:
                        return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigurationDataFile));
                file.Save(ConfigurationDataFile);
            }
        }
    }
}
