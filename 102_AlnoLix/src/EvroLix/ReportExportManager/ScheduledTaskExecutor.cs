/*
 * Runs a scheduled reporting job, or records its termination, given the job's Guid. Both entry
 * points fetch the job's info from the job manager and log in to its repository with a Root
 * session. They then connect an ApplicationStudio to the job's project and catalog and call the
 * report book service. Login decrypts the stored password through DWCryptography and uses either
 * the repository's own login or a matching custom SSO provider. Failures are ignored or written to
 * the standard error stream.
 */
using System;
using SolviTix.Reporting.Scheduler;
using AlnoLix.Tree;
using EltaNor.ApplicationStudio;
using EltaNor.ApplicationStudio.Services;
using ZalneZa.Repository.Sso;

namespace EvroLix.ReportExportManager
{
   /// <summary>
   /// Holds no state; each call creates its own job manager, session and studio.
   /// </summary>
   class ScheduledTaskExecutor
   {
      #region RunJob

      /// <summary>
      /// An unknown job or a failed login is silent. A missing project or catalog, or any other
      /// exception, is written to the standard error stream and the task does not run.
      /// </summary>
      public void RunJob(Guid jobId)
      {
         // Null covers both an unknown job and any exception from the job manager, because
         // GetJobInfo swallows errors.
         JobInfo jobInfo = GetJobInfo(jobId);
         if (jobInfo == null)
         {
            return;
         }

         //----------------------------------------------------------------------

         Root cos = new Root() ;
         try
         {
            // If the cryptography type is unavailable, Decrypt throws inside LogIn, and the catch
            // below writes that to the standard error stream.
            if (LogIn(cos, jobInfo))
            {
               using (ApplicationStudio oAppStudio = new ApplicationStudio(true))
               {
                  // The project and catalog indexers run before Connect. If a lookup fails, the
                  // exception is written to the standard error stream and the task is skipped.
                  if (oAppStudio.Connect(jobInfo.CatalogInfo.Repository, cos.Ticket, cos.Projects[jobInfo.CatalogInfo.Project].ID, cos.Projects[jobInfo.CatalogInfo.Project].Reportings[jobInfo.CatalogInfo.Catalog].ID))
                  {
                     IReportBookService oRpt = (IReportBookService)oAppStudio.GetService(ApplicationStudioServiceType.ReportBook);
                     oRpt.ExecuteScheduledTask(jobInfo.ScheduleId);
                  }

                  // Disconnect runs whether or not Connect succeeded, before the using block
                  // disposes the studio.
                  oAppStudio.Disconnect();
               }
            }
         }
         catch (Exception ex)
         {
            Console.Error.WriteLine(ex);
         }

         return;
      }

      public void ProtocolJobTerminate(Guid jobId)
      {
         JobInfo jobInfo = GetJobInfo(jobId);
         if (jobInfo == null)
         {
            return;
         }

         //----------------------------------------------------------------------

         DateTime executionDate = GetJobStartTime(jobId);

         //----------------------------------------------------------------------

         Root cos = new Root();
         try
         {
            if (LogIn(cos, jobInfo))
            {
               using (ApplicationStudio oAppStudio = new ApplicationStudio())
               {
                  if (oAppStudio.Connect(jobInfo.CatalogInfo.Repository, cos.Ticket, cos.Projects[jobInfo.CatalogInfo.Project].ID, cos.Projects[jobInfo.CatalogInfo.Project].Reportings[jobInfo.CatalogInfo.Catalog].ID))
                  {
                     IReportBookService oRpt = (IReportBookService)oAppStudio.GetService(ApplicationStudioServiceType.ReportBook);
                     // executionDate is DateTime.MinValue when the job is no longer listed among
                     // the active jobs.
                     oRpt.ProtocolScheduledTaskTerminate(jobInfo.ScheduleId, executionDate);
                  }

                  oAppStudio.Disconnect();
               }
            }
         }
         catch (Exception ex)
         {
            Console.Error.WriteLine(ex);
         }

         return;
      }

      #endregion
      //-----------------------------------------------------

      #region Utilities

      private JobInfo GetJobInfo(Guid jobId)
      {
         try
         {
            // The job manager is disposed on return; any exception, including one from
            // CreateInstance, yields null.
            using (IJobManager jobManager = JobManager.CreateInstance())
            {
               return jobManager.GetJobInfo(jobId);
            }
         }
         catch (Exception)
         {
            return null;
         }
      }

      private DateTime GetJobStartTime(Guid jobId)
      {
         try
         {
            using (IJobManager jobManager = JobManager.CreateInstance())
            {
               // Only active jobs are scanned, and the first status with a matching JobId supplies
               // the start time.
               JobStatus []jobStatus = jobManager.GetActiveJobs();
               if (jobStatus != null)
               {
                  foreach (JobStatus status in jobStatus)
                  {
                     if (status.JobId == jobId)
                     {
                        return status.StartTime;
                     }
                  }
               }
            }
         }
         catch (Exception)
         {
            //No need to protocol this one
            //An error message will appears parhaps in the console application, displayed in the windows task scheduler
         }

         // Reached when the job is not active, the array is null, or the job manager failed.
         return DateTime.MinValue;
      }

      private bool LogIn(Root cos, JobInfo jobInfo)
      {
         // An empty Guid selects the repository's own login; any other value must equal a custom
         // SSO provider's ProviderType.
         if (jobInfo.AuthenticationInfo.AuthenticationSystem == Guid.Empty)
         {
            return cos.Login(jobInfo.CatalogInfo.Repository,
                             jobInfo.AuthenticationInfo.UserName,
                             AlnoLix.DWCryptography.Decrypt(jobInfo.AuthenticationInfo.Password));
         }

         ISsoProviderInformations allProviders = Root.GetCustomSsoProviders(jobInfo.CatalogInfo.Repository);
         if (allProviders != null)
         {
            foreach (ISsoProviderInformation provider in allProviders)
            {
               if (provider.ProviderType == jobInfo.AuthenticationInfo.AuthenticationSystem)
               {
                  // Only the first provider with a matching type is tried; its login result is
                  // returned even if false.
                  return cos.Login(jobInfo.CatalogInfo.Repository,
                                   provider,
                                   jobInfo.AuthenticationInfo.UserName ,
                                   AlnoLix.DWCryptography.Decrypt(jobInfo.AuthenticationInfo.Password),
                                   null);
               }
            }
         }

         // False also when the provider list is null, so the caller skips the task without any
         // output.
         return false;
      }
      #endregion
   }
}
