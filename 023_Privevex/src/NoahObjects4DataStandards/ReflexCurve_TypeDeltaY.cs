namespace NoahObjects4DataStandards
{
    using System.Collections.Generic;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.privevex.com/Measurement/Admittance/501")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReflexCurve_TypeDeltaY : System.ComponentModel.INotifyPropertyChanged {
        private List<ReflexValuePointMeasured_Type> _deltaYPoints;
        
        private decimal _g0;
        
        private decimal _b0;
        
        private AdmittanceUnitMeasured_Type _measuredAdmittanceUnit;

        private static System.Xml.Serialization.XmlSerializer serializer;

        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

        /// <remarks/>
        public ReflexCurve_TypeDeltaY() {
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Pt", IsNullable=false)]
        public List<ReflexValuePointMeasured_Type> DeltaYPoints {
            get{return default(List<ReflexValuePointMeasured_Type>);}
            set{}
        }
        
        /// <remarks/>
        public decimal G0 {
            get{return default(decimal);}
            set{}
        }
        
        /// <remarks/>
        public decimal B0 {
            get{return default(decimal);}
            set{}
        }
        
        /// <remarks/>
        public AdmittanceUnitMeasured_Type MeasuredAdmittanceUnit {
            get{return default(AdmittanceUnitMeasured_Type);}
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
        ///  Serializes current ReflexCurve_TypeDeltaY object into an XML document </summary>
        /// <returns> string XML value </returns>
        public virtual string Serialize() {
            return default(string);
        }

        /// <summary>
        ///  Deserializes workflow markup into an ReflexCurve_TypeDeltaY object </summary>
        /// <param name="input">
        ///  string workflow markup to deserialize </param>
        /// <param name="obj">
        ///  Output ReflexCurve_TypeDeltaY object </param>
        /// <param name="exception">
        ///  output Exception value if deserialize failed </param>
        /// <returns> true if this XmlSerializer can deserialize the object; otherwise, false </returns>
        public static bool Deserialize(string input, out ReflexCurve_TypeDeltaY obj, out System.Exception exception) {
            obj = default(ReflexCurve_TypeDeltaY);
            exception = default(System.Exception);
            return default(bool);
        }

        /// <summary>
        ///  Deserializes workflow markup into an ReflexCurve_TypeDeltaY object </summary>
        /// <param name="input">
        ///  string workflow markup to deserialize </param>
        /// <param name="obj">
        ///  Output ReflexCurve_TypeDeltaY object </param>
        /// <returns> true if this XmlSerializer can deserialize the object; otherwise, false </returns>
        public static bool Deserialize(string input, out ReflexCurve_TypeDeltaY obj) {
            obj = default(ReflexCurve_TypeDeltaY);
            return default(bool);
        }

        /// <summary>
        ///  Deserializes workflow markup into an ReflexCurve_TypeDeltaY object </summary>
        /// <param name="input"> string workflow markup to deserialize </param>
        /// <returns> Output ReflexCurve_TypeDeltaY object </returns>
        public static ReflexCurve_TypeDeltaY Deserialize(string input) {
            return default(ReflexCurve_TypeDeltaY);
        }

        /// <summary>
        ///  Serializes current ReflexCurve_TypeDeltaY object into file </summary>
        /// <param name="fileName"> full path of outupt xml file </param>
        /// <param name="exception"> output Exception value if failed </param>
        /// <returns> true if can serialize and save into file; otherwise, false </returns>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = default(System.Exception);
            return default(bool);
        }

        /// <summary>
        ///  Serializes current ReflexCurve_TypeDeltaY object into file </summary>
        /// <param name="fileName"> full path of outupt xml file </param>
        public virtual void SaveToFile(string fileName) {
        }

        /// <summary>
        ///  Deserializes xml markup from file into an ReflexCurve_TypeDeltaY object </summary>
        /// <param name="fileName"> string xml file to load and deserialize </param>
        /// <param name="obj"> Output ReflexCurve_TypeDeltaY object </param>
        /// <param name="exception"> output Exception value if deserialize failed </param>
        /// <returns> true if this XmlSerializer can deserialize the object; otherwise, false </returns>
        public static bool LoadFromFile(string fileName, out ReflexCurve_TypeDeltaY obj, out System.Exception exception) {
            obj = default(ReflexCurve_TypeDeltaY);
            exception = default(System.Exception);
            return default(bool);
        }

        /// <summary>
        ///  Deserializes xml markup from file into an ReflexCurve_TypeDeltaY object </summary>
        /// <param name="fileName"> string xml file to load and deserialize </param>
        /// <param name="obj"> Output ReflexCurve_TypeDeltaY object </param>
        /// <returns> true if this XmlSerializer can deserialize the object; otherwise, false </returns>
        public static bool LoadFromFile(string fileName, out ReflexCurve_TypeDeltaY obj) {
            obj = default(ReflexCurve_TypeDeltaY);
            return default(bool);
        }

        /// <summary>
        ///  Deserializes xml markup from file into an ReflexCurve_TypeDeltaY object </summary>
        /// <param name="fileName"> string xml file to load and deserialize </param>
        /// <returns> Output ReflexCurve_TypeDeltaY object </returns>
        public static ReflexCurve_TypeDeltaY LoadFromFile(string fileName) {
            return default(ReflexCurve_TypeDeltaY);
        }

        /// <summary>
        ///  Deserializes xml markup from a stream into an ReflexCurve_TypeDeltaY object </summary>
        /// <param name="s"> IO.Stream object to load and deserialize, must be System.IO.Stream </param>
        /// <returns> Output ReflexCurve_TypeDeltaY object </returns>
        public static ReflexCurve_TypeDeltaY Deserialize(System.IO.Stream s) {
            return default(ReflexCurve_TypeDeltaY);
        }
    }
}
