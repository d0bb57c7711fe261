/*
 * A WPF settings panel for audiogram charts that binds to its own dependency properties and edits
 * whichever test-type list, pure-tone or speech, ActionType selects. A change to ActionType, or a
 * non-null ChartSettings, runs LoadChartSettingsByActionType: it sets the two visibility flags,
 * fills symbols and descriptions on every test-type entry, subscribes to their change
 * notifications and fills the three quick-access slots from the entries whose Order is 1, 2 or 3.
 * Invoking QuickAccessSelectionChangedAction with a slot name moves the chosen test type into that
 * slot's order. PropertyChangedEvent watches the models and raises IsDataUnsaved.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Input;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Interaction logic for ChartSettingsControl.xaml
    /// </summary>
    public partial class ChartSettingsControl : UserControl
    {
        /// <summary>
        /// Command supplied by the host; its default is null, and nothing in this class executes
        /// it.
        /// </summary>
        public static readonly DependencyProperty SaveChartSettingsCommandProperty =
            DependencyProperty.Register(
                "SaveChartSettingsCommand",
                typeof(ICommand),
                typeof(ChartSettingsControl),
                new PropertyMetadata(null));

        public ICommand SaveChartSettingsCommand
        {
            get
            {
                return (ICommand)GetValue(SaveChartSettingsCommandProperty);
            }
            set
            {
                SetValue(SaveChartSettingsCommandProperty, value);
            }
        }

        /// <summary>
        /// Handed to bindings as a delegate; it receives a slot name and forwards to
        /// OnQuickAccessSelectionChangedAction. It is assigned once, in the constructor, before
        /// DataContext is set.
        /// </summary>
        public Action<object> QuickAccessSelectionChangedAction { get; private set; }

        public ChartSettingsControl()
        {
            this.InitializeComponent();
            QuickAccessSelectionChangedAction = OnQuickAccessSelectionChangedAction;
            // With the control as its own DataContext, the XAML binds straight to these
            // properties. A host binding placed on this control therefore needs an explicit source
            // such as ElementName or RelativeSource, because a plain path would resolve against
            // the control itself.
            DataContext = this;
        }

        /// <summary>
        /// A non-string argument becomes null through the as-cast, and an unknown string falls to
        /// default; both leave every order unchanged.
        /// </summary>
        private void OnQuickAccessSelectionChangedAction(object obj)
        {
            // "Order1"
            // "Order2"
            // "Order3"

            var changeType = obj as string;

            switch (changeType)
            {
                case "Order1":
                    SetTestTypesOrder(QuickAccessOrder1, 1);
                    break;
                case "Order2":
                    SetTestTypesOrder(QuickAccessOrder2, 2);
                    break;
                case "Order3":
                    SetTestTypesOrder(QuickAccessOrder3, 3);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Moves a test type into quick-access position order within the list ActionType selects.
        /// The current holder of that order is pushed out first, and the matching entry then takes
        /// the order. For None, or when ChartSettings is null, nothing changes.
        /// </summary>
        private void SetTestTypesOrder(TestTypeSettingsModel testType, int order)
        {
            if (ChartSettings == null)
            {
                return;
            }

            TestTypeSettingsModel newQuickAccessOrder = null;
            TestTypeSettingsModel oldQuickAccessOrder = null;


            switch (ActionType)
            {
                case ActionType.PureTone:
                    oldQuickAccessOrder = ChartSettings.PureToneTestTypeSettings.Where(a => a.Order == order)
                                                   .FirstOrDefault();

                    if (oldQuickAccessOrder != null)
                    {
                        // 100 lies outside the slot orders 1 to 3, so a later SetQuickAccessOrder
                        // lookup no longer finds the displaced entry for any slot.
                        oldQuickAccessOrder.Order = 100;
                    }

                    // Entries are matched on SimpleTestType rather than by reference, so the slot
                    // value may be a different instance than the list entry. A null testType
                    // matches nothing, which clears the order without a replacement.
                    newQuickAccessOrder = ChartSettings.PureToneTestTypeSettings.Where(a => testType != null && a.SimpleTestType == testType.SimpleTestType)
                                                   .FirstOrDefault();
                    break;
                case ActionType.Speech:
                    oldQuickAccessOrder = ChartSettings.SpeechTestTypeSettings.Where(a => a.Order == order)
                                                   .FirstOrDefault();

                    if (oldQuickAccessOrder != null)
                    {
                        oldQuickAccessOrder.Order = 100;
                    }

                    newQuickAccessOrder = ChartSettings.SpeechTestTypeSettings.Where(a => testType != null && a.SimpleTestType == testType.SimpleTestType)
                                                   .FirstOrDefault();
                    break;
                case ActionType.None:
                default:
                    break;
            }

            // set to new setting
            if (newQuickAccessOrder != null)
            {
                // Example: entry A has Order 2 and the Order2 slot now holds B. A becomes 100 and
                // B becomes 2. If B had Order 1 before, no entry keeps Order 1 afterwards.
                newQuickAccessOrder.Order = order;
            }
        }

        #region Grapsh Settings
        public int LanguageID
        {
            get
            {
                return (int)GetValue(LanguageIDProperty);
            }
            set
            {
                SetValue(LanguageIDProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for LanguageID.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LanguageIDProperty =
            DependencyProperty.Register("LanguageID", typeof(int), typeof(ChartSettingsControl), new PropertyMetadata(0));

        /// <summary>
        /// Region passed to LocaleMapper when SetValues picks the left and right marker symbols. It
        /// is read only while settings load.
        /// </summary>
        public int RegionCode
        {
            get
            {
                return (int)GetValue(RegionCodeProperty);
            }
            set
            {
                SetValue(RegionCodeProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for RegionCode.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty RegionCodeProperty =
            DependencyProperty.Register("RegionCode", typeof(int), typeof(ChartSettingsControl), new PropertyMetadata(0, OnRegionCodeChanged));

        private static void OnRegionCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Slot for the entry with Order 1 in the active list. It is filled by
        /// LoadChartSettingsByActionType, cleared when that entry is deselected and passed to
        /// SetTestTypesOrder for "Order1". The Order2 and Order3 slots follow the same pattern.
        /// </summary>
        public TestTypeSettingsModel QuickAccessOrder1
        {
            get
            {
                return (TestTypeSettingsModel)GetValue(QuickAccessOrder1Property);
            }
            set
            {
                SetValue(QuickAccessOrder1Property, value);
            }
        }
        // Using a DependencyProperty as the backing store for QuickAccessOrder1.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty QuickAccessOrder1Property =
            DependencyProperty.Register("QuickAccessOrder1", typeof(TestTypeSettingsModel), typeof(ChartSettingsControl), new PropertyMetadata(null));

        public TestTypeSettingsModel QuickAccessOrder2
        {
            get
            {
                return (TestTypeSettingsModel)GetValue(QuickAccessOrder2Property);
            }
            set
            {
                SetValue(QuickAccessOrder2Property, value);
            }
        }
        // Using a DependencyProperty as the backing store for QuickAccessOrder2.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty QuickAccessOrder2Property =
            DependencyProperty.Register("QuickAccessOrder2", typeof(TestTypeSettingsModel), typeof(ChartSettingsControl), new PropertyMetadata(null));

        public TestTypeSettingsModel QuickAccessOrder3
        {
            get
            {
                return (TestTypeSettingsModel)GetValue(QuickAccessOrder3Property);
            }
            set
            {
                SetValue(QuickAccessOrder3Property, value);
            }
        }
        // Using a DependencyProperty as the backing store for QuickAccessOrder3.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty QuickAccessOrder3Property =
            DependencyProperty.Register("QuickAccessOrder3", typeof(TestTypeSettingsModel), typeof(ChartSettingsControl), new PropertyMetadata(null));

        /// <summary>
        /// PropertyChangedEvent only ever sets this to true; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsDataUnsaved
        {
            get
            {
                return (bool)GetValue(IsDataUnsavedProperty);
            }
            set
            {
                SetValue(IsDataUnsavedProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for IsDataUnsaved.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsDataUnsavedProperty =
            DependencyProperty.Register("IsDataUnsaved", typeof(bool), typeof(ChartSettingsControl), new PropertyMetadata(false));

        public bool IsCheckedChartSettingsButton
        {
            get
            {
                return (bool)GetValue(IsCheckedChartSettingsButtonProperty);
            }
            set
            {
                SetValue(IsCheckedChartSettingsButtonProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for IsCheckedChartSettingsButton.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsCheckedChartSettingsButtonProperty =
            DependencyProperty.Register("IsCheckedChartSettingsButton", typeof(bool), typeof(ChartSettingsControl), new PropertyMetadata(false));

        /// <summary>
        /// Set together with IsSpeechSettings, so exactly one of the two is true after loading
        /// PureTone or Speech. None leaves both as they were.
        /// </summary>
        public bool IsPureToneSettings
        {
            get
            {
                return (bool)GetValue(IsPureToneSettingsProperty);
            }
            set
            {
                SetValue(IsPureToneSettingsProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for IsPureToneSettings.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsPureToneSettingsProperty =
            DependencyProperty.Register("IsPureToneSettings", typeof(bool), typeof(ChartSettingsControl), new PropertyMetadata(false));

        public bool IsSpeechSettings
        {
            get
            {
                return (bool)GetValue(IsSpeechSettingsProperty);
            }
            set
            {
                SetValue(IsSpeechSettingsProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for IsSpeechSettings.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsSpeechSettingsProperty =
            DependencyProperty.Register("IsSpeechSettings", typeof(bool), typeof(ChartSettingsControl), new PropertyMetadata(false));

        #endregion

        #region Test Type Settings
        /// <summary>
        /// Selects which list the control edits. The callback runs only when the value really
        /// changes, so setting the same value again does not reload anything.
        /// </summary>
        public ActionType ActionType
        {
            get
            {
                return (ActionType)GetValue(ActionTypeProperty);
            }
            set
            {
                SetValue(ActionTypeProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for ActionType.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ActionTypeProperty =
            DependencyProperty.Register("ActionType", typeof(ActionType), typeof(ChartSettingsControl), new UIPropertyMetadata(ActionType.None, OnActionTypeChanged));

        /// <summary>
        /// The as-cast guards against other owners. The reload uses the new value together with the
        /// ChartSettings that is current at that moment.
        /// </summary>
        private static void OnActionTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as ChartSettingsControl;
            if (self != null)
            {
                var newVal = (ActionType)e.NewValue;
                self.LoadChartSettingsByActionType(self, newVal);
            }
        }

        /// <summary>
        /// InitSettings runs before the slots are picked, so every entry has SimpleTestType filled
        /// by the time SetTestTypesOrder matches on it. When ChartSettings is null, only the flags
        /// change and the slots keep their previous values.
        /// </summary>
        private void LoadChartSettingsByActionType(ChartSettingsControl self, ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.PureTone:
                    IsPureToneSettings = true;
                    IsSpeechSettings = false;

                    InitSettings(self, self.ChartSettings);

                    if (self.ChartSettings != null)
                    {
                        // Example: entries with Orders 2, 1, 100 and 3 put the second entry in
                        // slot 1, the first in slot 2 and the fourth in slot 3. An order held by
                        // no entry leaves its slot null.
                        self.QuickAccessOrder1 = SetQuickAccessOrder(1, self.ChartSettings.PureToneTestTypeSettings);
                        self.QuickAccessOrder2 = SetQuickAccessOrder(2, self.ChartSettings.PureToneTestTypeSettings);
                        self.QuickAccessOrder3 = SetQuickAccessOrder(3, self.ChartSettings.PureToneTestTypeSettings);
                    }
                    break;
                case ActionType.Speech:
                    IsPureToneSettings = false;
                    IsSpeechSettings = true;

                    InitSettings(self, self.ChartSettings);

                    if (self.ChartSettings != null)
                    {
                        self.QuickAccessOrder1 = SetQuickAccessOrder(1, self.ChartSettings.SpeechTestTypeSettings);
                        self.QuickAccessOrder2 = SetQuickAccessOrder(2, self.ChartSettings.SpeechTestTypeSettings);
                        self.QuickAccessOrder3 = SetQuickAccessOrder(3, self.ChartSettings.SpeechTestTypeSettings);
                    }
                    break;
                case ActionType.None:
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the first entry whose Order equals order, or null if there is none; when orders
        /// repeat, the earliest entry wins. A null collection makes Where throw.
        /// </summary>
        private TestTypeSettingsModel SetQuickAccessOrder(int order, System.Collections.ObjectModel.ObservableCollection<TestTypeSettingsModel> newVal)
        {
            var val = newVal.Where(a => a.Order == order)
                                        .FirstOrDefault();

            return val;
        }

        public AudiogramChartSettingsModel ChartSettings
        {
            get
            {
                return (AudiogramChartSettingsModel)GetValue(ChartSettingsProperty);
            }
            set
            {
                SetValue(ChartSettingsProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for ChartSettings.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ChartSettingsProperty =
            DependencyProperty.Register("ChartSettings", typeof(AudiogramChartSettingsModel), typeof(ChartSettingsControl), new PropertyMetadata(null, OnChartSettingsChanged));

        /// <summary>
        /// Setting ChartSettings to null does not reload, so the flags and slots keep showing the
        /// previous settings.
        /// </summary>
        private static void OnChartSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = d as ChartSettingsControl;
            if (self != null)
            {

                var newValue = (AudiogramChartSettingsModel)e.NewValue;

                if (newValue != null)
                {
                    self.LoadChartSettingsByActionType(self, self.ActionType);
                }
            }
        }

        /// <summary>
        /// Both lists are prepared, whatever ActionType is, with symbols built for the current
        /// ActionType. Each entry, plus the pure-tone graph settings, reports its changes to
        /// PropertyChangedEvent.
        /// </summary>
        private void InitSettings(ChartSettingsControl self, AudiogramChartSettingsModel settings)
        {
            if (settings == null)
            {
                return;
            }

            foreach (var item in settings.PureToneTestTypeSettings)
            {
                SetValues(self, item);

                item.PropertyChanged += PropertyChangedEvent;
            }
            foreach (var item in settings.SpeechTestTypeSettings)
            {
                SetValues(self, item);

                item.PropertyChanged += PropertyChangedEvent;
            }
            // Subscribed so that the axis and step choices in the first check of
            // PropertyChangedEvent mark the data as unsaved.
            settings.PureToneGraphSettings.PropertyChanged += PropertyChangedEvent;
        }

        /// <summary>
        /// Derives SimpleTestType from TestType, builds right-ear and left-ear complex types for
        /// the current mode and looks up their markers for RegionCode. For None, both lookups
        /// receive ComplexTestType.None.
        /// </summary>
        private void SetValues(ChartSettingsControl self, TestTypeSettingsModel s)
        {
            // This must run first, because both builders start from SimpleTestType and
            // SetTestTypesOrder compares it later.
            s.SimpleTestType = s.TestType.TestValue();

            var testType = ComplexTestType.None;
            var otherTestType = ComplexTestType.None;

            switch (self.ActionType)
            {
                case ActionType.PureTone:
                    testType = s.SimpleTestType.BuildComplexToneTestType(Ear.Right, true, false, false);
                    otherTestType = s.SimpleTestType.BuildComplexToneTestType(Ear.Left, true, false, false);
                    break;
                case ActionType.Speech:
                    testType = s.SimpleTestType.BuildComplexSpeechTestType(Ear.Right, true, false, false, false);
                    otherTestType = s.SimpleTestType.BuildComplexSpeechTestType(Ear.Left, true, false, false, false);
                    break;
                default:
                    break;
            }

            s.RightSymbol = LocaleMapper.Instance.LookupActualMarkerForLocale(testType, self.RegionCode);

            s.LeftSymbol = LocaleMapper.Instance.LookupActualMarkerForLocale(otherTestType, self.RegionCode);

            // The description is the string form of TestType.
            s.Description = s.TestType.ToString();
        }

        /// <summary>
        /// Handles notifications from every subscribed model. The checks are separate ifs on the
        /// property name, and a notification whose name matches none of them is ignored.
        /// </summary>
        private void PropertyChangedEvent(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // These names are matched from any sender, not only the graph settings.
            if (e.PropertyName == "IsSelectedMaxXValue8khz" ||
                e.PropertyName == "IsSelectedMaxXValue16khz" ||
                e.PropertyName == "IsSelectedMaxYValue120" ||
                e.PropertyName == "IsSelectedMaxYValue130" ||
                e.PropertyName == "XAxisLocationTop" ||
                e.PropertyName == "XAxisLocationBottom" ||
                e.PropertyName == "ShowToneXYLabels" ||
                e.PropertyName == "IsSelectedYStepValueEvery5db" ||
                e.PropertyName == "IsSelectedYStepValueEvery10db")
            {
                IsDataUnsaved = true;
            }

            if (e.PropertyName == "IsSelected")
            {
                // The direct cast means an "IsSelected" notification from any other type would
                // throw.
                var val = (TestTypeSettingsModel)sender;

                if (!val.IsSelected)
                {
                    // Only the slot holding the entry's current Order is cleared; the entry keeps
                    // its Order. For example, deselecting an entry with Order 3 empties slot 3,
                    // while an entry with Order 100 clears nothing.
                    switch (val.Order)
                    {
                        case 1:
                            QuickAccessOrder1 = null;
                            break;
                        case 2:
                            QuickAccessOrder2 = null;
                            break;
                        case 3:
                            QuickAccessOrder3 = null;
                            break;
                        default:
                            break;
                    }
                }
                IsDataUnsaved = true;
            }

            if (e.PropertyName == "Order")
            {
                //needed for testtypes so that they can shift positions
                var val = (TestTypeSettingsModel)sender;

                // Reached only after a test type's Order property changes. Raises the unsaved flag
                // when that order equals the order of any quick-access slot. A change where the
                // order matches no slot does not set it here.
                if ((QuickAccessOrder1 != null && val.Order == QuickAccessOrder1.Order)
                   || (QuickAccessOrder2 != null && val.Order == QuickAccessOrder2.Order)
                   || (QuickAccessOrder3 != null && val.Order == QuickAccessOrder3.Order))
                {
                    // Example: when SetTestTypesOrder gives B Order 2 and the Order2 slot already
                    // holds B, B matches its own slot. The entry pushed to 100 matches no slot.
                    IsDataUnsaved = true;
                }
            }
        }

        #endregion
    }
}
