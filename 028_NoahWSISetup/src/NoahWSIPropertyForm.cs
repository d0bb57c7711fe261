/*
 * Lets a user edit one configuration object in a property grid and store it as XML in the
 * database. The constructor deserializes the settings file into the type chosen by the
 * configuration kind and shows it in the grid. Ok serializes the grid's current object and writes
 * the bytes as a preference keyed by that kind. GetSerializer and GetSerializerDeserialized switch
 * on the same kinds, so a new kind must be added to both. Edits in the grid or the collection
 * editor set IsDirty, which a successful save clears and Cancel checks before closing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using NOAHBSIntegServerDBCore;

namespace NoahWSISetup
{
  public partial class NoahWSIPropertyForm : Form
  {
    #region Fields
    /// <summary>
    /// Picks both the settings type used for XML and the integer key passed to PutPreference.
    /// </summary>
    private ConfigurationType _ConfigType;
    private string            _SettingsFileName;
    #endregion Fields

    #region Constructors
    public NoahWSIPropertyForm(string settingsFileName, ConfigurationType configType)
    {
      if (l.log.IsDebugEnabled)
        l.log.DebugFormat("Enter: {0}", MethodInfo.GetCurrentMethod().Name);

      /*
      *   Init Form
      */
      InitializeComponent();

      /*
      *   hookup events
      */
      WSServerToolCollectionEditor.WSServerToolPropertyValueChanged += WSServerToolCollectionEditor_WSServerToolPropertyValueChanged;


      /*
      *   Store filename
      */
      _SettingsFileName = settingsFileName;
      // Must be set before LoadSettingsFile runs, because loading switches on it to pick the type
      // to read.
      _ConfigType = configType;

      LoadSettingsFile(_SettingsFileName);
    }
    #endregion Constructors

    #region Methods
    /// <summary>
    /// Closes at once when nothing is unsaved; otherwise closes only if the user answers OK to the
    /// prompt.
    /// </summary>
    private void bntCancel_Click(object sender, EventArgs e)
    {
      bool cancel = false;
      if (IsDirty)
      {
        string message = string.Format("You did not save {0} settings to the database continue?", _ConfigType);
        var res = MessageBox.Show(this, message, "Information", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        cancel = (res == DialogResult.Cancel);
      }
      
      if (!cancel)
        Close();
    }

    private void bntOk_Click(object sender, EventArgs e)
    {
      try
      {
        if (l.log.IsDebugEnabled)
          l.log.DebugFormat("Enter: {0}", MethodInfo.GetCurrentMethod().Name);

        using (MemoryStream ms = new MemoryStream())
        {
          object        notUsed    = null;
          // The grid's selected object comes back through the ref argument and is what gets
          // serialized.
          XmlSerializer serializer = GetSerializer(ref notUsed);
          // For NoahWSIToolMO, NoahWSIToolMU or any other unhandled kind the serializer is null,
          // so nothing is written and IsDirty stays set.
          if (serializer != null)
          {
            serializer.Serialize(ms, notUsed);

            /*
            *   Save file to database
            */

            NoahBSIntegServerDblayer.PutPreference((int)_ConfigType, ms.ToArray());
            // Reached only after PutPreference returns without throwing.
            IsDirty = false;
          }
        }
      }
      catch (Exception ex)
      {
        // On failure the settings stay unsaved and IsDirty is left set, so a later Cancel still
        // warns.
        l.log.ErrorFormat("NoahWSISetup.NoahWSIPropertyForm::bntOk_Click: {0}", ex);

        MessageBox.Show(this, string.Format("Exception thrown: {0} the settings are not saved", ex),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        if (l.log.IsDebugEnabled)
          l.log.DebugFormat("Leave: {0}", MethodInfo.GetCurrentMethod().Name);
      }
    }


    private object DeserializeObject(string filename)
    {
      object     objectToBeConfigured = null;
      // Only the serializer is needed here; at load time the grid may have no selected object yet,
      // so the ref value is not used.
      XmlSerializer serializer = GetSerializer (ref objectToBeConfigured);
      /* read in file */
      using (FileStream fs = new FileStream(filename, FileMode.Open))
      {
        XmlTextReader reader = new XmlTextReader(fs);
        // Stops the reader from resolving external resources such as DTDs that the file refers to.
        reader.XmlResolver = null;
        // FileMode.Open throws if the file does not exist, and that exception leaves the
        // constructor.
        return GetSerializerDeserialized(serializer, reader);
      }
    }


    /// <summary>
    /// For example, with NoahWSImportTool the grid's object is cast to ImportConfigurationSettings,
    /// handed back in obj, and the serializer is built for that type; the cast throws if the grid
    /// holds another type.
    /// </summary>
    private XmlSerializer GetSerializer(ref object obj)
    { 		
      XmlSerializer serializer = null;  
      switch (_ConfigType)
      {
      case ConfigurationType.NoahWSControllerTool:
        ConfigurationSettings csetting = (ConfigurationSettings)propertyGrid1.SelectedObject; 
        obj = csetting;
        serializer = new XmlSerializer(typeof(ConfigurationSettings));
        break;
      case ConfigurationType.NoahWSImportTool:
        ImportConfigurationSettings iConfig = (ImportConfigurationSettings)propertyGrid1.SelectedObject;
        obj = iConfig;
        serializer = new XmlSerializer(typeof(ImportConfigurationSettings));
        break;
      case ConfigurationType.NoahWSExportTool:
        ExportConfigurationSettings eConfig = (ExportConfigurationSettings)propertyGrid1.SelectedObject;
        obj = eConfig;
        serializer = new XmlSerializer(typeof(ExportConfigurationSettings));
        break;
      case ConfigurationType.NoahWSIToolMO:
        break;
      case ConfigurationType.NoahWSIToolMU:
        break;
      case ConfigurationType.NoahEmailConfigurationSettings:
        EmailConfigurationSettings eConfigSettings = (EmailConfigurationSettings)propertyGrid1.SelectedObject;
        obj = eConfigSettings;
        serializer = new XmlSerializer(typeof(EmailConfigurationSettings));
        break;
      case ConfigurationType.NoahWSIToolWebIntrDb:
        NoahWebIntrDbConfigurationSettings dbConfigSettings = (NoahWebIntrDbConfigurationSettings)propertyGrid1.SelectedObject;
        obj = dbConfigSettings;
        serializer = new XmlSerializer(typeof(NoahWebIntrDbConfigurationSettings));
        break;
      default:
        break;
      }

      return serializer;
    }

    /// <summary>
    /// Returns null without reading for NoahWSIToolMO, NoahWSIToolMU and unhandled kinds, which
    /// also covers the null serializer case.
    /// </summary>
    private object GetSerializerDeserialized(XmlSerializer serializer, XmlReader reader)
    {
      object obj = null;
      switch (_ConfigType)
      {
      case ConfigurationType.NoahWSControllerTool:
        return (serializer.Deserialize(reader) as ConfigurationSettings);
      case ConfigurationType.NoahWSImportTool:
        return (serializer.Deserialize(reader) as ImportConfigurationSettings);
      case ConfigurationType.NoahWSExportTool:
        return (serializer.Deserialize(reader) as ExportConfigurationSettings);
      case ConfigurationType.NoahWSIToolMO:
        break;
      case ConfigurationType.NoahWSIToolMU:
        break;
      case ConfigurationType.NoahEmailConfigurationSettings:
        return (serializer.Deserialize(reader) as EmailConfigurationSettings);
      case ConfigurationType.NoahWSIToolWebIntrDb:
        return (serializer.Deserialize(reader) as NoahWebIntrDbConfigurationSettings);
      default:
        break;
      }

      return obj;
    }


    private void LoadSettingsFile(string file)
    {
      object objectToBeConfigured = null;

      // With a null or empty name nothing is read, so the grid is given null and shows no
      // properties.
      if (!string.IsNullOrEmpty(file))
      {
        objectToBeConfigured = DeserializeObject(file);
      }

      // If deserialization gives null for the controller tool, the grid's selection is left
      // unchanged.
      if (_ConfigType == ConfigurationType.NoahWSControllerTool)
      {
        ConfigurationSettings csettings = objectToBeConfigured as ConfigurationSettings;
        if (csettings != null )
        {
          // These overwrite whatever the file held, so the values shown and later saved carry this
          // machine's name and a fixed setup name.
          csettings.NoahSiteIdentification = Environment.MachineName;
          csettings.Name                   = "Noah Test Setup";
          csettings.BackEndWebServiceName  = Environment.MachineName;

          propertyGrid1.SelectedObject = csettings;
        }
      }
      else
      {
        propertyGrid1.SelectedObject = objectToBeConfigured;
      }
    }

    private void propGridConfig_PropertyChanged(object s, PropertyValueChangedEventArgs e)
    {
      IsDirty = true;
    }

    /// <summary>
    /// Collection-editor edits go through a static event rather than the grid, so they need their
    /// own handler to mark the form dirty.
    /// </summary>
    private void WSServerToolCollectionEditor_WSServerToolPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
    {
      IsDirty = true;
    }
    #endregion Methods

    #region Properties
    /// <summary>
    /// Set by grid or collection-editor edits, cleared by a save, and read by Cancel to decide whether to warn.
    /// </summary>
    public bool IsDirty { get; set; }
    #endregion Properties
  }
}
