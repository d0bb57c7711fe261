using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Privevex.Noah.CommonControls.Automation
{
    /// <summary>
    /// Automation peer NoahDataGrid gives a grid with the audiogram style.
    /// </summary>
    public class AudiogramDataGridAutomationPeer : FrameworkElementAutomationPeer
    {
        public AudiogramDataGridAutomationPeer(DataGrid owner)
            : base(owner)
        {
        }
    }
}
