/*
 * Builds the module's main window from the view models Program creates, loads the chart settings
 * from the user's module configuration as XML and keeps both ear charts in step with the shared
 * session. The chart view model signals edited points through DataPointUpdated, which redraws both
 * charts. A right-click finds the nearest drawn point of that chart's ear and hands its frequency
 * and level to the chart view model. Saving the chart settings writes them back to the
 * configuration and reapplies the x-axis location.
 */
namespace AudiogramModule
{
    using AudiogramModule.Implementation;
    using AudiogramModule.ViewModel;
    using Privevex.Noah.CommonControls;
    using Privevex.Noah.CommonHelpers;
    using Privevex.Noah.NoahObjects4DataStandards;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Serialization;

    /// <summary>
    /// The module's main window: both ears' charts with their delete commands, the chart settings (kept in the
    /// user's module configuration) and the settings window.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static so the XML serializer for the settings type is built once and shared by every
        /// window; the same instance reads the stored bytes in the constructor and writes them in
        /// OnSaveChartSettings.
        /// </summary>
        private static readonly XmlSerializer chartSettingsSerializer = new XmlSerializer(typeof(AudiogramChartSettingsModel));

        private readonly AudiogramConfiguration _configuration;
        private readonly ViewProperties _viewProperties;
        private readonly ChartViewModel _chartViewModel;
        private readonly ActiveChartViewModel _activeChartViewModel;

        internal MainWindow(AudiogramConfiguration configuration, ViewProperties viewProperties, ChartViewModel chartViewModel, ActiveChartViewModel activeChartViewModel)
        {
            // InitializeComponent must run first, because the lines below use
            // chartSettingsControl, rightChart and leftChart, which it creates.
            InitializeComponent();
            _configuration = configuration;
            _viewProperties = viewProperties;
            _chartViewModel = chartViewModel;
            _activeChartViewModel = activeChartViewModel;
            DataContext = chartViewModel;

            // Null when the user has no saved chart settings; then a fresh model with empty
            // test-type lists and default graph settings is used, and its XAxisLocationBottom is
            // false, so the axis starts at the top.
            byte[] stored = configuration.GetCnf();
            chartSettingsControl.ActionType = ActionType.PureTone;
            chartSettingsControl.ChartSettings = stored == null
                ? new AudiogramChartSettingsModel
                {
                    PureToneTestTypeSettings = new ObservableCollection<TestTypeSettingsModel>(),
                    SpeechTestTypeSettings = new ObservableCollection<TestTypeSettingsModel>(),
                    PureToneGraphSettings = new GraphSettingsModel()
                }
                : (AudiogramChartSettingsModel)chartSettingsSerializer.Deserialize(new MemoryStream(stored));
            chartSettingsControl.SaveChartSettingsCommand = new RelayCommand(OnSaveChartSettings);
            ApplyChartSettings();
            _chartViewModel.ActiveAudiogramMeasurementCondition = ActiveChartViewModel.InitialToneMeasurementConditionsAsTMeasCond();
            _chartViewModel.PropertyChanged += OnChartViewModelPropertyChanged;
            // The charts are drawn once here; later redraws come only through the PropertyChanged
            // handler attached above.
            RefreshCharts();
        }

        /// <summary>
        /// The chart settings' x-axis location, for the charts.
        /// </summary>
        private void ApplyChartSettings()
        {
            _chartViewModel.SetXAxisLocation = chartSettingsControl.ChartSettings.PureToneGraphSettings.XAxisLocationBottom
                ? AudiogramChartControl.XAxisLocation.Bottom
                : AudiogramChartControl.XAxisLocation.Top;
        }

        /// <summary>
        /// Both charts get the same session; each draws only the curves of its own ShowEar.
        /// </summary>
        private void RefreshCharts()
        {
            rightChart.AudiogramAction = _viewProperties.Audiogram;
            leftChart.AudiogramAction = _viewProperties.Audiogram;
            rightChart.Refresh();
            leftChart.Refresh();
        }

        private void OnChartViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ChartViewModel.DataPointUpdated) && _chartViewModel.DataPointUpdated)
            {
                RefreshCharts();
                // Resetting the flag lets the next edit raise it again; false does not pass the
                // check above, so this change does not redraw a second time.
                _chartViewModel.DataPointUpdated = false;
            }
        }

        /// <summary>
        /// Picks the drawn point of the chart's ear nearest to the mouse as the right-clicked one; no menu where there
        /// is none.
        /// </summary>
        private void OnChartContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            AudiogramChartControl chart = (AudiogramChartControl)sender;
            // The canvas Refresh placed inside the chart's Viewbox; reading the mouse relative to
            // it undoes the Viewbox scaling, so the position compares directly with canvas
            // coordinates.
            Canvas canvas = (Canvas)((Viewbox)chart.Content).Child;
            Point mouse = Mouse.GetPosition(canvas);
            TTonePoint[] points = _viewProperties.Audiogram.ToneTHRAudiogram.SelectMany(audiogram => audiogram.Curve).Where(point => point.Freq1 > 0).ToArray();
            // The scale AudiogramChartControl.Refresh draws with.
            double maxFreq = points.Any(point => point.Freq1 > 8000) ? 16000 : 8000;
            double maxLevel = points.Any(point => point.Intensity1 / 10 > 120) ? 130 : 120;
            // Orders this chart's points by squared distance from the mouse, with the mapping
            // Refresh uses: 1000 Hz on an 8000 Hz scale gives x = 400 × log2(8)/log2(64) = 200,
            // and Intensity1 400 (level 40) on a 120 scale gives y = 360 × 50/130 ≈ 138.5.
            TTonePoint nearest = _viewProperties.Audiogram.ToneTHRAudiogram
                .SelectMany(audiogram => audiogram.Curve.Where(point => point.Freq1 > 0 && EarOf(audiogram, point) == chart.ShowEar))
                .OrderBy(point =>
                Math.Pow(canvas.Width * Math.Log(point.Freq1 / 125.0, 2) / Math.Log(maxFreq / 125.0, 2) - mouse.X, 2) +
                Math.Pow(canvas.Height * (point.Intensity1 / 10 + 10) / (maxLevel + 10) - mouse.Y, 2)).FirstOrDefault();
            if (nearest == null)
            {
                // Marking the event handled keeps the context menu closed when the chart's ear has
                // no point.
                e.Handled = true;
                return;
            }
            // The level passed on is Intensity1 / 10, the same value the y-axis mapping uses.
            _chartViewModel.RightClickValue = Tuple.Create(nearest.Freq1, (short)(nearest.Intensity1 / 10));
        }

        /// <summary>
        /// The ear a point is drawn on: that of the first test condition accepting it, as AudiogramCurves matches it.
        /// </summary>
        private static Ear EarOf(TToneTHRAudiogram audiogram, TTonePoint point)
        {
            AudTests test = AudTestsContainer.Instance.audtestsToneTHRAudiogram.FirstOrDefault(at => at.Validate(point.Status,
                audiogram.MeasCond.StimulusSignalType, audiogram.MeasCond.StimulusSignalOutput, audiogram.MeasCond.StimulusPresentationType,
                audiogram.MeasCond.MaskingSignalType, point.Freq2, point.Intensity2));
            // A point no test accepts gets Ear.None, so it is left out of any chart showing the
            // right or left ear.
            return test == null ? Ear.None : test.ear;
        }

        private void OnSaveChartSettings(object parameter)
        {
            MemoryStream stream = new MemoryStream();
            chartSettingsSerializer.Serialize(stream, chartSettingsControl.ChartSettings);
            // Stored as XML bytes, the same form the constructor deserializes.
            _configuration.PutCnf(stream.ToArray());
            // Passes the saved x-axis location on to the chart view model.
            ApplyChartSettings();
        }

        private void OnSettingsClick(object sender, RoutedEventArgs e)
        {
            // Modal and owned by this window, with a fresh view model each time it opens.
            new SettingsWindow { Owner = this, DataContext = new AudiogramSettingsWindowViewModel() }.ShowDialog();
        }

        private void OnSaveDefaultConditionsClick(object sender, RoutedEventArgs e)
        {
            // Stores the currently active measurement condition as the default through the active
            // chart view model.
            _activeChartViewModel.SetDefaultInitialMeasurementConditions(_chartViewModel.ActiveAudiogramMeasurementCondition);
        }
    }
}
