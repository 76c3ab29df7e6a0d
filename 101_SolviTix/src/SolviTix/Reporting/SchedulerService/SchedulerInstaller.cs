/*
 * Registers the scheduler as a Windows service that runs under LocalSystem and starts manually;
 * its service name matches the name SchedulerService sets and the event log source used by the
 * other classes.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SolviTix.Reporting.SchedulerService
{
    [RunInstaller(true)]
    public class SchedulerInstaller : System.Configuration.Install.Installer
    {
        public SchedulerInstaller()
        {
            var serviceProcessInstaller = new ServiceProcessInstaller();

            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

            var serviceInstaller = new ServiceInstaller();
            serviceInstaller.StartType = ServiceStartMode.Manual;
            serviceInstaller.ServiceName = "DorverenSchedulingService";
            serviceInstaller.DisplayName = "Dorveren10 ION BI Scheduling Service";
            serviceInstaller.Description = "Dorveren10 ION BI Scheduling Service";
            Installers.Add(serviceProcessInstaller);
            Installers.Add(serviceInstaller);
        }

    } 
}
