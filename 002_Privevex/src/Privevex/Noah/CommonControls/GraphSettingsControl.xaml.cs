/*
 * WPF user control whose constructor only builds its XAML-declared layout through
 * InitializeComponent, adding no other behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Interaction logic for GraphSettingsControl.xaml
    /// </summary>
    public partial class GraphSettingsControl : UserControl
    {
        

        public GraphSettingsControl()
        {
            InitializeComponent();
        }
    }
}
