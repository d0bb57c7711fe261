// Stand-in for Privevex.Noah.BusinessAPI (outside code), the members the internet-update parts (018, 020) and 003 use:
// sign-on, language, the installed modules, the installed Noah version, the Noah ES apps, and the configuration
// database commands (*_CONFIG_INFODB). All of it is read from the file %ProgramData%/PRIVEVEX/Noah/ConfigurationData.xml
// (or the file the environment variable NOAH_CONFIGURATION_DATA names), so that the plug-in and the download service
// (two processes) share it: <Noah Version="4.15.1"/>, <Module ModuleID Name ModuleVersionNumber Manufacturer/> per
// installed module, <NoahESApp/> per ES app, <User Name Role/> per user (read by the UserManager stand-in), and an
// <Entry Scope Property Value/> per configuration database entry (the commands write these). What the file lacks is
// empty (version 0.0.0, no modules, no apps).
using System;
using System.Collections.Generic;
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
        public static string ConfigurationDataFile = Environment.GetEnvironmentVariable("NOAH_CONFIGURATION_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PRIVEVEX", "Noah", "ConfigurationData.xml");

        private NoahAppType? appType;

        public void Initialize(object host, NoahAppType appType)
        {
            this.appType = appType;
        }

        public int LanguageID => CultureInfo.CurrentUICulture.LCID;

        public IEnumerable<Module> Modules => ReadConfigurationData().Elements("Module")
            .Select(e => new Module { ModuleID = (int)e.Attribute("ModuleID"), Name = (string)e.Attribute("Name"), ModuleVersionNumber = (string)e.Attribute("ModuleVersionNumber"), Manufacturer = new Manufacturer { Code = (short)(int)e.Attribute("Manufacturer") } })
            .ToList();

        /// <summary>The installed Noah's version (Version of the Noah element).</summary>
        public static NoahProperties GetNoahProperties()
        {
            Version version;
            if (!Version.TryParse((string)ReadConfigurationData().Element("Noah")?.Attribute("Version"), out version))
                version = new Version();
            return new NoahProperties { ClientVersion = new NoahVersion { FileMajorPart = version.Major, FileMinorPart = version.Minor, FileBuildPart = Math.Max(version.Build, 0) } };
        }

        public static XElement ReadConfigurationData()
        {
            lock (typeof(BusinessAPI))
                return File.Exists(ConfigurationDataFile) ? XElement.Load(ConfigurationDataFile) : new XElement("ConfigurationData");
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
                var file = ReadConfigurationData();
                var entries = file.Elements("Entry");
                switch (command.Command)
                {
                    case Noah4SystemCommandEnum.GetNoahESApps:
                        result = file.Elements("NoahESApp").Select(e => (object)new NoahDataObjects.NoahESApp()).ToList();
                        return;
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
