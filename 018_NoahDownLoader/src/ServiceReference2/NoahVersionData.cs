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
                return null;
            }
            set
            {
            }
        }

        [DataMember]
        public string BuildNumber
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        [DataMember]
        public string[] Components
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        [DataMember]
        public string FileName
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        [DataMember]
        public string ProductName
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        [DataMember]
        public string RemoteUrl
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
        }
    }
}
