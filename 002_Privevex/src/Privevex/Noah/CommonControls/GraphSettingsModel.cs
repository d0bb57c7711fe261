/*
 * Holds the chart axis choices as plain flags that travel inside the chart settings model into the
 * saved XML. MainWindow reads only XAxisLocationBottom, turning false into a top axis.
 */
namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Axis options of a chart. Each change is raised under the property's name, which ChartSettingsControl
    /// watches to flag unsaved data.
    /// </summary>
    public class GraphSettingsModel : ViewModelBase
    {
        /// <summary>
        /// Each choice is a pair of separate flags, such as 8 and 16 kHz or top and bottom. Setting
        /// one does not clear the other here, so whoever sets them keeps each pair consistent.
        /// </summary>
        private bool _isSelectedMaxXValue8khz;
        private bool _isSelectedMaxXValue16khz;
        private bool _isSelectedMaxYValue120;
        private bool _isSelectedMaxYValue130;
        private bool _xAxisLocationTop;
        private bool _xAxisLocationBottom;
        private bool _showToneXYLabels;
        private bool _isSelectedYStepValueEvery5db;
        private bool _isSelectedYStepValueEvery10db;

        /// <summary>
        /// The public getters and setters are what the XML serializer writes and reads when
        /// MainWindow saves and loads the chart settings.
        /// </summary>
        public bool IsSelectedMaxXValue8khz { get { return _isSelectedMaxXValue8khz; } set { SetField(ref _isSelectedMaxXValue8khz, value); } }
        public bool IsSelectedMaxXValue16khz { get { return _isSelectedMaxXValue16khz; } set { SetField(ref _isSelectedMaxXValue16khz, value); } }
        public bool IsSelectedMaxYValue120 { get { return _isSelectedMaxYValue120; } set { SetField(ref _isSelectedMaxYValue120, value); } }
        public bool IsSelectedMaxYValue130 { get { return _isSelectedMaxYValue130; } set { SetField(ref _isSelectedMaxYValue130, value); } }
        public bool XAxisLocationTop { get { return _xAxisLocationTop; } set { SetField(ref _xAxisLocationTop, value); } }
        public bool XAxisLocationBottom { get { return _xAxisLocationBottom; } set { SetField(ref _xAxisLocationBottom, value); } }
        public bool ShowToneXYLabels { get { return _showToneXYLabels; } set { SetField(ref _showToneXYLabels, value); } }
        public bool IsSelectedYStepValueEvery5db { get { return _isSelectedYStepValueEvery5db; } set { SetField(ref _isSelectedYStepValueEvery5db, value); } }
        public bool IsSelectedYStepValueEvery10db { get { return _isSelectedYStepValueEvery10db; } set { SetField(ref _isSelectedYStepValueEvery10db, value); } }
    }
}
