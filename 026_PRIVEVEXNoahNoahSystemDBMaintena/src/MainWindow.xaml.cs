/*
 * Hosts the single window of the maintenance tool, which picks SQL Server Compact or SQL Server
 * from a registry value. On the first button click it runs PatientRepairer on a background thread.
 * Static paths under the common application data folder locate the log, the server settings file
 * and the .sdf database. Repair opens the connection, collects action and error texts, writes them
 * to the log and shows them, then turns the button into an exit button. A second click then closes
 * the window, whose closing handler closes the connection and shuts the application down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using PRIVEVEX.Noah.AdminCommon;
using PRIVEVEX.Noah.NoahSystemDBMaintenance.Repairers;
using log4net.Appender;
using Microsoft.Win32;

namespace PRIVEVEX.Noah.NoahSystemDBMaintenance
{
    public partial class MainWindow : Window
    {
        private string MsgBoxCaption;
        private string MsgBoxErrorCaption;
        public static string Version;
        private static string NoahDataPath;
        private static string LogDir;
        private static string LogFilePath;

        /// <summary>
        /// PatientRepairer fills these during Repair and they are never cleared; Repair runs once
        /// per window because the button then becomes Exit.
        /// </summary>
        private List<string> Actions = new List<string>();
        private List<string> Errors = new List<string>();

        private bool? IsCESQL = null;

        private readonly string MutexName;
        private static string ServerSettingsPath;

        private ISQLAccess SQLAccess;

        static MainWindow()
        {
            // The subfolder is built with the platform separator, which gives PRIVEVEX\Noah on
            // Windows.
            NoahDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), string.Format("PRIVEVEX{0}Noah", Path.DirectorySeparatorChar));
            LogDir = Path.Combine(NoahDataPath, "Logs");
            LogFilePath = Path.Combine(LogDir, "NoahSystemDBMaintenance.log");
            ServerSettingsPath = Path.Combine(NoahDataPath, "DatabaseCoreSettings.config");
        }

        public MainWindow()
        {
            InitializeComponent();

            this.MutexName = "Global\\3DB217A5-572F-4289-81EF-F49B9F4E4DFE";

            // If the application already has another main window, this one asks the whole
            // application to shut down.
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow != this)
            {
                Application.Current.Shutdown();
            }

            MsgBoxCaption = this.Title;
            MsgBoxErrorCaption = this.Title;
            MainWindow.Version = "5.0.0.0";

            // A null result (key missing, empty or unreadable) is not false, so it selects CESQL
            // just as true does.
            this.IsCESQL = this.DetectDatabaseType();

            if (this.IsCESQL == false)
            {
                this.SQLAccess = new MSSQL(ServerSettingsPath);
            }
            else
            {
                this.SQLAccess = new CESQL(Path.Combine(NoahDataPath, "DatabaseCore.sdf"));
            }
        }

        private bool? DetectDatabaseType()
        {
            bool? result = false;
            RegistryKey key = null;

            try
            {
                // On a 64-bit system the 32-bit view under WOW6432Node is read explicitly.
                string keyName = "SOFTWARE" + (Environment.Is64BitOperatingSystem ? "\\WOW6432Node" : "") + "\\PRIVEVEX\\DACS";
                key = Registry.LocalMachine.OpenSubKey(keyName);
                // A key that exists but holds no values is treated the same as a missing one.
                if ((key == null) | (key != null && key.ValueCount == 0))
                {
                    result = null;
                }
                else
                {
                    object objRegistryValue;

                    objRegistryValue = key.GetValue("DB_IS_CE");

                    // A missing DB_IS_CE value or the text 0 means SQL Server; any other value,
                    // such as 1, means Compact.
                    if (objRegistryValue == null || objRegistryValue.ToString() == "0")
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }

            return result;
        }

        private void VersionCheck()
        {
            // Compares the calling assembly's full name, lower-cased, against the executable's
            // name and shuts down when the name is not contained in it.
            if (!Assembly.GetCallingAssembly().FullName.ToLower().Contains("noahsystemdbmaintenance"))
            {
                System.Windows.MessageBox.Show("Wrong calling assembly. Access denied!" + Environment.NewLine + "Start NoahSystemDBMaintenance.exe in normal mode!" + Environment.NewLine +
                            "Program will close!", MsgBoxCaption, MessageBoxButton.OK, MessageBoxImage.Information);
                Application.Current.Shutdown();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // The finally block makes Shutdown run even if closing the connection throws.
                SQLAccess.CloseConnection();
            }
            finally
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Both reports start with the current date and time and a blank line; this one puts one
        /// entry per line, while MakeErrorRapport separates entries with an empty line.
        /// </summary>
        private string MakeRapport(List<string> ls)
        {
            string s = DateTime.Now.ToShortDateString() + ' ' + DateTime.Now.ToLongTimeString() + Environment.NewLine + Environment.NewLine;
            foreach (string text in ls)
            {
                s += text + Environment.NewLine;
            }

            return s;
        }

        private string MakeErrorRapport(List<string> ls)
        {
            string s = DateTime.Now.ToShortDateString() + ' ' + DateTime.Now.ToLongTimeString() + Environment.NewLine + Environment.NewLine;
            foreach (string text in ls)
            {
                s += text + Environment.NewLine + Environment.NewLine;
            }

            return s;
        }

        private void RepairButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The button's caption doubles as its state: once Repair sets it to the localized
            // btnExit text, a click closes the window instead of starting a run.
            if (this.RepairButton.Content.ToString() != Properties.Resources.ResourceManager.GetString("btnExit"))
            {
                // Create a thread
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                // Repair runs on a worker thread, so every UI change inside it goes through
                // Dispatcher.Invoke.
                worker.DoWork += (s, args) => this.Repair();

                worker.RunWorkerAsync();
            }
            else
            {
                this.Close();
            }
        }

        private void Repair()
        {
            this.Dispatcher.Invoke(
                new Action(() =>
                {
                    this.RepairButton.IsEnabled = false;
                    this.RepairButton.Visibility = Visibility.Visible;
                    this.LogButton.Visibility = Visibility.Visible;
                    // The override applies the wait cursor to the whole application until it is
                    // reset to null at the end.
                    Mouse.OverrideCursor = Cursors.Wait;
                }));

            // The old log is deleted and the appender repointed at a new one.
            if (File.Exists(LogFilePath))
            {
                File.Delete(LogFilePath);
            }
            LogFileAppender.SwitchLogFile(LogFilePath);

            // Only an exception sets this flag; texts in Errors are shown but do not change the
            // final message.
            bool errorOccured = false;

            try
            {
                // The connection is opened here rather than in the constructor, so a connection
                // failure is reported by the catch below.
                SQLAccess.OpenConnection();

                new PatientRepairer(this.SQLAccess).Repair(ref this.Actions, ref this.Errors);

                // The run's report goes to the log file the Log button opens.
                this.Actions.ForEach(log4net.l.log.Info);
                this.Errors.ForEach(log4net.l.log.Error);

                if (this.Actions.Count > 0)
                {
                    // SystemIdle priority defers the text update until the dispatcher has no other
                    // work; Invoke still waits for it to finish.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle,
                        new Action(() => { this.TextBox.Text = this.MakeRapport(this.Actions); }));
                }

                if (this.Errors.Count > 0)
                {
                    _ = System.Windows.MessageBox.Show(Properties.Resources.ResourceManager.GetString("ERROR") + Environment.NewLine + Environment.NewLine + this.MakeErrorRapport(this.Errors), MsgBoxCaption, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                // Stamps the log file with a creation time twelve hours ahead.
                DateTime date = DateTime.Now.AddHours(12);
                File.SetCreationTime(LogFilePath, date);
            }
            catch (Exception e1)
            {
                errorOccured = true;
                _ = MessageBox.Show(Properties.Resources.ResourceManager.GetString("ERROR") + Environment.NewLine + Environment.NewLine + e1.Message, MsgBoxCaption, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // This runs after success and failure alike, so the button always ends as an enabled
            // Exit button and the cursor is restored.
            this.Dispatcher.Invoke(
                new Action(() =>
                {
                    this.RepairButton.Content = Properties.Resources.ResourceManager.GetString("btnExit");
                    this.RepairButton.IsEnabled = true;
                    Mouse.OverrideCursor = null;
                }));

            if (!errorOccured)
            {
                _ = System.Windows.MessageBox.Show(Properties.Resources.ResourceManager.GetString("REPAIRCOMPLETEDWITHOUTERRORS"), MsgBoxCaption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                _ = System.Windows.MessageBox.Show(Properties.Resources.ResourceManager.GetString("REPAIRCOMPLETEDWITHERRORS"), MsgBoxCaption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        private void LogButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception from starting the process is shown as the LogErr message.
                _ = Process.Start(LogFilePath);
            }
            catch (Exception)
            {
                _ = MessageBox.Show(Properties.Resources.ResourceManager.GetString("LogErr"), this.MsgBoxErrorCaption, MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
        }
    }
}
