using System.Windows.Controls;

/// <summary>
/// This class is used to Add or Edit Audiometer
/// </summary>
namespace Privevex.Noah.CommonControls
{
    public partial class AddEditAudiometerControl : UserControl
    {
        #region Constructor

        /// <summary>
        /// Code-behind has no logic; the make and model text is entered in the txtMakeModel box
        /// declared in the XAML.
        /// </summary>
        public AddEditAudiometerControl()
        {
            // InitializeComponent loads the XAML, so txtMakeModel stays null until it runs.
            this.InitializeComponent();
        }

        #endregion Constructor
    }
}
