// Stand-in for NOAHBSIntegServerDBCore's settings classes (outside code): the configuration types and the
// XML-serializable settings of each, which Update() reloads from the preference of their type.
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace NOAHBSIntegServerDBCore
{
    public enum ConfigurationType
    {
        NoahWSControllerTool,
        NoahWSImportTool,
        NoahWSExportTool,
        NoahWSIToolMO,
        NoahWSIToolMU,
        NoahEmailConfigurationSettings,
        NoahWSIToolWebIntrDb,
    }

    public abstract class PreferenceSettings
    {
        protected abstract ConfigurationType PreferenceType { get; }

        /// <summary>
        /// Takes the values stored in the preference of this type, if one was put.
        /// </summary>
        public void Update()
        {
            byte[] data = NoahBSIntegServerDblayer.GetPreference((int)PreferenceType);
            if (data == null)
                return;
            object stored = new XmlSerializer(GetType()).Deserialize(new MemoryStream(data));
            foreach (PropertyInfo property in GetType().GetProperties())
                if (property.CanRead && property.CanWrite)
                    property.SetValue(this, property.GetValue(stored));
        }
    }

    public class ConfigurationSettings : PreferenceSettings
    {
        protected override ConfigurationType PreferenceType => ConfigurationType.NoahWSControllerTool;
        public string Name { get; set; }
        public string NoahSiteIdentification { get; set; }
        public string BackEndWebServiceName { get; set; }
        public string BackEndWebServiceUrl { get; set; }
    }

    public class ImportConfigurationSettings : PreferenceSettings
    {
        protected override ConfigurationType PreferenceType => ConfigurationType.NoahWSImportTool;
    }

    public class ExportConfigurationSettings : PreferenceSettings
    {
        protected override ConfigurationType PreferenceType => ConfigurationType.NoahWSExportTool;
        public string ExportFolder { get; set; }
    }

    public class EmailConfigurationSettings : PreferenceSettings
    {
        protected override ConfigurationType PreferenceType => ConfigurationType.NoahEmailConfigurationSettings;
    }

    public class NoahWebIntrDbConfigurationSettings : PreferenceSettings
    {
        protected override ConfigurationType PreferenceType => ConfigurationType.NoahWSIToolWebIntrDb;
    }

    /// <summary>
    /// The server tool collection editor; only its static change event is used here.
    /// </summary>
    public class WSServerToolCollectionEditor
    {
        public static event PropertyValueChangedEventHandler WSServerToolPropertyValueChanged;
    }
}
