/*
 * Decides once per minute which reporting schedules are due, queues a job for each, and starts
 * queued jobs within a concurrency limit. ScheduleJobs logs into each enabled catalog, tests every
 * enabled schedule against its time window and cron expressions in the schedule's time zone, and
 * turns matches into JobExecutor instances through ExecuteJob and CreateJob. CheckJobs, run on the
 * same timer, removes finished jobs, starts protocol termination for canceled ones and launches
 * pending jobs on their own threads. The WCF methods run on other threads, so every access to the
 * job collections goes through jobsLock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Linq;

using AlnoLix.Tree;
using EltaNor.Common;
using SolviTix.Reporting.Scheduler;
using System.ServiceModel;

namespace SolviTix.Reporting.SchedulerService
{
    /// <summary>
    /// ServiceHost is built from this one instance, which WCF allows only in Single mode, so all
    /// clients share its state.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    internal class JobManagerService : IJobManager, IDisposable
    {
        /// <summary>
        /// Replaced whole by ReadSettings; the job timeout is copied into each JobExecutor at
        /// creation, while the concurrency limit is read on every check.
        /// </summary>
        private SchedulerSettings settings;
        /// <summary>
        /// Minute of the hour last processed; starting one below the current minute makes the first
        /// call handle exactly the current minute, also at minute 0 where it starts at -1.
        /// </summary>
        private int lastMinute;
        private static ApplicationInfo appInfo;
        
        /// <summary>
        /// Holds every job that is queued, running or not yet cleaned up, keyed by JobStatus.JobId;
        /// pendingJobs is the not-yet-started subset, in creation order.
        /// </summary>
        private Dictionary<Guid, JobExecutor> jobs = new Dictionary<Guid, JobExecutor>();
        private List<JobExecutor> pendingJobs = new List<JobExecutor>();
        private readonly object jobsLock = new object();

        private Root cos = new AlnoLix.Tree.Root();
        private TimeZoneCache timeZoneCache = new TimeZoneCache();
        
        public JobManagerService()
        {
            ReadSettings();
            this.lastMinute = DateTime.Now.Minute - 1;
        }


        private void ReadSettings()
        {
            this.settings = SchedulerSettings.LoadSettings(Path.Combine(AppInfo.Path, "SolviTix.Reporting.SchedulerService.xml"));
        }
        
        internal static ApplicationInfo AppInfo
        {
            get
            {
                if (JobManagerService.appInfo == null)
                {
                    JobManagerService.appInfo = new ApplicationInfo(ApplicationType.Scheduler);
                }
                return JobManagerService.appInfo;
            }
        }

        public void ScheduleJobs()
        {
            DateTime now = DateTime.Now;
            // The caller ticks every ten seconds, so this makes each minute evaluated once.
            if (now.Minute == lastMinute)
            {
                return;
            }

            // Counts the minutes since the last run, wrapping at the hour: lastMinute 58 and now 1
            // give (1 - 58 + 59) % 60 + 1 = 3, so minutes 59, 0 and 1 are checked.
            int missed = (now.Minute - lastMinute + 59) % 60 + 1;
            // Oldest missed minute first, each with seconds set to zero.
            for (int back = missed - 1; back >= 0; back--)
            {
                DateTime referenceTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0).AddMinutes(-back);
                
                foreach (SchedulerCatalog catalog in this.settings.Catalogs)
                {
                    if (catalog.Enabled)
                    {
                        try
                        {
                            // A failing catalog is logged and skipped, so other catalogs and later
                            // minutes still run.
                            ScheduleJobs(catalog, referenceTime);
                        }
                        catch (Exception e)
                        {
                            EventLog.WriteEntry("DorverenSchedulingService", e.Message, EventLogEntryType.Error);
                        }
                    }
                }
            }

            lastMinute = now.Minute;            
        }

        private void ScheduleJobs(SchedulerCatalog catalog, DateTime referenceTime)
        {
            // A fresh login per catalog and minute, logged out after the schedule loop.
            AlnoLix.Tree.Reporting reporting = Connect(catalog.CatalogInfo, catalog.AuthenticationInfo);
            if (reporting != null)
            {
                foreach (ReportingSchedule schedule in reporting.ReportingSchedules)
                {
                    try
                    {
                        if (schedule.IsEnabled)
                        {
                            TimeZoneInfo timeZone = TimeZoneInfo.Utc;
                            if (!schedule.TimeZone.Null)
                            {
                                // If no system zone matches, the cache returns null and the
                                // conversion below throws; the catch logs it and goes on with the
                                // next schedule.
                                timeZone = this.timeZoneCache.GetTimeZoneInfo(schedule.TimeZone.Value);
                            }                       

                            // referenceTime has unspecified kind, which ConvertTime treats as
                            // local, so the service's local minute is expressed in the schedule's
                            // zone before the start and end bounds are compared.
                            DateTime referenceTimeZone = TimeZoneInfo.ConvertTime(referenceTime, timeZone);
                            if (!schedule.StartTime.Null)
                            {
                                if (referenceTimeZone < schedule.StartTime.Value)
                                {
                                    continue;
                                }
                            }
                            if (!schedule.EndTime.Null)
                            {
                                if (referenceTimeZone > schedule.EndTime.Value)
                                {
                                    continue;
                                }
                            }

                            string scheduleString = schedule.Schedule;
                            if (String.IsNullOrEmpty(scheduleString))
                            {
                                continue;
                            }

                            EltaNor.Common.CronDefinition cronDef = new EltaNor.Common.CronDefinition(scheduleString);
                            bool ok = false;
                            // A schedule may expand to several cron expressions; one match is
                            // enough, and the schedule fires at most once per minute even if more
                            // match.
                            foreach (string cron in cronDef.GetCron())
                            {
                                EltaNor.Common.Quartz.CronExpression c = new EltaNor.Common.Quartz.CronExpression(cron) { TimeZone = timeZone };
                                if (c.IsSatisfiedByLocal(referenceTime) == true)
                                {
                                    ok = true;
                                }
                            }

                            if (ok)
                            {
                                ExecuteJob(catalog.CatalogInfo, schedule);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        EventLog.WriteEntry("DorverenSchedulingService", e.Message, EventLogEntryType.Error);
                    }
                }
                reporting.Root().Logout();
            }
        }

        /// <summary>
        /// The run-as password is stored encrypted in the JobInfo, and the job is named by the
        /// project name in its creator language.
        /// </summary>
        private void ExecuteJob(CatalogInfo catalogInfo, ReportingSchedule schedule)
        {
            JobInfo jobInfo = new JobInfo(
                catalogInfo,
                new SolviTix.Reporting.Scheduler.AuthenticationInfo(
                    schedule.RunAsSSOType, schedule.RunAsUserName,
                    AlnoLix.DWCryptography.Encrypt(schedule.RunAsUserPassword)),
                schedule.ID, schedule.ProjectNameSharedString.GetStringValue(schedule.ProjectNameSharedString.CreatorLanguage));
            CreateJob(jobInfo);
        }

        /// <summary>
        /// Returns the catalog's Reporting node, or null when login fails, no SSO provider list is
        /// available, or the project or catalog lookup fails.
        /// </summary>
        private AlnoLix.Tree.Reporting Connect(CatalogInfo catalogInfo, SolviTix.Reporting.Scheduler.AuthenticationInfo authentication)
        {
            Root cos = new Root();
            bool isConnected = false;

            // Guid.Empty selects the plain user and password login; the stored password is
            // decrypted first.
            if (authentication.AuthenticationSystem == Guid.Empty)
            {
                isConnected = cos.Login(
                    catalogInfo.Repository,
                    authentication.UserName,
                    AlnoLix.DWCryptography.Decrypt(authentication.Password));
            }
            else
            {
                var providers = Root.GetCustomSsoProviders(catalogInfo.Repository);
                if (providers == null)
                {
                    return null;
                }
                // Every provider of the matching type is tried; isConnected keeps the last
                // attempt's result and stays false when none matches.
                foreach (var provider in providers)
                {
                    if (provider.ProviderType == authentication.AuthenticationSystem)
                    {
                        isConnected = cos.Login(
                            catalogInfo.Repository,
                            provider,
                            authentication.UserName,
                            AlnoLix.DWCryptography.Decrypt(authentication.Password),
                            null);
                    }
                }
            }
            if (isConnected)
            {
                AlnoLix.Tree.Reporting reporting = null;
                try
                {
                    reporting = cos.Projects[catalogInfo.Project].Reportings[catalogInfo.Catalog];
                }
                catch (Exception exception)
                {
                    EventLog.WriteEntry("DorverenSchedulingService", exception.Message, EventLogEntryType.Error);
                    // Logging out before returning null keeps a failed lookup from leaving its
                    // session open.
                    cos.Logout();
                    reporting = null;
                }

                return reporting;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Run blocks until the executor ends, so each job gets its own thread and the scheduler
        /// thread is not held up.
        /// </summary>
        private void RunJob(JobExecutor job)
        {
            ThreadStart ts = new ThreadStart(job.Run);
            Thread t = new Thread(ts);
            t.Start();

            EventLog.WriteEntry("DorverenSchedulingService", "Job '" + job.Info.ScheduleId + "' execution was started.");
        }

        private void CreateJob(JobInfo jobInfo)
        {
            JobExecutor job = new JobExecutor(jobInfo, this.settings.JobTimeout);
            // The job enters both collections in one locked step, so a check never finds it queued
            // but missing from jobs.
            lock (jobsLock)
            {
                jobs.Add(job.Status.JobId, job);
                pendingJobs.Add(job);
            }

            EventLog.WriteEntry("DorverenSchedulingService", "Job '" + jobInfo.ScheduleId + "' of scheduled task '" + jobInfo.ScheduleName + "' was created.");
        }
        
        public void CheckJobs() 
        {
            lock (jobsLock)
            {
                CheckJobsLocked();
            }
        }

        /// <summary>
        /// Callers must hold jobsLock. Jobs in Ready or Terminating are not counted as running.
        /// </summary>
        private void CheckJobsLocked()
        {
            int runningJobs = 0;
            List<JobExecutor> toRemove = new List<JobExecutor>();
            foreach (KeyValuePair<Guid, JobExecutor> job in jobs)
            {
                switch (job.Value.Status.State)
                {
                    case JobState.Done:
                        toRemove.Add(job.Value);
                        break;
                    case JobState.Running:
                        runningJobs++;
                        break;
                    case JobState.Canceled:
                        // ProtocolTerminate waits for a second executor process, so it runs on its
                        // own thread instead of holding the lock.
                        ThreadStart ts = new ThreadStart(job.Value.ProtocolTerminate);
                        Thread thread = new Thread(ts);
                        thread.Start();
                        break;
                    default:
                        break;
                }
            }
            // Removal happens after the loop because the dictionary cannot change while it is
            // enumerated.
            foreach (JobExecutor jobToRemove in toRemove)
            {
                jobs.Remove(jobToRemove.Status.JobId);
                EventLog.WriteEntry("DorverenSchedulingService", "Job '" + jobToRemove.Info.ScheduleId + "' finished with state '" + jobToRemove.FinishedState + "'.");
                jobToRemove.Dispose();
            }
            // Starts queued jobs in creation order while slots are free; a limit of 0 means no
            // limit. With a limit of 3, two running and four pending, one starts and three wait.
            // The counter is raised here because a started job reports Running only once its
            // thread gets there.
            while (pendingJobs.Count > 0 && (runningJobs < this.settings.MaximumConcurrentJobs || this.settings.MaximumConcurrentJobs == 0))
            {
                JobExecutor jobInfo = pendingJobs.ElementAt<JobExecutor>(0);
                pendingJobs.RemoveAt(0);
                this.RunJob(jobInfo);
                runningJobs++;
            }
        }

        private void KillAllJobs()
        {
            lock (jobsLock)
            {
                KillAllJobsLocked();
            }
        }

        /// <summary>
        /// Pending jobs never started, so they are only dropped from jobs; each remaining job not
        /// yet Done is killed, and all are disposed.
        /// </summary>
        private void KillAllJobsLocked()
        {
            foreach (JobExecutor job in pendingJobs)
            {
                EventLog.WriteEntry("DorverenSchedulingService", "Job '" + job.Info.ScheduleId + "' execution was canceled.");
                jobs.Remove(job.Status.JobId);
            }
            pendingJobs.Clear();
            foreach (KeyValuePair<Guid, JobExecutor> job in jobs)
            {
                if (job.Value.Status.State != JobState.Done)
                {
                    job.Value.Kill();
                    EventLog.WriteEntry("DorverenSchedulingService", "Job '" + job.Value.Info.ScheduleId + "' was killed.");
                    
                }
                job.Value.Dispose();
            }
            jobs.Clear();
        }

        public JobInfo GetJobInfo(Guid id)
        {
            JobExecutor jobInfo;
            lock (jobsLock)
            {
                if (jobs.TryGetValue(id, out jobInfo))
                {
                    return jobInfo.Info;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The array is sized for all jobs, so slots after the running ones stay null.
        /// </summary>
        public JobStatus[] GetRunningJobs()
        {
            lock (jobsLock)
            {
                JobStatus[] statusInfo = new JobStatus[jobs.Count];
                int i = 0;
                foreach (KeyValuePair<Guid, JobExecutor> job in jobs)
                {
                    if (job.Value.Status.State == JobState.Running)
                    {
                        statusInfo[i++] = job.Value.Status;
                    }
                }
                return statusInfo;
            }
        }

        public JobStatus[] GetActiveJobs()
        {
            lock (jobsLock)
            {
                JobStatus[] statusInfo = new JobStatus[jobs.Count];
                int i = 0;
                foreach(KeyValuePair<Guid, JobExecutor> job in jobs)
                {
                    statusInfo[i++] = job.Value.Status;
                }
                return statusInfo;
            }
        }

        /// <summary>
        /// An unknown id is ignored; checking at once starts protocol termination now rather than
        /// on the next tick.
        /// </summary>
        public void KillJob(Guid id)
        {
            JobExecutor job;
            lock (jobsLock)
            {
                if(jobs.TryGetValue(id, out job))
                {
                    job.Kill();
                    CheckJobsLocked();
                }
            }
        }

        public void ApplyNewSettings()
        {
            this.ReadSettings();            
        }

        #region IDisposable Members
        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false, so jobs are killed only by an explicit Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // free other managed objects
                    KillAllJobs();
                }

                // free your own managed objects
                this.cos = null;

                // make sure Dispose does not get called more than once, by 
                // setting a flag to indicate that it has been called
                this.disposed = true;
            }
        }

        ~JobManagerService()
        {
            Dispose(false);
        }
        #endregion
    }
}
