/*
 * A modal password prompt for export that enables OK only when the trimmed text has at least eight
 * characters, all letters or digits. The text box's change event re-runs that check on every edit.
 * OK sets DialogResult true, Cancel sets it false, and Password exposes the trimmed text.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PatientManagerControlsLibrary
{
    /// <summary>
    /// Interaction logic for ExportPasswordWindow.xaml
    /// </summary>
    public partial class ExportPasswordWindow : Window
    {
        public ExportPasswordWindow()
        {
            InitializeComponent();
            PasswordTextBox.Focus();
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting DialogResult throws when the window was not opened with ShowDialog, so
                // the empty catch still lets Close run.
                DialogResult = true;
            }
            catch
            {
            }

            Close();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        public string Password
        {
            get { return PasswordTextBox.Text.Trim(); }
            set
            {
                // The comparison uses the trimmed text, so if the box holds " ab " and the value
                // is "ab", the box is left unchanged.
                if (Password != value)
                {
                    PasswordTextBox.Text = value;
                }
            }
        }

        private void CheckPasswordSyntax()
        {
            var password = Password;

            // All returns true for an empty string, so the length test is what rejects empty
            // input.
            var passwordRegEx = password.All(c => char.IsDigit(c) || char.IsLetter(c));

            // For example, "abc12345" enables OK, while "abc-1234" (hyphen) and "abc1234" (seven
            // characters) disable it.
            OkButton.IsEnabled = !string.IsNullOrWhiteSpace(password)
                    & password.Length >= 8
                    & passwordRegEx;
        }

        private void PasswordTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            CheckPasswordSyntax();
        }
    }
}
