/*
 * Registers the service with the operating system when the assembly is processed by the .NET
 * installer tools, which RunInstaller marks it for. The service runs under LocalSystem and starts
 * automatically. The service name here must equal the one WindowsService sets, or the installed
 * service and the running one will not match.
 */
namespace ZalneZa.Repository.RegistrationService
{
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;

    [RunInstaller(true)]
    public class WindowsServiceInstaller : Installer
    {
        public WindowsServiceInstaller()
        {
            var processInstaller = new ServiceProcessInstaller
                                       {
                                           Account = ServiceAccount.LocalSystem
                                       };

            var serviceInstaller = new ServiceInstaller
                                       {
                                           ServiceName = "DorverenRepositoryRegistrationService",
                                           DisplayName = "Dorveren10 ION BI Repository Registration Service",
                                           Description = "Recognizes and provides access to dedicated repositories in a multi-tenant environment for Dorveren10 ION Business Intelligence",
                                           StartType = ServiceStartMode.Automatic
                                       };

            Installers.Add(processInstaller);
            Installers.Add(serviceInstaller);
        }
    }
}
