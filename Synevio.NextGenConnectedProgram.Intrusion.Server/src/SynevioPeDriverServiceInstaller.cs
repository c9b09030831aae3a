namespace Synevio.NextGenConnectedProgram.Intrusion.Server
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;
    
    [RunInstaller(true)]
    public class SynevioPeDriverServiceInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller synevioServiceProcessInstaller;
        private ServiceInstaller synevioServiceInstaller;

        public SynevioPeDriverServiceInstaller()
        {
            this.InitializeComponent();

            string[] depended = new string[1];
            foreach (ServiceController crossFireService in ServiceController.GetServices())
            {
                if (crossFireService.ServiceName == "CrossFireServerComponentFramework")
                {
                    depended[0] = crossFireService.ServiceName;
                    break;
                }
			}
			
            if (depended[0] != null)
            {
                this.synevioServiceInstaller.ServicesDependedOn = depended;
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.synevioServiceProcessInstaller = new ServiceProcessInstaller();
            this.synevioServiceInstaller = new ServiceInstaller();
            
            this.synevioServiceProcessInstaller.Account = ServiceAccount.LocalSystem;
            this.synevioServiceProcessInstaller.Password = null;
            this.synevioServiceProcessInstaller.Username = null;
            
            this.synevioServiceInstaller.Description = "Windows Service for Synevio Premier Elite Ccure Driver";
            this.synevioServiceInstaller.DisplayName = "Synevio Premier Elite CCURE Driver";
            this.synevioServiceInstaller.ServiceName = "SynevioPremierEliteDriverService";
            this.synevioServiceInstaller.StartType = ServiceStartMode.Automatic;
            this.Installers.AddRange(new Installer[] { this.synevioServiceProcessInstaller, this.synevioServiceInstaller });
        }
    }
}
