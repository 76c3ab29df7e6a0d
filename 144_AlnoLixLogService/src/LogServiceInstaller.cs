/*
 * Registers DorverenRepositoryLogService at install time. RunInstaller lets the install tool find
 * this class, and its two child installers run the process as LocalSystem and give the service the
 * same name, display name and description that LogService declares as constants.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security;

namespace AlnoLix.Log.Service
{
    /// <summary>
    /// Class to install this service inside the framework
    /// </summary>
    [RunInstaller(true)]
    public class LogServiceInstaller : System.Configuration.Install.Installer
    {
        //internal variables
        private ServiceProcessInstaller m_ServiceProcessInstaller;
        private ServiceInstaller m_ServiceInstaller;

        /// <summary>
        /// constructor
        /// </summary>
        public LogServiceInstaller()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Initialize internal components
        /// </summary>
        private void InitializeComponent()
        {
            m_ServiceProcessInstaller = new ServiceProcessInstaller();
            m_ServiceInstaller = new ServiceInstaller();

            m_ServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            m_ServiceProcessInstaller.Password = null;
            m_ServiceProcessInstaller.Username = null;
            m_ServiceInstaller.ServiceName = "DorverenRepositoryLogService";
            m_ServiceInstaller.DisplayName = "Dorveren10 ION BI Repository Log Service";
            m_ServiceInstaller.Description = "Logs based on preconfigured parameters, then writes the data to a log for Dorveren10 ION Business Intelligence";
            this.Installers.AddRange(new System.Configuration.Install.Installer[] { m_ServiceProcessInstaller, m_ServiceInstaller });
        }
    }
}
