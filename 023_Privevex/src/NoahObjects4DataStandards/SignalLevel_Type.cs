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
    public class SignalLevel_Type : object, System.ComponentModel.INotifyPropertyChanged
    {
        
        private object _item;
        
        private static XmlSerializer serializer;
        
        [System.Xml.Serialization.XmlElementAttribute("Response", typeof(ReflexTestResponse_Type))]
        [System.Xml.Serialization.XmlElementAttribute("StimulusLevel", typeof(decimal))]
        public object Item {
            get {
                return this._item;
            }
            set {
                this._item = value;
            }
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(SignalLevel_Type));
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

        public static bool Deserialize(string input, out SignalLevel_Type obj, out System.Exception exception)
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

        public static bool Deserialize(string input, out SignalLevel_Type obj)
        {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }

        public static SignalLevel_Type Deserialize(string input)
        {
            using (StringReader sr = new StringReader(input))
            {
                // Load xml with no internal subset processing to prevent XML XXE injection vulnerability
                XmlReaderSettings rs = new XmlReaderSettings();
                rs.ProhibitDtd = false;
                rs.DtdProcessing = DtdProcessing.Ignore;
                XmlReader xmlReader = XmlReader.Create(sr, rs);
                return (SignalLevel_Type)Serializer.Deserialize(xmlReader);
            }
        }

        public static SignalLevel_Type Deserialize(Stream s)
        {
            // Load xml with no internal subset processing to prevent XML XXE injection vulnerability
            XmlReaderSettings rs = new XmlReaderSettings();
            rs.ProhibitDtd = false;
            rs.DtdProcessing = DtdProcessing.Ignore;
            XmlReader xmlReader = XmlReader.Create(s, rs);
            return (SignalLevel_Type)Serializer.Deserialize(xmlReader);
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
        
        public static bool LoadFromFile(string fileName, out SignalLevel_Type obj, out System.Exception exception)
        {
            exception = null;
            obj = default(SignalLevel_Type);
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

        public static bool LoadFromFile(string fileName, out SignalLevel_Type obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static SignalLevel_Type LoadFromFile(string fileName)
        {
            using (FileStream file = File.OpenRead(fileName))
            {
                return Deserialize(file);
            }
        }
        #endregion
    }
}
