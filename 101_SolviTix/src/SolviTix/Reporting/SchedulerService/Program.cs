using System.ServiceProcess;

namespace SolviTix.Reporting.SchedulerService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // ServiceBase.Run blocks until the service stops. SchedulerService is the only service
            // hosted here.
            ServiceBase[] ServicesToRun = new ServiceBase[] { new SchedulerService() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
