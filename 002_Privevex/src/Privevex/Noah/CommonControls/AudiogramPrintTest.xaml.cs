/*
 * Fills a WPF window with a patient's details and two audiogram charts, one per ear, then prints
 * it scaled to fit the printer's imageable area. Print loads a PrintConfig through the module API
 * and copies its headline and label texts into the window's labels. It resolves each of eight
 * configured display members to a value from the patient. Both chart controls get the same session
 * data and differ only in which ear they show. The window is shown so that layout sizes exist,
 * then it is scaled, measured, arranged and sent to the print dialog, and it is closed at the end
 * whatever the outcome.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Printing;
using System.Resources;
using System.Reflection;
using Privevex.Noah.NoahObjects4DataStandards;
using System.Linq;
using System.Windows.Media.Effects;

using log4net;
using Privevex.Noah.Modules;

namespace Privevex.Noah.CommonControls
{
    public partial class AudiogramPrintTest : System.Windows.Window
    {

        #region Local instances 

        /// <summary>
        /// Replaced on every Print call and read only within it.
        /// </summary>
        private PrintConfig _printCfg;
        #endregion

        public AudiogramPrintTest()
        {
            // Failures while loading the XAML are logged and rethrown, so the caller never gets a
            // half-built window.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                l.log.ErrorFormat("AudiogramModule.MainWindow::MainWindow() " + ex);
                throw;
            }
        }


        /// <summary>
        /// Does the side to side print, but not in preview mode.
        /// Also requires that the printDlg <code>!= null</code>.
        /// </summary>
        public void Print(Patient pat, int regionCode, ModuleAPI moduleAPI, NoahActionModel action, ref PrintDialog printDlg)
        {
            // The outer try exists only for its finally block, so the window is closed on every
            // path: an early return, a caught error, or a finished print.
            try
            {
                // Any exception raised below, including the rethrown config error, ends up here
                // and is shown in a message box instead of reaching the caller.
                try
                {
                    // If the ticket has no copy count, nothing is printed, and the finally block
                    // still closes the window.
                    if (!printDlg.PrintTicket.CopyCount.HasValue)
                    {
                        return;
                    }

                    _printCfg = new PrintConfig();
                    try
                    {
                        // The result of Init is stored back on the same instance, and the
                        // headline, label and display-member properties read below depend on it.
                        _printCfg.Initial = _printCfg.Init(moduleAPI);
                    }
                    catch (Exception er)
                    {
                        l.log.Error("PrintConfigureControl.OnMChange: ", er);
                        LocaleResourceReader.GetEmbeddedResource("ptErrorLoadCFG", PrintConfigureControl.LangID, System.Reflection.Assembly.GetExecutingAssembly());
                        throw;
                    }

                    lblHeadline1.Content = _printCfg.HeadLine1;
                    lblHeadline2.Content = _printCfg.HeadLine2;

                    lbl1.Content = _printCfg.Label1;
                    lbl2.Content = _printCfg.Label2;
                    lbl3.Content = _printCfg.Label3;
                    lbl4.Content = _printCfg.Label4;
                    lbl5.Content = _printCfg.Label5;
                    lbl6.Content = _printCfg.Label6;
                    lbl7.Content = _printCfg.Label7;
                    lbl8.Content = _printCfg.Label8;

                    // Each Id names a patient member, and the utility reads that member's value
                    // from pat for display.
                    Con1.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember1.Id, pat);
                    Con2.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember2.Id, pat);
                    Con3.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember3.Id, pat);
                    Con4.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember4.Id, pat);
                    Con5.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember5.Id, pat);
                    Con6.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember6.Id, pat);
                    Con7.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember7.Id, pat);
                    Con8.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember8.Id, pat);
                
                    // The name parts are joined with ", " in the order last, first, middle, and
                    // empty parts are skipped, so "Last", "First" and "" give "Last, First".
                    string patname = "";
                    if (moduleAPI.CurrentPatient.LastName != "")
                        patname = moduleAPI.CurrentPatient.LastName;

                    if (moduleAPI.CurrentPatient.FirstName != "")
                        patname = patname + ", " + moduleAPI.CurrentPatient.FirstName;

                    if (moduleAPI.CurrentPatient.MiddleName != "")
                        patname = patname + ", " + moduleAPI.CurrentPatient.MiddleName;

                    lblPatientName.Content = patname;

                    // Both charts receive the same session data, and the as cast yields null if
                    // the public data is of another type.
                    audiogramChartControl1.AudiogramAction = action.PublicData as TAudioSession200;
                    audiogramChartControl1.AutoSizeOnWidthHeight = true;
                    audiogramChartControl1.ShowEar = Ear.Right;
                    audiogramChartControl1.RegionCode = 1030;
                    audiogramChartControl1.Refresh();
                    audiogramChartControl2.AudiogramAction = action.PublicData as TAudioSession200;
                    audiogramChartControl2.AutoSizeOnWidthHeight = true;
                    audiogramChartControl2.ShowEar = Ear.Left;
                    audiogramChartControl2.RegionCode = 1030;
                    audiogramChartControl2.Refresh();
                    lblUsername.Content = moduleAPI.CurrentUser.Name;

                    // Showing the window runs layout, which sets the ActualWidth and ActualHeight
                    // used for the scale; before that they are zero.
                    Window window = this;
                    window.ShowActivated = true;
                    window.Show(); 

                    //get print rectangle, less than paper size
                    PrintCapabilities cap = printDlg.PrintQueue.GetPrintCapabilities(printDlg.PrintTicket);
                   
                    // Taking the smaller ratio keeps the aspect ratio and fits both sides. For
                    // example, an area of 700 by 1000 and a window of 1400 by 1000 give ratios of
                    // 0.5 and 1.0, so 0.5 is used.
                    double scale = Math.Min(cap.PageImageableArea.ExtentWidth / ActualWidth,
                                         cap.PageImageableArea.ExtentHeight / ActualHeight);
                   
                    this.LayoutTransform = new ScaleTransform(scale, scale);

                    Size sz = new Size(cap.PageImageableArea.ExtentWidth,
                                        cap.PageImageableArea.ExtentHeight);
                  
                    // Measure and Arrange redo layout at the page size with the scale transform
                    // applied, placing the visual at the imageable origin before it is printed.
                    Measure(sz);
                    Arrange(new Rect(new System.Windows.Point(cap.PageImageableArea.OriginWidth, cap.PageImageableArea.OriginHeight), sz));

                    printDlg.PrintVisual(this, "Kuk kuk");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

            }
            finally
            {
                Close();
            }
        }

    }
}
