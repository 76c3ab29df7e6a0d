/*
 * Runs one scheduled job as a separate executor process and tracks its lifecycle in a JobStatus
 * and a JobFinishedState. The job manager calls Run on a dedicated thread; Run launches the
 * executor with "-runjob" and the job id, waits for exit or timeout, and marks the job Done. Kill,
 * called from another thread, records Killed, ends the process and sets Canceled. The manager then
 * calls ProtocolTerminate, which launches the executor again with "-jobkilled" and finally marks
 * the job Done. Processes start either directly or under an impersonated Windows identity.
 */
using System;
using System.Diagnostics;
using System.IO;
using EltaNor.Common;
using SolviTix.Reporting.Scheduler;
using ZalneZa.Repository.Sso;

namespace SolviTix.Reporting.SchedulerService
{
    /// <summary>
    /// Outcome the manager logs when it removes a finished job; it stays Undetermined until Run,
    /// Kill or ProtocolTerminate sets it.
    /// </summary>
    internal enum JobFinishedState
    {
        Undetermined,
        Normal,
        Killed,
        TimedOut,
        TerminateProtocoled,
        ProcessCreationError
    }

    internal class JobExecutor : IDisposable
    {
        private static readonly string EXECUTOR_PROCESS = "SolviTix.Reporting.SchedulerTaskExecutor.exe";

        private JobInfo jobInfo;

        private JobStatus jobStatus;

        private JobFinishedState finishedState;

        private int jobTimeout;

        private Process executorProcess;

        private bool disposed;

        /// <summary>
        /// The job starts in Ready; jobTimeout is in minutes, and zero means no limit.
        /// </summary>
        public JobExecutor(JobInfo jobInfo, int jobTimeout)
        {
            this.jobInfo = jobInfo;
            this.jobTimeout = jobTimeout;
            this.jobStatus = new JobStatus(jobInfo.ScheduleId, jobInfo.ScheduleName);
            this.finishedState = JobFinishedState.Undetermined;
            SetState(JobState.Ready);
        }

        private Process StartExecutorProcess(string args)
        {
            // Impersonation is used only for the Windows SSO provider type; any other
            // authentication system starts the executor under the service's own account.
            bool runAsOtherUser = jobInfo.AuthenticationInfo.AuthenticationSystem == SsoDefinition.WindowsSsoProviderType;

            string executorPath = Path.Combine(JobManagerService.AppInfo.Path, EXECUTOR_PROCESS);
            if (runAsOtherUser)
            {
                System.Security.Principal.WindowsImpersonationContext newUserContext = null;
                try
                {
                    // While the returned context is active the thread runs as the job's user, so
                    // the current-identity token passed below belongs to that user.
                    newUserContext = Impersonation.ImpersonateUser(jobInfo.AuthenticationInfo);

                    if (newUserContext == null)
                    {
                        EventLog.WriteEntry("DorverenSchedulingService", "Job failed to launch: impersonation failed.");
                        return null;
                    }

                    // Only a process id comes back, so the Process object is fetched separately;
                    // if the process has already exited, the lookup fails and the job counts as
                    // not launched.
                    int processID = ImpersonatedRun.Run(System.Security.Principal.WindowsIdentity.GetCurrent().Token,
                                                        executorPath,
                                                        args);

                    Process process = null;
                    try
                    {
                        process = Process.GetProcessById(processID);
                    }
                    catch (ArgumentException)
                    {
                        // The process has already exited and can no longer be looked up by id.
                    }

                    if (process == null)
                    {
                        EventLog.WriteEntry("DorverenSchedulingService", "Job failed to launch: impersonated process failed to launch.");
                        return null;
                    }

                    return process;
                }
                finally
                {
                    // Undo runs on every path, including the early returns, so the thread goes
                    // back to the service identity.
                    if (newUserContext != null)
                    {
                        newUserContext.Undo();
                    }
                }
            }
            else
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(
                    executorPath,
                    args);
                return Process.Start(startInfo);
            }
        }

        public void Run()
        {
            executorProcess = null;
            try
            {
                // A null result or a caught Win32Exception both lead to the ProcessCreationError
                // branch below.
                executorProcess = StartExecutorProcess("-runjob " + jobStatus.JobId);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                EventLog.WriteEntry("DorverenSchedulingService", "Job failed to launch: " + e.Message + "(" + e.NativeErrorCode + ")");
            }

            if (executorProcess != null)
            {
                SetState(JobState.Running);
                if (this.jobTimeout != 0)
                {
                    // Minutes are turned into milliseconds: a timeout of 30 gives 30 * 1000 * 60 =
                    // 1,800,000 ms.
                    executorProcess.WaitForExit(this.jobTimeout * 1000 * 60);
                }
                else
                {
                    executorProcess.WaitForExit();
                }

                // After Kill the state is Canceled and the process is already destroyed, so this
                // branch is skipped and ProtocolTerminate completes the job.
                if (FinishedState != SolviTix.Reporting.SchedulerService.JobFinishedState.Killed)
                {
                    SetState(JobState.Done);
                    // HasExited separates a normal end from a timeout; DestroyProcess then kills a
                    // process that is still running.
                    if (executorProcess.HasExited)
                    {
                        finishedState = JobFinishedState.Normal;
                    }
                    else
                    {
                        finishedState = JobFinishedState.TimedOut;
                    }
                    DestroyProcess();
                }
            }
            else
            {
                SetState(JobState.Done);
                finishedState = JobFinishedState.ProcessCreationError;
            }
        }

        private void DestroyProcess()
        {
            if (executorProcess != null)
            {
                if (!executorProcess.HasExited)
                {
                    executorProcess.Kill();
                }
                executorProcess.Dispose();
                executorProcess = null;
            }
        }

        /// <summary>
        /// Moving the job out of Canceled keeps later manager checks, which start this method for
        /// Canceled jobs, from picking it again.
        /// </summary>
        public void ProtocolTerminate()
        {
            SetState(JobState.Terminating);
            executorProcess = null;
            try
            {
                executorProcess = StartExecutorProcess("-jobkilled " + jobStatus.JobId);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                EventLog.WriteEntry("DorverenSchedulingService", "Job failed to launch: " + e.Message + "(" + e.NativeErrorCode + ")");
            }

            if (executorProcess != null)
            {
                executorProcess.WaitForExit(50 * 1000 * 60); // wait 50 minutes, then kill the process. If it does not respond in that time, something is rotten anyway
                finishedState = JobFinishedState.TerminateProtocoled;
                DestroyProcess();
            }
            // Also reached when the protocol process could not start; finishedState then stays
            // Killed.
            SetState(JobState.Done);
        }

        /// <summary>
        /// Killed is set before the process is destroyed, so Run, woken from WaitForExit, sees it
        /// and leaves the state alone.
        /// </summary>
        public void Kill()
        {
            finishedState = JobFinishedState.Killed;
            DestroyProcess();
            SetState(JobState.Canceled);
        }

        public JobStatus Status
        {
            get
            {
                return jobStatus;
            }
        }
        public JobFinishedState FinishedState
        {
            get
            {
                return finishedState;
            }
        }
        public JobInfo Info
        {
            get
            {
                return jobInfo;
            }
        }
         


        /// <summary>
        /// Only Running and Done stamp a time, into StartTime and EndTime; other states change
        /// State only.
        /// </summary>
        private void SetState(JobState newState)
        {
            jobStatus.State = newState;
            switch (newState)
            {
                case JobState.Running:
                    jobStatus.StartTime = DateTime.Now;
                    break;
                case JobState.Done:
                    jobStatus.EndTime = DateTime.Now;
                    break;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false, so the process is killed and disposed only by an explicit
        /// Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // free other managed objects
                    DestroyProcess();
                }

                // free your own managed objects
                executorProcess = null;

                // make sure Dispose does not get called more than once, by 
                // setting a flag to indicate that it has been called
                this.disposed = true;
            }
        }

        ~JobExecutor()
        {
            Dispose(false);
        }
        #endregion
    }
}
