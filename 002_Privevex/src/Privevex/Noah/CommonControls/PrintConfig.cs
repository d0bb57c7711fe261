using System.IO;
using System.Xml.Serialization;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// The print layout's texts: two headlines and eight labelled patient fields. Stored as XML in the module
    /// configuration under ConfigurationKey.
    /// </summary>
    public class PrintConfig
    {
        public const string ConfigurationKey = "PrintConfig";

        /// <summary>True while no stored configuration was found and the empty layout is used.</summary>
        [XmlIgnore]
        public bool Initial;

        public string HeadLine1 = string.Empty;
        public string HeadLine2 = string.Empty;
        public string Label1 = string.Empty;
        public string Label2 = string.Empty;
        public string Label3 = string.Empty;
        public string Label4 = string.Empty;
        public string Label5 = string.Empty;
        public string Label6 = string.Empty;
        public string Label7 = string.Empty;
        public string Label8 = string.Empty;
        public PrintDisplayMember CmdDisplayMember1 = new PrintDisplayMember();
        public PrintDisplayMember CmdDisplayMember2 = new PrintDisplayMember();
        public PrintDisplayMember CmdDisplayMember3 = new PrintDisplayMember();
        public PrintDisplayMember CmdDisplayMember4 = new PrintDisplayMember();
        public PrintDisplayMember CmdDisplayMember5 = new PrintDisplayMember();
        public PrintDisplayMember CmdDisplayMember6 = new PrintDisplayMember();
        public PrintDisplayMember CmdDisplayMember7 = new PrintDisplayMember();
        public PrintDisplayMember CmdDisplayMember8 = new PrintDisplayMember();

        /// <summary>
        /// Loads the stored configuration into this object. Returns true when none is stored (the layout stays
        /// empty); a stored one that is not valid XML throws.
        /// </summary>
        public bool Init(Modules.ModuleAPI moduleAPI)
        {
            byte[] stored = moduleAPI.GetConfiguration(ConfigurationKey);
            if (stored == null || stored.Length == 0)
                return true;

            PrintConfig loaded = (PrintConfig)new XmlSerializer(typeof(PrintConfig)).Deserialize(new MemoryStream(stored));
            foreach (var field in typeof(PrintConfig).GetFields())
                if (!field.IsLiteral)
                    field.SetValue(this, field.GetValue(loaded));
            return false;
        }
    }

    /// <summary>
    /// The patient field one printed label shows; None shows nothing.
    /// </summary>
    public class PrintDisplayMember
    {
        public PatientObjectMemberName Id = PatientObjectMemberName.None;
    }
}
