using System.Globalization;
using System.Windows.Controls;

namespace NoahInternetUpdatePlugin
{
    /// <summary>
    /// The spinning indicator shown over the update grid while checking or downloading, with the status and the
    /// downloaded share.
    /// </summary>
    public partial class CircularProgressBar : UserControl
    {
        public CircularProgressBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the downloaded share of the total (both in bytes, as the service reports them).
        /// </summary>
        public void UpdateDialog(string total, string transferred)
        {
            double totalBytes, transferredBytes;
            if (double.TryParse(total, NumberStyles.Any, CultureInfo.InvariantCulture, out totalBytes) && totalBytes > 0
                && double.TryParse(transferred, NumberStyles.Any, CultureInfo.InvariantCulture, out transferredBytes))
                lbProgress.Content = (transferredBytes / totalBytes).ToString("P0");
            else
                lbProgress.Content = string.Empty;
        }

        public void SetDialogForCheckForNew()
        {
            lbStatus.Content = "Checking";
            lbProgress.Content = string.Empty;
        }
    }
}
