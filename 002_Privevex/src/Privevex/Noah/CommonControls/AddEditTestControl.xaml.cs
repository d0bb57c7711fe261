using System.Windows;
using System.Windows.Controls;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// This class is used to Add or Edit Test
    /// </summary>
    public partial class AddEditTestControl : UserControl
    {
        /// <summary>
        /// Only builds the view; the notation is typed into the txtNotation box.
        /// </summary>
        public AddEditTestControl()
        {
            // Loads the XAML and creates txtNotation; its field stays null before this call.
            this.InitializeComponent();
        }
    }
}
