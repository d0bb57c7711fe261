namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// One test type of the chart settings: its quick-access order, whether it is shown, and the symbols and
    /// description derived from it. Public properties and a parameterless constructor keep it XML-serializable.
    /// </summary>
    public class TestTypeSettingsModel : ViewModelBase
    {
        private int _order;
        private bool _isSelected;

        public int Order
        {
            get { return _order; }
            set { SetField(ref _order, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetField(ref _isSelected, value); }
        }

        public ComplexTestType TestType { get; set; }

        public SimpleTestType SimpleTestType { get; set; }

        public CurveMarkers RightSymbol { get; set; }

        public CurveMarkers LeftSymbol { get; set; }

        public string Description { get; set; }
    }
}
