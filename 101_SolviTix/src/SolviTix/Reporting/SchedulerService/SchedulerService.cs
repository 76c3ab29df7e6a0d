/*
 * Hosts the scheduler as a Windows service. OnStart starts a background loop and exposes the job
 * manager over WCF; OnStop tears both down. The loop wakes every ten seconds and calls the
 * manager's ScheduleJobs, then CheckJobs, while remote clients query or kill jobs through the same
 * JobManagerService instance.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using System.ServiceModel;

namespace SolviTix.Reporting.SchedulerService
{
    internal class SchedulerService : ServiceBase
    {
        private Thread schedulerMainThread = null;
        
        private ManualResetEvent shutdownEvent = null;

        /// <summary>
        /// Ten-second tick of the main loop; OnStop also uses it as the longest wait for that loop
        /// to end.
        /// </summary>
        private TimeSpan checkReoccurence = new TimeSpan(0, 0, 10);

        private JobManagerService jobManagerService = null;
        private ServiceHost jobManagerServiceHost = null;


        internal SchedulerService()
        {
            this.ServiceName = "DorverenSchedulingService";
        }

        protected override void OnStart(string[] args)
        {
            new SchedulerApplicationContext();
            this.shutdownEvent = new ManualResetEvent(false);

            ThreadStart ts = new ThreadStart(this.ServiceMain);
            this.schedulerMainThread = new Thread(ts);
            this.schedulerMainThread.Start();

            this.jobManagerService = new JobManagerService();
            // Passing the instance makes WCF serve every call with the same object the main loop
            // uses.
            this.jobManagerServiceHost = new ServiceHost(this.jobManagerService);
            this.jobManagerServiceHost.AddServiceEndpoint(
                typeof(SolviTix.Reporting.Scheduler.IJobManager),
                new NetTcpBinding(),
                "net.tcp://localhost:8736/Dorveren.ApplicationStudio.Scheduler/Service");
            // Mono's WCF has no named-pipe client, so the endpoint is TCP on this machine (in place of
            // net.pipe://localhost/Dorveren.ApplicationStudio.Scheduler/Service); clients must use this
            // exact address.
            this.jobManagerServiceHost.Open();

            base.OnStart(args);
        }

        protected override void OnStop()
        {
            // The host closes first, so no remote call arrives while jobs are being torn down.
            this.jobManagerServiceHost.Close();
            this.jobManagerServiceHost = null;

            this.shutdownEvent.Set();

            // Join waits at most ten seconds; the thread reference is dropped afterwards even if
            // the loop has not ended.
            this.schedulerMainThread.Join(checkReoccurence);
            this.schedulerMainThread = null;
            this.shutdownEvent = null;

            // Disposing the manager kills every job that is not yet Done.
            this.jobManagerService.Dispose();
            this.jobManagerService = null;
            ZalneZa.Common.Application.ApplicationContext.Close();

            base.OnStop();
        }

        protected void ServiceMain()
        {
            // Service is now getting ready to start
            ManualResetEvent stopEvent = this.shutdownEvent;
            while (true)
            {
                // Wait for the Service Stop event (if signalled) or the
                // reoccurence interval (10 seconds) defined for the 
                // service and then run the service logic.
                bool shutdown = stopEvent.WaitOne(checkReoccurence, true);

                if (shutdown == true)
                {
                    // Stop the service    
                    return;
                }

                // Run the service logic in your own time      
                this.Execute();
            }            
        }

        protected void Execute()
        {
            // Each call has its own try block, so a scheduling failure still lets CheckJobs run in
            // the same tick.
            try
            {
                this.jobManagerService.ScheduleJobs();                
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("DorverenSchedulingService", e.Message, System.Diagnostics.EventLogEntryType.Error);
            }
            try
            {
                this.jobManagerService.CheckJobs();
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("DorverenSchedulingService", e.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }
}
