namespace NoahObjects4DataStandards {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.privevex.com/Measurement/Admittance/501")]
    public partial class Admittance_Type : System.ComponentModel.INotifyPropertyChanged {
        
        private object _item;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        [System.Xml.Serialization.XmlElementAttribute("Calculated", typeof(Admittance_TypeCalculated))]
        [System.Xml.Serialization.XmlElementAttribute("Measured", typeof(Admittance_TypeMeasured))]
        public object Item {
            get {
                return this._item;
            }
            set {
                this._item = value;
                this.OnPropertyChanged("Item");
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                return null;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public virtual void OnPropertyChanged(string propertyName) {
            var copy = PropertyChanged;
            copy?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        public virtual string Serialize() {
            return null;
        }
        
        public static bool Deserialize(string input, out Admittance_Type obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool Deserialize(string input, out Admittance_Type obj) {
            obj = null;
            return true;
        }
        
        public static Admittance_Type Deserialize(string input) {
            return null;
        }
        
        public static Admittance_Type Deserialize(System.IO.Stream s) {
            return null;
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            return true;
        }
        
        public virtual void SaveToFile(string fileName) {
        }
        
        public static bool LoadFromFile(string fileName, out Admittance_Type obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool LoadFromFile(string fileName, out Admittance_Type obj) {
            obj = null;
            return true;
        }
        
        public static Admittance_Type LoadFromFile(string fileName) {
            return null;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.privevex.com/Measurement/Admittance/501")]
    public partial class Admittance_TypeCalculated : System.ComponentModel.INotifyPropertyChanged {
        
        private AdmittanceValueCalculated_Type _admittanceValueCalculated;
        
        private AdmittanceUnitCalculated_Type _calculatedAdmittanceUnit;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public AdmittanceValueCalculated_Type AdmittanceValueCalculated {
            get {
                return this._admittanceValueCalculated;
            }
            set {
                this._admittanceValueCalculated = value;
                this.OnPropertyChanged("AdmittanceValueCalculated");
            }
        }
        
        public AdmittanceUnitCalculated_Type CalculatedAdmittanceUnit {
            get {
                return this._calculatedAdmittanceUnit;
            }
            set {
                this._calculatedAdmittanceUnit = value;
                this.OnPropertyChanged("CalculatedAdmittanceUnit");
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                return null;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public virtual void OnPropertyChanged(string propertyName) {
            var copy = PropertyChanged;
            copy?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        public virtual string Serialize() {
            return null;
        }
        
        public static bool Deserialize(string input, out Admittance_TypeCalculated obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool Deserialize(string input, out Admittance_TypeCalculated obj) {
            obj = null;
            return true;
        }
        
        public static Admittance_TypeCalculated Deserialize(string input) {
            return null;
        }
        
        public static Admittance_TypeCalculated Deserialize(System.IO.Stream s) {
            return null;
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            return true;
        }
        
        public virtual void SaveToFile(string fileName) {
        }
        
        public static bool LoadFromFile(string fileName, out Admittance_TypeCalculated obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool LoadFromFile(string fileName, out Admittance_TypeCalculated obj) {
            obj = null;
            return true;
        }
        
        public static Admittance_TypeCalculated LoadFromFile(string fileName) {
            return null;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.privevex.com/Measurement/Admittance/501")]
    public partial class AdmittanceValueCalculated_Type : System.ComponentModel.INotifyPropertyChanged {
        
        private decimal _y;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public decimal Y {
            get {
                return this._y;
            }
            set {
                this._y = value;
                this.OnPropertyChanged("Y");
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                return null;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public virtual void OnPropertyChanged(string propertyName) {
            var copy = PropertyChanged;
            copy?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        public virtual string Serialize() {
            return null;
        }
        
        public static bool Deserialize(string input, out AdmittanceValueCalculated_Type obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool Deserialize(string input, out AdmittanceValueCalculated_Type obj) {
            obj = null;
            return true;
        }
        
        public static AdmittanceValueCalculated_Type Deserialize(string input) {
            return null;
        }
        
        public static AdmittanceValueCalculated_Type Deserialize(System.IO.Stream s) {
            return null;
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            return true;
        }
        
        public virtual void SaveToFile(string fileName) {
        }
        
        public static bool LoadFromFile(string fileName, out AdmittanceValueCalculated_Type obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool LoadFromFile(string fileName, out AdmittanceValueCalculated_Type obj) {
            obj = null;
            return true;
        }
        
        public static AdmittanceValueCalculated_Type LoadFromFile(string fileName) {
            return null;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.privevex.com/Measurement/Admittance/501")]
    public partial class AdmittanceUnitCalculated_Type : System.ComponentModel.INotifyPropertyChanged {
        
        private Unit_Type _yUnit;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public Unit_Type YUnit {
            get {
                return this._yUnit;
            }
            set {
                this._yUnit = value;
                this.OnPropertyChanged("YUnit");
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                return null;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public virtual void OnPropertyChanged(string propertyName) {
            var copy = PropertyChanged;
            copy?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        public virtual string Serialize() {
            return null;
        }
        
        public static bool Deserialize(string input, out AdmittanceUnitCalculated_Type obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool Deserialize(string input, out AdmittanceUnitCalculated_Type obj) {
            obj = null;
            return true;
        }
        
        public static AdmittanceUnitCalculated_Type Deserialize(string input) {
            return null;
        }
        
        public static AdmittanceUnitCalculated_Type Deserialize(System.IO.Stream s) {
            return null;
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            return true;
        }
        
        public virtual void SaveToFile(string fileName) {
        }
        
        public static bool LoadFromFile(string fileName, out AdmittanceUnitCalculated_Type obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool LoadFromFile(string fileName, out AdmittanceUnitCalculated_Type obj) {
            obj = null;
            return true;
        }
        
        public static AdmittanceUnitCalculated_Type LoadFromFile(string fileName) {
            return null;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.privevex.com/Measurement/Admittance/501")]
    public partial class Admittance_TypeMeasured : System.ComponentModel.INotifyPropertyChanged {
        
        private AdmittanceValueMeasured_Type _admittancePointMeasured;
        
        private AdmittanceUnitMeasured_Type _admittanceUnitMeasured;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public AdmittanceValueMeasured_Type AdmittancePointMeasured {
            get {
                return this._admittancePointMeasured;
            }
            set {
                this._admittancePointMeasured = value;
                this.OnPropertyChanged("AdmittancePointMeasured");
            }
        }
        
        public AdmittanceUnitMeasured_Type AdmittanceUnitMeasured {
            get {
                return this._admittanceUnitMeasured;
            }
            set {
                this._admittanceUnitMeasured = value;
                this.OnPropertyChanged("AdmittanceUnitMeasured");
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                return null;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public virtual void OnPropertyChanged(string propertyName) {
            var copy = PropertyChanged;
            copy?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        public virtual string Serialize() {
            return null;
        }
        
        public static bool Deserialize(string input, out Admittance_TypeMeasured obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool Deserialize(string input, out Admittance_TypeMeasured obj) {
            obj = null;
            return true;
        }
        
        public static Admittance_TypeMeasured Deserialize(string input) {
            return null;
        }
        
        public static Admittance_TypeMeasured Deserialize(System.IO.Stream s) {
            return null;
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            return true;
        }
        
        public virtual void SaveToFile(string fileName) {
        }
        
        public static bool LoadFromFile(string fileName, out Admittance_TypeMeasured obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool LoadFromFile(string fileName, out Admittance_TypeMeasured obj) {
            obj = null;
            return true;
        }
        
        public static Admittance_TypeMeasured LoadFromFile(string fileName) {
            return null;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.privevex.com/Measurement/Admittance/501")]
    public partial class AdmittanceValueMeasured_Type : System.ComponentModel.INotifyPropertyChanged {
        
        private decimal _g;
        
        private decimal _b;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public decimal G {
            get {
                return this._g;
            }
            set {
                this._g = value;
                this.OnPropertyChanged("G");
            }
        }
        
        public decimal B {
            get {
                return this._b;
            }
            set {
                this._b = value;
                this.OnPropertyChanged("B");
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                return null;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public virtual void OnPropertyChanged(string propertyName) {
            var copy = PropertyChanged;
            copy?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        
        public virtual string Serialize() {
            return null;
        }
        
        public static bool Deserialize(string input, out AdmittanceValueMeasured_Type obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool Deserialize(string input, out AdmittanceValueMeasured_Type obj) {
            obj = null;
            return true;
        }
        
        public static AdmittanceValueMeasured_Type Deserialize(string input) {
            return null;
        }
        
        public static AdmittanceValueMeasured_Type Deserialize(System.IO.Stream s) {
            return null;
        }
        
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            return true;
        }
        
        public virtual void SaveToFile(string fileName) {
        }
        
        public static bool LoadFromFile(string fileName, out AdmittanceValueMeasured_Type obj, out System.Exception exception) {
            obj = null;
            exception = null;
            return true;
        }
        
        public static bool LoadFromFile(string fileName, out AdmittanceValueMeasured_Type obj) {
            obj = null;
            return true;
        }
        
        public static AdmittanceValueMeasured_Type LoadFromFile(string fileName) {
            return null;
        }
    }
}
