/*
 * Holds the bindable settings models for audiometer configuration: device and calibration details,
 * named setting values, a list of settings with a current selection, per-ear curve markers and
 * line styling. Each notifying property stores its new value in a private field and then calls
 * RaisePropertyChanged from ViewModelBase so that bound views update. SettingsBaseModel supplies
 * the DisplayValue text that Phone and SettingsValueModel both inherit, and
 * TestSettingsCollectionModel groups SettingsValueModel items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Serializable Dictionary
    /// </summary>
    /// <typeparam name="TKey">TKey</typeparam>
    /// <typeparam name="TValue">TValue</typeparam>
    [Serializable]
    public sealed class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable where TValue : new()
    {
        /// <summary>SerializableDictionary</summary>
        public SerializableDictionary() { }

        /// <summary>SerializableDictionary</summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        private SerializableDictionary(SerializationInfo info, StreamingContext context) { }

        /// <summary>GetSchema</summary>
        /// <returns>XmlSchema</returns>
        public XmlSchema GetSchema() { return null; }

        /// <summary>ReadXml</summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml(XmlReader reader) { }

        /// <summary>WriteXml</summary>
        /// <param name="writer">XmlWriter</param>
        public void WriteXml(XmlWriter writer) { }
    }

    /// <summary>
    /// Class for Audiometer settings
    /// </summary>
    public class AudiometerSettingsModel : ViewModelBase
    {
        private string _makeModel;
        /// <summary>
        /// MakeModel
        /// </summary>
        public string MakeModel
        {
            get { return _makeModel; }
            // The field is assigned before RaisePropertyChanged so that handlers reading MakeModel
            // see the new value; there is no equality check, so assigning the same string still
            // raises the event.
            set { _makeModel = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// Until it is set, the date keeps the DateTime default of DateTime.MinValue.
        /// </summary>
        private DateTime _calibrationDate;
        /// <summary>
        /// CalibrationDate
        /// </summary>
        public DateTime CalibrationDate
        {
            get { return _calibrationDate; }
            set { _calibrationDate = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// AudiometerSettingsModel
        /// </summary>
        public AudiometerSettingsModel() { }

        /// <summary>
        /// AudiometerSettingsModel
        /// </summary>
        /// <param name="obj">AudiometerSettingsModel</param>
        public AudiometerSettingsModel(AudiometerSettingsModel obj) { }
    };

    /// <summary>
    /// Base class for Audiometer settings
    /// </summary>
    public class SettingsBaseModel : ViewModelBase
    {
        /// <summary>
        /// Both Phone and SettingsValueModel use this label through inheritance, so changing it
        /// here affects how both appear in bound views.
        /// </summary>
        private string _displayValue;
        /// <summary>
        /// DisplayValue
        /// </summary>
        public string DisplayValue
        {
            get { return _displayValue; }
            set { _displayValue = value; RaisePropertyChanged(); }
        }
    };

    /// <summary>
    /// Base class for Audiometer settings for one device
    /// </summary>
    public class Phone : SettingsBaseModel
    {
        private string _id;
        /// <summary>
        /// Any string, including null or a duplicate of another Phone's ID, is accepted without
        /// checks.
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; RaisePropertyChanged(); }
        }
    };

    /// <summary>
    /// Class for Audiometer setting
    /// </summary>
    public class SettingsValueModel : SettingsBaseModel
    {
        /// <summary>
        /// Value
        /// </summary>
        public ISettingsValue Value
        {
            get { return _value; }
            // The value is typed as the ISettingsValue interface, so any implementation or null
            // can be stored here.
            set { _value = value; RaisePropertyChanged(); }
        }
        private ISettingsValue _value;
    }

    /// <summary>
    /// The two properties are independent: SelectedItem is not checked against Collection, and
    /// replacing Collection leaves SelectedItem as it was. Adding or removing items raises the
    /// ObservableCollection's own CollectionChanged event rather than this model's PropertyChanged.
    /// </summary>
    public class TestSettingsCollectionModel : ViewModelBase
    {
        /// <summary>
        /// Collection
        /// </summary>
        public ObservableCollection<SettingsValueModel> Collection
        {
            get { return _collection; }
            set { _collection = value; RaisePropertyChanged(); }
        }
        private ObservableCollection<SettingsValueModel> _collection;

        /// <summary>
        /// SelectedItem
        /// </summary>
        public SettingsValueModel SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; RaisePropertyChanged(); }
        }
        private SettingsValueModel _selectedItem;
    }


    public class TestTypeSymbolsForEar : ViewModelBase
    {
        /// <summary>
        /// These auto-properties do not call RaisePropertyChanged, so a bound view picks up a new
        /// marker only when it reads the property again.
        /// </summary>
        public CurveMarkers Left { get; set; }
        public CurveMarkers Right { get; set; }
        public CurveMarkers Binaural { get; set; }
    }


    public class TestLineStyle : ViewModelBase
    {
        /// <summary>
        /// Defaults to 0 until set.
        /// </summary>
        public int StrokeThickness { get { return _strokeThickness; } set { _strokeThickness = value; RaisePropertyChanged(); } }
        private int _strokeThickness;


        /// <summary>
        /// In WPF, dash and gap lengths are multiples of the stroke thickness, so with a thickness
        /// of 2 an entry of 3 draws 6 units. Changing the collection's contents does not raise
        /// PropertyChanged for this property.
        /// </summary>
        public DoubleCollection StrokeDashArray { get { return _strokeDashArray; } set { _strokeDashArray = value; RaisePropertyChanged(); } }
        private DoubleCollection _strokeDashArray;
    }


}
