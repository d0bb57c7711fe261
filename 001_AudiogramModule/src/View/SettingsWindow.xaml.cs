namespace AudiogramModule
{
    using System.Windows;

    /// <summary>
    /// The settings window: one page per AudiogramSettingsWindowViewModel page command, shown while its flag is set.
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }
    }
}
