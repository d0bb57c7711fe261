namespace NoahDownLoader.ServiceReference2
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Name = "NoahVersionData", Namespace = "http://privevex.org")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class NoahVersionData : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        [OptionalField]
        private string BuildNumberField;

        [OptionalField]
        private string[] ComponentsField;

        [OptionalField]
        private string FileNameField;

        [OptionalField]
        private string ProductNameField;

        [OptionalField]
        private string RemoteUrlField;

        private PropertyChangedEventHandler propertyChangedHandler;

        public NoahVersionData()
        {
        }

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string BuildNumber
        {
            get
            {
                return this.BuildNumberField;
            }
            set
            {
                if (!object.ReferenceEquals(this.BuildNumberField, value))
                {
                    this.BuildNumberField = value;
                    this.RaisePropertyChanged("BuildNumber");
                }
            }
        }

        [DataMember]
        public string[] Components
        {
            get
            {
                return this.ComponentsField;
            }
            set
            {
                if (!object.ReferenceEquals(this.ComponentsField, value))
                {
                    this.ComponentsField = value;
                    this.RaisePropertyChanged("Components");
                }
            }
        }

        [DataMember]
        public string FileName
        {
            get
            {
                return this.FileNameField;
            }
            set
            {
                if (!object.ReferenceEquals(this.FileNameField, value))
                {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }

        [DataMember]
        public string ProductName
        {
            get
            {
                return this.ProductNameField;
            }
            set
            {
                if (!object.ReferenceEquals(this.ProductNameField, value))
                {
                    this.ProductNameField = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }

        [DataMember]
        public string RemoteUrl
        {
            get
            {
                return this.RemoteUrlField;
            }
            set
            {
                if (!object.ReferenceEquals(this.RemoteUrlField, value))
                {
                    this.RemoteUrlField = value;
                    this.RaisePropertyChanged("RemoteUrl");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this.propertyChangedHandler += value;
            }
            remove
            {
                this.propertyChangedHandler -= value;
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.propertyChangedHandler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
