namespace AudiogramModule.ViewModel
{
    using Privevex.Noah.CommonControls;
    using Privevex.Noah.CommonHelpers;
    using Privevex.Noah.Modules;
    using Privevex.Noah.NoahObjects4DataStandards;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// Class view-model for the audiogram chart view-model.
    /// </summary>
    public class ChartViewModel : ViewModelBase
    {
        /// <summary>
        /// The current system measurement condition, not null only if we have no tmeascond assigned to the curentCycle.
        /// </summary>
        private TMeasCond _activeAudiogramMeasurementCondition = null;

        /// <summary>
        /// dispatcher instance to update UI using if needed
        /// </summary>
        private readonly Dispatcher _dispatcher;


        /// <summary>
        /// The chart starts with its x axis at the top until SetXAxisLocation is assigned.
        /// </summary>
        private AudiogramChartControl.XAxisLocation _xAxisLocation = AudiogramChartControl.XAxisLocation.Top;


        /// <summary>
        /// Both shown-ear fields start at the default value of the Ear type until a setter runs.
        /// </summary>
        private Ear _leftShowEar;

        private Ear _rightShowEar;

        /// <summary>
        /// This is readonly and set only by the constructor that takes the shared view properties.
        /// </summary>
        private readonly ViewProperties _viewProperties;


        /// <summary>
        /// We need to store the ear when binaural rear selection is happening.
        /// </summary>
        private Ear _preBinauralEarSelection;

        /// <summary>
        /// The property update in progress
        /// </summary>
        private bool _propertyUpdateInProgress;

        /// <summary>
        /// The delete point context command
        /// </summary>
        private ICommand _deletePointContextCommand;

        /// <summary>
        /// The delete curve context command
        /// </summary>
        private ICommand _deleteCurveContextCommand;

        /// <summary>
        /// Flag that indicates if the data point was updated
        /// </summary>
        private bool _dataPointUpdated = false;

        /// <summary>
        /// The right click value
        /// </summary>
        private Tuple<Int16, Int16> _rightClickValue;

        /// <summary>
        /// The datapoint
        /// Used to store temporary RightClickValue to avoid invokation of logic on itemChange event inside the grid.
        /// </summary>
        private Tuple<KeyValuePair<int, double>, KeyValuePair<int, double>> _datapoint;

        /// <summary>
        /// The mouse entered right chart
        /// </summary>
        private Action<object> _mouseEnteredRightChart;

        /// <summary>
        /// The mouse entered left chart
        /// </summary>
        private Action<object> _mouseEnteredLeftChart;

        /// <summary>
        /// This holds the last complex test type that was traced. It starts as null, so the first
        /// call to TraceComplexTypeAndNotation always gets past the early return.
        /// </summary>
        ComplexTestType? _lastComplexTestType = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartViewModel"/> class.
        /// </summary>
        internal ChartViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartViewModel"/> class.
        /// </summary>
        public ChartViewModel(ViewProperties viewProperties)
        {
            _viewProperties = viewProperties;
            _deletePointContextCommand = new RelayCommand(obj => OnDeletePointContextAction());
            _deleteCurveContextCommand = new RelayCommand(obj => OnDeleteCurveContextAction());
        }

        /// <summary>
        /// Called when [shared view model property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void SharedViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        /// <summary>
        /// Called when [mouse entered right chart].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnMouseEnteredRightChart(object obj)
        {
        }

        /// <summary>
        /// Called when [mouse entered left chart].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnMouseEnteredLeftChart(object obj)
        {
        }

        /// <summary>
        /// Gets the delete point context command.
        /// </summary>
        /// <value>
        /// The delete point context command.
        /// </value>
        public ICommand DeletePointContextCommand
        {
            // Created by the constructor that takes the view properties; the internal one leaves it null.
            get { return _deletePointContextCommand; }
        }

        /// <summary>
        /// Gets the delete curve context command.
        /// </summary>
        /// <value>
        /// The delete curve context command.
        /// </value>
        public ICommand DeleteCurveContextCommand
        {
            // Created by the constructor that takes the view properties; the internal one leaves it null.
            get { return _deleteCurveContextCommand; }
        }

        /// <summary>
        /// Called when [delete point context action].
        /// </summary>
        private void OnDeletePointContextAction()
        {
            foreach (TToneTHRAudiogram audiogram in _viewProperties.Audiogram.ToneTHRAudiogram)
            {
                TTonePoint point = FindRightClickedPoint(audiogram);
                if (point != null)
                {
                    // The curve keeps its 24 slots filled from the front: the later points move up and an
                    // empty point (Freq1 -32767, the end of the curve) takes the last slot.
                    audiogram.Curve.Remove(point);
                    audiogram.Curve.Add(new TTonePoint());
                }
            }
            // Blanks the data point; DataPointUpdated tells the view to draw the chart anew.
            DataPoint = null;
        }

        /// <summary>
        /// Called when [delete curve context action].
        /// </summary>
        private void OnDeleteCurveContextAction()
        {
            _viewProperties.Audiogram.ToneTHRAudiogram.RemoveAll(audiogram => FindRightClickedPoint(audiogram) != null);
            DataPoint = null;
        }

        /// <summary>
        /// The point at RightClickValue: its frequency (Hz) and its level in dB as the chart shows it (Intensity1 / 10).
        /// </summary>
        private TTonePoint FindRightClickedPoint(TToneTHRAudiogram audiogram)
        {
            return audiogram.Curve.FirstOrDefault(point => point.Freq1 == RightClickValue.Item1 && point.Intensity1 / 10 == RightClickValue.Item2);
        }

        /// <summary>
        /// Gets or sets the right click value.
        /// </summary>
        /// <value>
        /// The right click value.
        /// </value>
        public Tuple<Int16, Int16> RightClickValue
        {
            get { return _rightClickValue; }
            set
            {
                // This sets the value without raising a change notification, so bound views do not
                // refresh when it changes.
                _rightClickValue = value;
            }
        }
        /// <summary>
        /// Contains intensity and precise DB values of an tested frequency and step
        /// </summary>
        public Tuple<KeyValuePair<int, double>, KeyValuePair<int, double>> DataPoint
        {
            get { return _datapoint; }
            set
            {
                // Each assignment, even one with an equal value or null, sets DataPointUpdated to
                // true. The notification fires only when that flag was false before, so a consumer
                // has to reset it to false to see the next update.
                _datapoint = value;
                DataPointUpdated = true;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether data point was updated
        /// Used to reset client datapoint to blank
        /// </summary>
        public bool DataPointUpdated
        {
            get { return _dataPointUpdated; }
            set
            {
                // The equality guard stops repeated change events when the same value is assigned
                // again.
                if (_dataPointUpdated != value)
                {
                    _dataPointUpdated = value;
                    OnPropertyChanged(nameof(DataPointUpdated));
                }
            }
        }

        /// <summary>
        /// Gets or sets the currently only TMC set. We needed this to keep track the currently
        /// TMC for drawing maskings and noresponse
        /// </summary>
        /// <value>
        /// The currently set TMC.
        /// </value>
        public TMeasCond ActiveAudiogramMeasurementCondition
        {
            get
            { return _activeAudiogramMeasurementCondition; }
            set
            {
                // There is no equality check here, so assigning the same condition or null still
                // raises PropertyChanged.
                _activeAudiogramMeasurementCondition = value;
                // The literal name has to match the property name for bindings to update.
                OnPropertyChanged("ActiveAudiogramMeasurementCondition");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Shows only AC Left ear chart
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show AC left]; otherwise, <c>false</c>.
        /// </value>
        public Ear LeftShowEar
        {
            get { return _leftShowEar; }
            set
            {
                // Change is raised only on a real change. Assigning the same ear again does not
                // notify.
                if (_leftShowEar != value)
                {
                    _leftShowEar = value;
                    OnPropertyChanged(nameof(LeftShowEar));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show ac right].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show ac right]; otherwise, <c>false</c>.
        /// </value>
        public Ear RightShowEar
        {
            get { return _rightShowEar; }
            set
            {
                // Change is raised only on a real change. Assigning the same ear again does not
                // notify.
                if (_rightShowEar != value)
                {
                    _rightShowEar = value;
                    OnPropertyChanged(nameof(RightShowEar));
                }
            }
        }

        /// <summary>
        /// Gets or sets the set x axis location.
        /// </summary>
        /// <value>
        /// The set x axis location.
        /// </value>
        public AudiogramChartControl.XAxisLocation SetXAxisLocation
        {
            get { return _xAxisLocation; }
            set
            {
                // The chart is notified only when the location actually differs from the current
                // one.
                if (_xAxisLocation != value)
                {
                    _xAxisLocation = value;
                    OnPropertyChanged(nameof(SetXAxisLocation));
                }
            }
        }

        /// <summary>
        /// Gets the mouse entered right chart command.
        /// </summary>
        /// <value>
        /// The mouse entered right chart command.
        /// </value>
        public Action<object> MouseEnteredRightChartCommand
        {
            get
            {
                if (_mouseEnteredRightChart == null)
                {
                    // The delegate is created on first read and cached. The private setter can
                    // replace it, and a later read after setting it to null rebuilds it.
                    _mouseEnteredRightChart = new Action<object>(OnMouseEnteredRightChart);
                }
                return _mouseEnteredRightChart;
            }
            private set
            {
                _mouseEnteredRightChart = value;
            }
        }

        /// <summary>
        /// Gets the mouse entered left chart command.
        /// </summary>
        /// <value>
        /// The mouse entered left chart command.
        /// </value>
        public Action<object> MouseEnteredLeftChartCommand
        {
            get
            {
                if (_mouseEnteredLeftChart == null)
                {

                    // The delegate is created on first read and cached. If the field is null, the
                    // getter recreates it from OnMouseEnteredLeftChart.
                    _mouseEnteredLeftChart = new Action<object>(OnMouseEnteredLeftChart);
                }
                return _mouseEnteredLeftChart;
            }
            private set
            {
                _mouseEnteredLeftChart = value;
            }
        }

        /// <summary>
        /// Sets the default settings for chart.
        /// </summary>
        public void SetDefaultSettings()
        {}

        /// <summary>
        /// Traces the type of the complex.
        /// </summary>
        /// <param name="type">The type.</param>
        private void TraceComplexTypeAndNotation(ComplexTestType type)
        {
            // A repeated type returns early, so the work below runs only when the type differs
            // from the last one traced. For example, passing the same type twice in a row does
            // nothing the second time.
            if(_lastComplexTestType == type) { return; }


            // This records the type so the next call can detect a repeat.
            _lastComplexTestType = type;


        }



        /// <summary>
        /// Updates the state of the no response graph.
        /// This only now controls the noresponse curve. That is no arrows state are setup here.
        /// </summary>
        private void UpdateNoresponseAndUnmeasurableState()
        {
        }

        /// <summary>
        /// Updates the state of the masking.
        /// </summary>
        private void UpdateMaskingState()
        {
        }

        /// <summary>
        /// Updates the state of the binaural.
        /// </summary>
        private void UpdateBinauralState()
        {
        }
        
        /// <summary>
        /// This method has no body, so calling it has no effect.
        /// </summary>
        private void UpdateActivePureToneEar()
        {
           
        }

        /// <summary>
        /// This method has no body, so calling it has no effect.
        /// </summary>
        private void UpdateActiveBasicTestTypeForPureTone()
        {
          
        }


      

        /// <summary>
        /// Updates the active reference.
        /// </summary>
        private void UpdateActiveMeasurement()
        {
           
        }

        /// <summary>
        /// Updates the state of the active ear.
        /// </summary>
        /// <param name="desiredActiveEar">The desired active ear.</param>
        private void UpdateActiveEar(Ear desiredActiveEar)
        {
          
        }

        /// <summary>
        /// Updates the state of the active audiogram measurement condition.
        /// </summary>
        private void UpdateActiveAudiogramMeasurementCondition(ComplexTestType ct)
        {
        }
    }
}
