namespace NoahObjects4DataStandards
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.privevex.com/Measurement/Admittance/501")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReflexValuePointMeasured_Type : System.ComponentModel.INotifyPropertyChanged {
        private decimal _time;
        
        private decimal _deltaG;
        
        private decimal _deltaB;

        private static System.Xml.Serialization.XmlSerializer serializer;

        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
        /// <remarks/>
        public decimal Time {
            get{return default(decimal);}
            set{}
        }
        
        /// <remarks/>
        public decimal DeltaG {
            get{return default(decimal);}
            set{}
        }
        
        /// <remarks/>
        public decimal DeltaB {
            get{return default(decimal);}
            set{}
        }

        private static System.Xml.Serialization.XmlSerializer Serializer {
            get{return default(System.Xml.Serialization.XmlSerializer);}
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add{}
            remove{}
        }

        /// <remarks/>
        public virtual void OnPropertyChanged(string propertyName) {
        }

        /// <summary>
        ///  Serializes current ReflexValuePointMeasured_Type object into an XML document </summary>
        /// <returns> string XML value </returns>
        public virtual string Serialize() {
            return default(string);
        }

        /// <summary>
        ///  Deserializes workflow markup into an ReflexValuePointMeasured_Type object </summary>
        /// <param name="input">
        ///  string workflow markup to deserialize </param>
        /// <param name="obj">
        ///  Output ReflexValuePointMeasured_Type object </param>
        /// <param name="exception">
        ///  output Exception value if deserialize failed </param>
        /// <returns> true if this XmlSerializer can deserialize the object; otherwise, false </returns>
        public static bool Deserialize(string input, out ReflexValuePointMeasured_Type obj, out System.Exception exception) {
            obj = default(ReflexValuePointMeasured_Type);
            exception = default(System.Exception);
            return default(bool);
        }

        /// <summary>
        ///  Deserializes workflow markup into an ReflexValuePointMeasured_Type object </summary>
        /// <param name="input">
        ///  string workflow markup to deserialize </param>
        /// <param name="obj">
        ///  Output ReflexValuePointMeasured_Type object </param>
        /// <returns> true if this XmlSerializer can deserialize the object; otherwise, false </returns>
        public static bool Deserialize(string input, out ReflexValuePointMeasured_Type obj) {
            obj = default(ReflexValuePointMeasured_Type);
            return default(bool);
        }

        /// <summary>
        ///  Deserializes workflow markup into an ReflexValuePointMeasured_Type object </summary>
        /// <param name="input"> string workflow markup to deserialize </param>
        /// <returns> Output ReflexValuePointMeasured_Type object </returns>
        public static ReflexValuePointMeasured_Type Deserialize(string input) {
            return default(ReflexValuePointMeasured_Type);
        }

        /// <summary>
        ///  Serializes current ReflexValuePointMeasured_Type object into file </summary>
        /// <param name="fileName"> full path of outupt xml file </param>
        /// <param name="exception"> output Exception value if failed </param>
        /// <returns> true if can serialize and save into file; otherwise, false </returns>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = default(System.Exception);
            return default(bool);
        }

        /// <summary>
        ///  Serializes current ReflexValuePointMeasured_Type object into file </summary>
        /// <param name="fileName"> full path of outupt xml file </param>
        public virtual void SaveToFile(string fileName) {
        }

        /// <summary>
        ///  Deserializes xml markup from file into an ReflexValuePointMeasured_Type object </summary>
        /// <param name="fileName"> string xml file to load and deserialize </param>
        /// <param name="obj"> Output ReflexValuePointMeasured_Type object </param>
        /// <param name="exception"> output Exception value if deserialize failed </param>
        /// <returns> true if this XmlSerializer can deserialize the object; otherwise, false </returns>
        public static bool LoadFromFile(string fileName, out ReflexValuePointMeasured_Type obj, out System.Exception exception) {
            obj = default(ReflexValuePointMeasured_Type);
            exception = default(System.Exception);
            return default(bool);
        }

        /// <summary>
        ///  Deserializes xml markup from file into an ReflexValuePointMeasured_Type object </summary>
        /// <param name="fileName"> string xml file to load and deserialize </param>
        /// <param name="obj"> Output ReflexValuePointMeasured_Type object </param>
        /// <returns> true if this XmlSerializer can deserialize the object; otherwise, false </returns>
        public static bool LoadFromFile(string fileName, out ReflexValuePointMeasured_Type obj) {
            obj = default(ReflexValuePointMeasured_Type);
            return default(bool);
        }

        /// <summary>
        ///  Deserializes xml markup from file into an ReflexValuePointMeasured_Type object </summary>
        /// <param name="fileName"> string xml file to load and deserialize </param>
        /// <returns> Output ReflexValuePointMeasured_Type object </returns>
        public static ReflexValuePointMeasured_Type LoadFromFile(string fileName) {
            return default(ReflexValuePointMeasured_Type);
        }

        /// <summary>
        ///  Deserializes xml markup from a stream into an ReflexValuePointMeasured_Type object </summary>
        /// <param name="s"> IO.Stream object to load and deserialize, must be System.IO.Stream </param>
        /// <returns> Output ReflexValuePointMeasured_Type object </returns>
        public static ReflexValuePointMeasured_Type Deserialize(System.IO.Stream s) {
            return default(ReflexValuePointMeasured_Type);
        }
    }
}
