using ZalneZa.Common;
using ZalneZa.Common.Service;

namespace SolviTix.Reporting.SchedulerTaskExecutor
{
   /// <summary>
   /// The program's own context ("Application Studio Scheduler Executor"): the repository configuration reads it to
   /// know the running program when the job's repository is logged into; it logs through the repository log.
   /// </summary>
   internal sealed class ExecutorApplicationContext : ZalneZa.Common.Application.ApplicationContext
   {
      public ExecutorApplicationContext()
         : base(Applications.Get(ApplicationRealm.ApplicationStudio, ApplicationType.Console2), new AlnoLix.Tools.Log.RepositoryLog(LogMode.Service))
      {
      }

      protected override string RegistryRootPath
      {
         get { return null; }
      }
   }
}
