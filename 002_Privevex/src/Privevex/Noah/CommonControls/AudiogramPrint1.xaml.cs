/*
 * Fills this window with print configuration texts, patient values and audiogram data, then scales
 * it to the printer's imageable area and prints it as a visual. Print drives the whole run: it
 * loads a PrintConfig, copies its labels and the patient fields it names into the layout, binds
 * the chart and table controls to the action's audio session, shows the window so layout runs,
 * fits it to the page and sends it to the print dialog. Errors are shown in a message box, and the
 * window is closed afterwards in every case.
 */
using System;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Privevex.Noah.Modules;
namespace Privevex.Noah.CommonControls {
    /// <summary>
    /// Interaction logic for AudiogramPrint1.xaml
    /// </summary>
    public partial class AudiogramPrint1 : Window {

		public AudiogramPrint1() {
			InitializeComponent();
			// Left is set to the work area width, so the window opens at the right edge of the
			// visible work area while it is shown only for printing.
			this.Left = SystemParameters.WorkArea.Width;
			this.Top = SystemParameters.WorkArea.Width;
			this.ShowInTaskbar = false;
			
		}

		/// <summary>
		/// A new PrintConfig is created on each Print call, so no settings carry over between
		/// prints.
		/// </summary>
		private PrintConfig _printCfg;

        public void Print(Patient pat, int regionCode, ModuleAPI moduleAPI, NoahActionModel action, ref System.Windows.Controls.PrintDialog printDlg) {
            try {
                // This return still runs the finally block, so the window is closed even when
                // nothing is printed.
                if (printDlg.PrintTicket.CopyCount == null) return;
                _printCfg = new PrintConfig();
                // Daten Druckkonfiguartion laden
                try {
                    // A load failure is logged and rethrown; the outer catch then shows it in a
                    // message box.
                    _printCfg.Initial = _printCfg.Init(moduleAPI);
                }
                catch (Exception err) {
                    log4net.l.log.Error("PrintConfigureControl.OnMChange: ", err);
                    string LocaleID = LocaleResourceReader.GetEmbeddedResource("ptErrorLoadCFG", PrintConfigureControl.LangID, Assembly.GetExecutingAssembly());
                    throw ;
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
                // changed for dymatic field names
                Con1.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember1.Id, pat);
                // Each value field takes the patient property named by the matching configured
                // member Id, read from the pat argument.
                Con2.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember2.Id, pat);
                Con3.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember3.Id, pat);
                Con4.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember4.Id, pat);
                Con5.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember5.Id, pat);
                Con6.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember6.Id, pat);
                Con7.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember7.Id, pat);
                Con8.Content = Utility.GetPatientPropertyValueFromPatientObjectMemberName(_printCfg.CmdDisplayMember8.Id, pat);

                string patientNameString = "";
                // Empty parts are skipped, for example "Smith", "Anna", "" gives "Smith, Anna",
                // and an empty last name with first name "Anna" gives ", Anna".
                if (moduleAPI.CurrentPatient.LastName != "")
                    patientNameString = moduleAPI.CurrentPatient.LastName;
                if (moduleAPI.CurrentPatient.FirstName != "")
                    patientNameString = patientNameString + ", " + moduleAPI.CurrentPatient.FirstName;
                if (moduleAPI.CurrentPatient.MiddleName != "")
                    patientNameString = patientNameString + ", " + moduleAPI.CurrentPatient.MiddleName;
                lblPatientName.Content = patientNameString;

                // Audiogramme 
                this.audiogramChartControl1.AudiogramAction = action.PublicData as NoahObjects4DataStandards.TAudioSession200;
                this.audiogramChartControl1.AutoSizeOnWidthHeight = true;
                this.audiogramChartControl1.ShowEar = Ear.Right;
                this.audiogramChartControl1.RegionCode = regionCode;
                this.audiogramChartControl1.Refresh();
                this.audiogramChartLegendControl1.AudiogramAction = action.PublicData as NoahObjects4DataStandards.TAudioSession200;
                this.audiogramChartLegendControl1.RegionCode = regionCode;
                this.audiogramChartLegendControl1.Refresh();
                this.audiogramChartControl2.AudiogramAction = action.PublicData as NoahObjects4DataStandards.TAudioSession200;
                this.audiogramChartControl2.AutoSizeOnWidthHeight = true;
                this.audiogramChartControl2.ShowEar = Ear.Left;
                this.audiogramChartControl2.RegionCode = regionCode;
                this.audiogramChartControl2.Refresh();
                this.speechAudioTable1.AudiogramAction = action.PublicData as NoahObjects4DataStandards.TAudioSession200;
                this.speechAudioTable1.RegionCode = regionCode;
                this.speechChart1.AudiogramAction = action.PublicData as NoahObjects4DataStandards.TAudioSession200;
                this.speechChart1.RegionCode = regionCode;
                this.wordRecognitionTable1.AudiogramAction = action.PublicData as NoahObjects4DataStandards.TAudioSession200;
                this.wordRecognitionTable1.RegionCode = regionCode;

                
                lblDateOfReport.Content = System.DateTime.Now.ToString();
                lblUsername.Content = moduleAPI.CurrentUser.Name;
                
				this.ShowActivated = true;
				// The window has to be shown before scaling, because ActualWidth and ActualHeight
				// are only set once layout has run.
				this.Show();
				PrintCapabilities capabilities = printDlg.PrintQueue.GetPrintCapabilities(printDlg.PrintTicket);
				// Using the smaller ratio keeps the aspect ratio, for example a 700 by 1000
				// imageable area and an 800 by 1000 window give min(0.875, 1.0) = 0.875.
				double scale = Math.Min(capabilities.PageImageableArea.ExtentWidth/ActualWidth,capabilities.PageImageableArea.ExtentHeight/ActualHeight);
				LayoutTransform = new ScaleTransform(scale, scale);
				Size sz = new Size(capabilities.PageImageableArea.ExtentWidth,capabilities.PageImageableArea.ExtentHeight);
				// Measure and Arrange apply the scale transform at once and place the visual at
				// the imageable origin, so the page is printed with that layout.
				Measure(sz);
				Arrange(new Rect(new Point(capabilities.PageImageableArea.OriginWidth, capabilities.PageImageableArea.OriginHeight), sz));
				// The actual printing
				printDlg.PrintVisual(this, "Kuk kuk");
            }
            catch (Exception e) {
				MessageBox.Show(e.ToString());
			}				
			finally {
				// Closing here ends the window's use after every path, whether printing succeeded,
				// failed or returned early.
				Close();
			}
		}
    }
}
