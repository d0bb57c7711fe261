/*
 * Registers the server as a Windows service when the assembly is run through the .NET install
 * tools. The RunInstaller(true) attribute makes the installer framework pick up this class, and
 * the constructor adds two installers to Installers: one for the service entry and one for the
 * process account.
 */
namespace NoahServerService {

    using System;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;

    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer {
        private System.ComponentModel.Container components;
        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller processInstaller;

        public Installer() {
            this.InitializeComponent();
            try {
                this.serviceInstaller = new ServiceInstaller();
                this.processInstaller = new ServiceProcessInstaller();
                this.processInstaller.Account =
                    ServiceAccount.LocalSystem;

                // This is the same name Service.InitializeComponent assigns to ServiceName, so the
                // installed entry and the running service agree.
                this.serviceInstaller.ServiceName = NoahServerLib.ServerPrefs.ServerServiceName;

                this.serviceInstaller.StartType = ServiceStartMode.Automatic;
                this.Installers.Add(this.serviceInstaller);
                this.Installers.Add(this.processInstaller);
            } catch (System.Exception e) {
                // A failure is only traced, so construction still succeeds, and Installers may
                // then hold none or just one of the two installers.
                System.Diagnostics.Trace.WriteLine(e);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
