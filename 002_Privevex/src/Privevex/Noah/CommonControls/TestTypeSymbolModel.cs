/*
 * A bindable view model for a test type, its left and right curve marker symbols, and three
 * selection flags. Every setter compares the new value with its backing field. It calls
 * OnPropertyChanged with the property's name only when the value differs, so assigning the current
 * value raises no notification. The flags are independent: setting one never changes the others.
 */
namespace Privevex.Noah.CommonControls
{
    public class TestTypeSymbolModel : ViewModelBase
    {
        private SimpleTestType _name;
        public SimpleTestType Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    // The name string must match the property name exactly, or bindings will not
                    // refresh.
                    OnPropertyChanged("Name");
                }
            }
        }

        private Symbol _leftCurveMarker;
        public Symbol LeftCurveMarker
        {
            get { return _leftCurveMarker; }
            set
            {
                if (_leftCurveMarker != value)
                {
                    _leftCurveMarker = value;
                    OnPropertyChanged("LeftCurveMarker");
                }
            }
        }

        private Symbol _rightCurveMarker;
        public Symbol RightCurveMarker
        {
            get { return _rightCurveMarker; }
            set
            {
                if (_rightCurveMarker != value)
                {
                    _rightCurveMarker = value;
                    OnPropertyChanged("RightCurveMarker");
                }
            }
        }

        private bool _isLeftSelected;
        public bool IsLeftSelected
        {
            get { return _isLeftSelected; }
            set
            {
                if (_isLeftSelected != value)
                {
                    _isLeftSelected = value;
                    OnPropertyChanged("IsLeftSelected");
                }
            }
        }

        private bool _isRightSelected;
        public bool IsRightSelected
        {
            get { return _isRightSelected; }
            set
            {
                if (_isRightSelected != value)
                {
                    _isRightSelected = value;
                    OnPropertyChanged("IsRightSelected");
                }
            }
        }

        /// <summary>
        /// This value is stored on its own, not derived from IsLeftSelected and IsRightSelected, so
        /// callers must keep the three flags consistent.
        /// </summary>
        private bool _areBothSelected;
        public bool AreBothSelected
        {
            get { return _areBothSelected; }
            set
            {
                if (_areBothSelected != value)
                {
                    _areBothSelected = value;
                    OnPropertyChanged("AreBothSelected");
                }
            }
        }
    }

}
