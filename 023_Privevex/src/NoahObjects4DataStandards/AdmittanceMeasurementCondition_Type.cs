namespace NoahObjects4DataStandards
{
    using System.Xml.Serialization;
    using System;
    using System.Text;
    using System.IO;
    using System.Xml;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.privevex.com/Measurement/Admittance/501")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AdmittanceMeasurementCondition_Type : object, System.ComponentModel.INotifyPropertyChanged
    {
        
        private SignalLevel_Type _signalLevel;
        
        private SignalType_Type _signalType;
        
        private SignalOutput_Type _signalOutput;
        
        private string _frequency;
        
        private string _pressure;
        
        private string _probeFrequency;
        
        private ReflexTestType_Type _testType;
        
        private Admittance_Type _canalVolume;

        private static XmlSerializer serializer;
        
        public SignalLevel_Type SignalLevel {
            get {
                return this._signalLevel;
            }
            set {
                this._signalLevel = value;
            }
        }

        public SignalType_Type SignalType {
            get {
                return this._signalType;
            }
            set {
                this._signalType = value;
            }
        }
        
        public SignalOutput_Type SignalOutput {
            get {
                return this._signalOutput;
            }
            set {
                this._signalOutput = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Frequency {
            get {
                return this._frequency;
            }
            set {
                this._frequency = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Pressure {
            get {
                return this._pressure;
            }
            set {
                this._pressure = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ProbeFrequency {
            get {
                return this._probeFrequency;
            }
            set {
                this._probeFrequency = value;
            }
        }
        
        public ReflexTestType_Type TestType {
            get {
                return this._testType;
            }
            set {
                this._testType = value;
            }
        }
        
        public Admittance_Type CanalVolume {
            get {
                return this._canalVolume;
            }
            set {
                this._canalVolume = value;
            }
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(AdmittanceMeasurementCondition_Type));
                }
                return serializer;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #region Serialize/Deserialize
        public virtual string Serialize()
        {
            // Suppress namespace in serialized output
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            using (MemoryStream ms = new MemoryStream())
            {
                Serializer.Serialize(ms, this, ns);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static bool Deserialize(string input, out AdmittanceMeasurementCondition_Type obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string input, out AdmittanceMeasurementCondition_Type obj)
        {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }

        public static AdmittanceMeasurementCondition_Type Deserialize(string input)
        {
            using (StringReader sr = new StringReader(input))
            {
                // Load xml with no internal subset processing to prevent XML XXE injection vulnerability
                XmlReaderSettings rs = new XmlReaderSettings();
                rs.ProhibitDtd = false;
                rs.DtdProcessing = DtdProcessing.Ignore;
                XmlReader xmlReader = XmlReader.Create(sr, rs);
                return (AdmittanceMeasurementCondition_Type)Serializer.Deserialize(xmlReader);
            }
        }

        public static AdmittanceMeasurementCondition_Type Deserialize(Stream s)
        {
            // Load xml with no internal subset processing to prevent XML XXE injection vulnerability
            XmlReaderSettings rs = new XmlReaderSettings();
            rs.ProhibitDtd = false;
            rs.DtdProcessing = DtdProcessing.Ignore;
            XmlReader xmlReader = XmlReader.Create(s, rs);
            return (AdmittanceMeasurementCondition_Type)Serializer.Deserialize(xmlReader);
        }

        public virtual bool SaveToFile(string fileName, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual void SaveToFile(string fileName)
        {
            File.WriteAllText(fileName, this.Serialize());
        }
        
        public static bool LoadFromFile(string fileName, out AdmittanceMeasurementCondition_Type obj, out System.Exception exception)
        {
            exception = null;
            obj = default(AdmittanceMeasurementCondition_Type);
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out AdmittanceMeasurementCondition_Type obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static AdmittanceMeasurementCondition_Type LoadFromFile(string fileName)
        {
            using (FileStream file = File.OpenRead(fileName))
            {
                return Deserialize(file);
            }
        }
        #endregion
    }
}
