/*
 * Holds pure-tone-average results for a bindable view: air- and bone-conduction averages for each
 * ear, one sound-field average for both ears, the frequency lists behind them, and notation
 * strings. Each settable property writes its backing field and then passes a lambda naming itself
 * to the inherited OnPropertyChanged. There is no equality check, so every assignment reports a
 * change even when the value is the same. ContainsPTA reads the five nullable averages to tell
 * whether any result is present.
 */
using System.Runtime.CompilerServices;

namespace AudiogramModuleControlsLibrary.Model
{
    /// <summary>
    /// Derives from the shared ViewModelBase, whose expression-taking OnPropertyChanged overload is
    /// what every setter here calls.
    /// </summary>
    public class PureToneAverageModel : Privevex.Noah.CommonControls.ViewModelBase
    {

        #region PTA fields

        /// <summary>
        /// The five averages start as null. ContainsPTA counts only these five, so a model with
        /// only frequency text or notations set still reports no PTA.
        /// </summary>
        private int? _aCAverageRightEar = null;

        private int? _bCAverageRightEar = null;

        private int? _aCAverageLeftEar = null;

        private int? _bCAverageLeftEar = null;

        private int? _sFAverageBothEar = null;

        /// <summary>
        /// Frequency lists are plain strings that this model never parses or checks.
        /// </summary>
        private string _frequenciesUsedForRightEar = null;

        private string _frequenciesUsedForLeftEar = null;

        /// <summary>
        /// Fixed at true, with no setter and no change notification, so a binding reads the same
        /// value for the model's lifetime; CanShowBC and CanShowSF behave the same way.
        /// </summary>
        public bool CanShowAC
        {
            // Every accessor carries NoInlining, which stops the JIT from inlining it into
            // callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public bool CanShowBC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public bool CanShowSF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        private string _sfNotation = null;

        private string _bcNotation = null;

        private string _acNotation = null;

        /// <summary>
        /// Independent of FrequenciesUsedForRightEar: setting either one leaves the other
        /// untouched, so callers that show both must assign both.
        /// </summary>
        private string _frequenciesUsedForRightEarText = null;

        public string FrequenciesUsedForRightEarText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _frequenciesUsedForRightEarText;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                _frequenciesUsedForRightEarText = value;
                // Raised after the field is written, so a listener that reads the property in
                // response sees the new value.
                OnPropertyChanged (() => FrequenciesUsedForRightEarText);
            }
        }
    
        private string _frequenciesUsedForLeftEarText = null;

        public string FrequenciesUsedForLeftEarText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _frequenciesUsedForLeftEarText;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _frequenciesUsedForLeftEarText = value;
                OnPropertyChanged(() => FrequenciesUsedForLeftEarText);
            }
        }

       


        /// <summary>
        /// The three notation strings are stored as given. Nothing here ties them to the averages,
        /// and assigning null is accepted and still raises a notification.
        /// </summary>
        public string SfNotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _sfNotation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _sfNotation = value;
                OnPropertyChanged(() => SfNotation);
            }
        }

        public string BcNotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bcNotation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _bcNotation = value;
                OnPropertyChanged(() => BcNotation);
            }
        }

        public string AcNotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _acNotation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _acNotation = value;
                OnPropertyChanged(() => AcNotation);
            }
        }

        #endregion pta fields

        #region PTA Properties

        /// <summary>
        /// Frequency used for PTA - Right ear
        /// </summary>

        public string FrequenciesUsedForRightEar {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _frequenciesUsedForRightEar; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { 
                _frequenciesUsedForRightEar = value;
                OnPropertyChanged (() => FrequenciesUsedForRightEar); 
            }
        }

        /// <summary>
        /// Frequency used for PTA - Left ear
        /// </summary>

        public string FrequenciesUsedForLeftEar {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _frequenciesUsedForLeftEar; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { 
                

                _frequenciesUsedForLeftEar = value;
                OnPropertyChanged (() => FrequenciesUsedForLeftEar); 
            }
        }

        /// <summary>
        /// Null and zero differ here: 0 is a recorded average and makes ContainsPTA true, while
        /// null leaves this value out.
        /// </summary>
        public int? ACAverageRightEar {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _aCAverageRightEar; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { 
                _aCAverageRightEar = value; 
                OnPropertyChanged (() => ACAverageRightEar); 
            }
        }

        public int? BCAverageRightEar {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bCAverageRightEar; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { 
                _bCAverageRightEar = value; 
                OnPropertyChanged (() => BCAverageRightEar); 
            }
        }

        public int? ACAverageLeftEar {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _aCAverageLeftEar; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { 
                _aCAverageLeftEar = value; 
                OnPropertyChanged (() => ACAverageLeftEar); 
            }
        }

        public int? BCAverageLeftEar {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bCAverageLeftEar; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { 
                _bCAverageLeftEar = value; 
                OnPropertyChanged (() => BCAverageLeftEar); 
            }
        }

       

        /// <summary>
        /// A single value covering both ears, unlike the per-ear AC and BC pairs.
        /// </summary>
        public int? SFAverageBothEar {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sFAverageBothEar; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { 
                _sFAverageBothEar = value; 
                OnPropertyChanged (() => SFAverageBothEar); 
            }
        }


        #endregion  pta properties

        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool ContainsPTA ()
        {
            // True when at least one of the five averages has a value. For example, only
            // SFAverageBothEar = 25 gives true, while all five null gives false.
            return ACAverageRightEar != null || BCAverageRightEar != null || ACAverageLeftEar != null || BCAverageLeftEar != null || SFAverageBothEar != null ?  true : false;
        }
    }
}
