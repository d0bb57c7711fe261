/*
 * Exposes write-only setters that push download progress, transfer rate, status and
 * downloaded-amount values into named controls of the XAML-defined view. There are no getters, so
 * callers cannot read these values back.
 */
using System.Windows.Controls;

namespace NoahInternetUpdatePlugin
{
    /// <summary>
    /// Interaction logic for ProgressDialog.xaml
    /// </summary>
    public partial class ProgressDialog : UserControl
    {
        public ProgressDialog()
        {
            InitializeComponent();
        }
        public double SetProgress
        {
            set
            {
                this.progressDownload.Value = value;
            }
        }

        /// <summary>
        /// Sets the upper bound that values passed to SetProgress are measured against, so set it
        /// before reporting progress.
        /// </summary>
        public double SetProgressMax
        {
            set
            {
                this.progressDownload.Maximum = value;
            }
        }

        public void ClearProgress()
        {
        }


        public string SetTransfereRate
        {
            set
            {
                this.lbTransfer.Content = value;
            }
        }
        
        public string SetStatus
        {
            set
            {
                this.lbStatus.Content = value;
            }
        }
        
        public string SetDown
        {
            set
            {
                this.lbDownloaded.Content = value;
            }
        }
        

        
    }
}
