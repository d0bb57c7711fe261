/*
 * Holds an audiogram chart's settings: per-test-type settings for pure-tone and speech tests, plus
 * graph settings. Each property setter stores a new value and raises a change notification named
 * after the property, but only when the value differs from the stored one.
 */
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace Privevex.Noah.CommonControls
{
    public class AudiogramChartSettingsModel : ViewModelBase
    {
        private ObservableCollection<TestTypeSettingsModel> _pureToneTestTypeSettings;
        private ObservableCollection<TestTypeSettingsModel> _speechTestTypeSettings;
        public GraphSettingsModel SpeechGraphSettings;
        private GraphSettingsModel _pureToneGraphSettings;

        public ObservableCollection<TestTypeSettingsModel> PureToneTestTypeSettings
        {
            get { return _pureToneTestTypeSettings; }
            set
            {
                // ObservableCollection does not overload equality, so this compares references.
                // Assigning another collection with identical items still notifies, while adding
                // or removing items raises only the collection's own CollectionChanged.
                if (_pureToneTestTypeSettings != value)
                {
                    _pureToneTestTypeSettings = value;
                    OnPropertyChanged("PureToneTestTypeSettings");
                }
            }
        }

        public ObservableCollection<TestTypeSettingsModel> SpeechTestTypeSettings
        {
            get { return _speechTestTypeSettings; }
            set
            {
                if (_speechTestTypeSettings != value)
                {
                    _speechTestTypeSettings = value;
                    OnPropertyChanged("SpeechTestTypeSettings");
                }
            }
        }

        public GraphSettingsModel PureToneGraphSettings
        {
            get { return _pureToneGraphSettings; }
            set
            {
                // Skipping equal values keeps bindings from refreshing when the same settings
                // object is assigned again.
                if (_pureToneGraphSettings != value)
                {
                    _pureToneGraphSettings = value;
                    OnPropertyChanged("PureToneGraphSettings");
                }
            }
        }
    }
}
