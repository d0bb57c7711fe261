/*
 * Defines a base for data objects that encode and decode themselves to binary blobs and XML, with
 * a second pair of blob methods marked 100, and that report property changes. Subclasses write
 * properties through Set, which stores only a differing value and then raises PropertyChanged
 * through OnPropertyChanged.
 */
using System;
using System.Xml;
using System.ComponentModel;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public abstract class NoahObjectsCommon : INotifyPropertyChanged
    {
        public object generalPurposeObject = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract void Encode(BlobWriter bw);
        public abstract bool Encode(NoahXmlWriter stream);
        public abstract void Decode(BlobReader br);
        public abstract void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr);
        public abstract void Encode100(BlobWriter bw);
        public abstract void Decode100(BlobReader br);

        public void OnPropertyChanged (object sender, PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, args);
        }

        protected NoahObjectsCommon(PropertyChangedEventHandler _propertychanged)
        {
            // Subscribing here lets the handler see values set later in subclass constructors;
            // passing null leaves the event unset.
            PropertyChanged += _propertychanged;
        }

        // Generic version of setter than takes the propertyName as the path to the current property
        //    and the newValue of that property as newValue.
        protected void Set<ST>(string propertyName, ref ST property, ST newValue)
        {
            // Null to null raises nothing, null to a value raises, and otherwise the old value's
            // Equals decides.
            if (property == null ? newValue != null : ! property.Equals(newValue))
            {
                property = newValue;
                OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName) );
            }
        }
    }
}
