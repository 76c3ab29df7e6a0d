using ZalneZa.Common;
using ZalneZa.Common.Service;

namespace SolviTix.Reporting.SchedulerService
{
    /// <summary>
    /// The service's application context ("Application Studio Scheduler"): the repository configuration
    /// reads it to know the running program; it logs through the repository log.
    /// </summary>
    internal sealed class SchedulerApplicationContext : ZalneZa.Common.Application.ApplicationContext
    {
        internal SchedulerApplicationContext()
            : base(Applications.Get(ApplicationRealm.ApplicationStudio, ApplicationType.Service2), new AlnoLix.Tools.Log.RepositoryLog(LogMode.Service))
        {
        }

        protected override string RegistryRootPath
        {
            get { return null; }
        }

        // The service host (mono-service, installutil) is the process's entry assembly: the version is the service's own.
        protected override ZalneZa.Common.Application.IApplicationInfo CreateApplicationInfo()
        {
            return new ServiceInfo();
        }

        private sealed class ServiceInfo : ZalneZa.Common.Application.ApplicationInfo
        {
            protected override System.Version GetVersion()
            {
                return typeof(ServiceInfo).Assembly.GetName().Version;
            }
        }
    }
}
