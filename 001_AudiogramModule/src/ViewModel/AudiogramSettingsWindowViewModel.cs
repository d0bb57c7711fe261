namespace AudiogramModule.ViewModel
{
    using Privevex.Noah.CommonControls;
    using Privevex.Noah.CommonControls.Audiogram;
    using Privevex.Noah.Modules;
    using System.Windows.Input;

    /// <summary>
    /// Class ViewModel for the Audiogram settings window.
    /// </summary>
    /// <seealso cref="Privevex.Noah.CommonControls.ViewModelBase" />
    public class AudiogramSettingsWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept only for binding through the Content property; no member shown here reads it or
        /// changes it based on the selected page.
        /// </summary>
        private ISettings _content;
        private SaveDataViaDialog _saveDialog;

        /// <summary>
        /// The is graph settings checked.
        /// </summary>
        private bool _isGraphSettingsChecked = true;

        /// <summary>
        /// The is test type settings checked.
        /// </summary>
        private bool _isTestTypeSettingsChecked;

        /// <summary>
        /// The is print configuration checked.
        /// </summary>
        private bool _isPrintConfigurationChecked;

        /// <summary>
        /// The is pure tone average settings checked.
        /// </summary>
        private bool _isPureToneAverageSettingsChecked;

        /// <summary>
        /// The is immittance settings checked.
        /// </summary>
        private bool _isImmittanceSettingsChecked;

        /// <summary>
        /// The is audiometer settings checked.
        /// </summary>
        private bool _isAudiometerSettingsChecked;

        /// <summary>
        /// The is module preferences checked.
        /// </summary>
        private bool _isModulePreferencesChecked;

        /// <summary>
        /// The graph settings command.
        /// </summary>
        private ICommand _graphSettingsCommand;

        /// <summary>
        /// The test type settings command.
        /// </summary>
        private ICommand _testTypeSettingsCommand;

        /// <summary>
        /// The print configuration command.
        /// </summary>
        private ICommand _printConfigurationCommand;

        /// <summary>
        /// The pure tone average settings command.
        /// </summary>
        private ICommand _pureToneAverageSettingsCommand;

        /// <summary>
        /// The immittance settings command.
        /// </summary>
        private ICommand _immittanceSettingsCommand;

        /// <summary>
        /// The audiometer settings command.
        /// </summary>
        private ICommand _audiometerSettingsCommand;

        /// <summary>
        /// The module preferences command.
        /// </summary>
        private ICommand _modulePreferencesCommand;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is graph settings checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is graph settings checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsGraphSettingsChecked
        {
            // All seven checked flags together act as one radio group for the page selector. Graph
            // settings starts as true so the window opens on that page.
            get { return _isGraphSettingsChecked; }
            set
            {
                // SetField is given the literal property name. If the property is renamed, this
                // string must change too, or bindings will not be notified.
                SetField(ref _isGraphSettingsChecked, value, "IsGraphSettingsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is test type settings checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is test type settings checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsTestTypeSettingsChecked
        {
            get { return _isTestTypeSettingsChecked; }
            set
            {
                SetField(ref _isTestTypeSettingsChecked, value, "IsTestTypeSettingsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is print configuration checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is print configuration checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrintConfigurationChecked
        {
            get { return _isPrintConfigurationChecked; }
            set
            {
                SetField(ref _isPrintConfigurationChecked, value, "IsPrintConfigurationChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pure tone average settings checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is pure tone average settings checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsPureToneAverageSettingsChecked
        {
            get { return _isPureToneAverageSettingsChecked; }
            set
            {
                SetField(ref _isPureToneAverageSettingsChecked, value, "IsPureToneAverageSettingsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is immittance settings checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is immittance settings checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsImmittanceSettingsChecked
        {
            get { return _isImmittanceSettingsChecked; }
            set
            {
                SetField(ref _isImmittanceSettingsChecked, value, "IsImmittanceSettingsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is audiometer settings checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is audiometer settings checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsAudiometerSettingsChecked
        {
            get { return _isAudiometerSettingsChecked; }
            set
            {
                SetField(ref _isAudiometerSettingsChecked, value, "IsAudiometerSettingsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is module preferences checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is module preferences checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsModulePreferencesChecked
        {
            get { return _isModulePreferencesChecked; }
            set
            {
                SetField(ref _isModulePreferencesChecked, value, "IsModulePreferencesChecked");
            }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public ISettings Content
        {
            // Setting Content raises no change notification, so a view bound to it only sees the
            // value that was present when the binding first read it.
            get { return _content; }
            // Null is stored as is and nothing here checks for it.
            set { _content = value; }
        }

        /// <summary>
        /// Gets the graph settings command.
        /// </summary>
        /// <value>
        /// The graph settings command.
        /// </value>
        public ICommand GraphSettingsCommand
        {
            get
            {
                if(_graphSettingsCommand == null)
                {
                    // The command is created on first use and then cached, so every binding shares
                    // the same instance for the life of the view model.
                    _graphSettingsCommand = new RelayCommand(OnGraphSettingsCommand);
                }
                return _graphSettingsCommand;
            }
        }

        /// <summary>
        /// Gets the test type settings command.
        /// </summary>
        /// <value>
        /// The test type settings command.
        /// </value>
        public ICommand TestTypeSettingsCommand
        {
            get
            {
                if (_testTypeSettingsCommand == null)
                {
                    // Created lazily and reused, like the other page commands.
                    _testTypeSettingsCommand = new RelayCommand(OnTestTypeSettingsCommand);
                }
                return _testTypeSettingsCommand;
            }
        }

        /// <summary>
        /// Gets the print configuration command.
        /// </summary>
        /// <value>
        /// The print configuration command.
        /// </value>
        public ICommand PrintConfigurationCommand
        {
            get
            {
                if (_printConfigurationCommand == null)
                {
                    // Created lazily and reused, like the other page commands.
                    _printConfigurationCommand = new RelayCommand(OnPrintConfigurationCommand);
                }
                return _printConfigurationCommand;
            }
        }

        /// <summary>
        /// Gets the pure tone average settings command.
        /// </summary>
        /// <value>
        /// The pure tone average settings command.
        /// </value>
        public ICommand PureToneAverageSettingsCommand
        {
            get
            {
                if (_pureToneAverageSettingsCommand == null)
                {
                    // Created lazily and reused, like the other page commands.
                    _pureToneAverageSettingsCommand = new RelayCommand(OnPureToneAverageSettingsCommand);
                }
                return _pureToneAverageSettingsCommand;
            }
        }

        /// <summary>
        /// Gets the immittance settings command.
        /// </summary>
        /// <value>
        /// The immittance settings command.
        /// </value>
        public ICommand ImmittanceSettingsCommand
        {
            get
            {
                if (_immittanceSettingsCommand == null)
                {
                    // Created lazily and reused, like the other page commands.
                    _immittanceSettingsCommand = new RelayCommand(OnImmittanceSettingsCommand);
                }
                return _immittanceSettingsCommand;
            }
        }

        /// <summary>
        /// Gets the audiometer settings command.
        /// </summary>
        /// <value>
        /// The audiometer settings command.
        /// </value>
        public ICommand AudiometerSettingsCommand
        {
            get
            {
                if (_audiometerSettingsCommand == null)
                {
                    // Created lazily and reused, like the other page commands.
                    _audiometerSettingsCommand = new RelayCommand(OnAudiometerSettingsCommand);
                }
                return _audiometerSettingsCommand;
            }
        }

        /// <summary>
        /// Gets the module preferences command.
        /// </summary>
        /// <value>
        /// The module preferences command.
        /// </value>
        public ICommand ModulePreferencesCommand
        {
            get
            {
                if (_modulePreferencesCommand == null)
                {
                    // Created lazily and reused, like the other page commands.
                    _modulePreferencesCommand = new RelayCommand(OnModulePreferencesCommand);
                }
                return _modulePreferencesCommand;
            }
        }

        /// <summary>
        /// Called when [graph settings command].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnGraphSettingsCommand(object obj)
        {
            // Every page handler writes all seven flags so that exactly one stays true. If a page
            // is added, each handler needs the new flag set to false, or two pages can show as
            // selected. The command parameter is ignored.
            IsGraphSettingsChecked = true;
            IsTestTypeSettingsChecked = false;
            IsPrintConfigurationChecked = false;
            IsPureToneAverageSettingsChecked = false;
            IsImmittanceSettingsChecked = false;
            IsAudiometerSettingsChecked = false;
            IsModulePreferencesChecked = false;
        }

        /// <summary>
        /// Called when [test type settings command].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnTestTypeSettingsCommand(object obj)
        {
            // This selects the test type page. The other six flags are cleared in the same order
            // as in every handler.
            IsGraphSettingsChecked = false;
            IsTestTypeSettingsChecked = true;
            IsPrintConfigurationChecked = false;
            IsPureToneAverageSettingsChecked = false;
            IsImmittanceSettingsChecked = false;
            IsAudiometerSettingsChecked = false;
            IsModulePreferencesChecked = false;
        }

        /// <summary>
        /// Called when [print settings command].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnPrintConfigurationCommand(object obj)
        {
            // This selects the print configuration page and clears the others.
            IsGraphSettingsChecked = false;
            IsTestTypeSettingsChecked = false;
            IsPrintConfigurationChecked = true;
            IsPureToneAverageSettingsChecked = false;
            IsImmittanceSettingsChecked = false;
            IsAudiometerSettingsChecked = false;
            IsModulePreferencesChecked = false;
        }

        /// <summary>
        /// Called when [pure tone average settings command].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnPureToneAverageSettingsCommand(object obj)
        {
            // This selects the pure tone average page and clears the others.
            IsGraphSettingsChecked = false;
            IsTestTypeSettingsChecked = false;
            IsPrintConfigurationChecked = false;
            IsPureToneAverageSettingsChecked = true;
            IsImmittanceSettingsChecked = false;
            IsAudiometerSettingsChecked = false;
            IsModulePreferencesChecked = false;
        }

        /// <summary>
        /// Called when [immittance settings command].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnImmittanceSettingsCommand(object obj)
        {
            // This selects the immittance page and clears the others.
            IsGraphSettingsChecked = false;
            IsTestTypeSettingsChecked = false;
            IsPrintConfigurationChecked = false;
            IsPureToneAverageSettingsChecked = false;
            IsImmittanceSettingsChecked = true;
            IsAudiometerSettingsChecked = false;
            IsModulePreferencesChecked = false;
        }

        /// <summary>
        /// Called when [audiometer settings command].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnAudiometerSettingsCommand(object obj)
        {
            // This selects the audiometer page and clears the others.
            IsGraphSettingsChecked = false;
            IsTestTypeSettingsChecked = false;
            IsPrintConfigurationChecked = false;
            IsPureToneAverageSettingsChecked = false;
            IsImmittanceSettingsChecked = false;
            IsAudiometerSettingsChecked = true;
            IsModulePreferencesChecked = false;
        }

        /// <summary>
        /// Called when [module preferences command].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnModulePreferencesCommand(object obj)
        {
            // This selects the module preferences page and clears the others.
            IsGraphSettingsChecked = false;
            IsTestTypeSettingsChecked = false;
            IsPrintConfigurationChecked = false;
            IsPureToneAverageSettingsChecked = false;
            IsImmittanceSettingsChecked = false;
            IsAudiometerSettingsChecked = false;
            IsModulePreferencesChecked = true;
        }
    }
}
