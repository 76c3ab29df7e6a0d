/*
 * Command-line entry point that takes exactly two arguments, a switch and a job Guid, and asks
 * ScheduledTaskExecutor to run the job or record its termination. Any other argument count or
 * switch does nothing.
 */
using System;

namespace SolviTix.Reporting.SchedulerTaskExecutor
{
   class Program
   {
      [STAThread]
      static void Main(string[] args)
      {
         try
         {
            if (args.Length == 2)
            {
               // the program's context, which the repository configuration reads
               new ExecutorApplicationContext();

               // Switches match exactly and case-sensitively; a malformed Guid throws
               // FormatException, which the empty catch swallows.
               if (args[0] == "-runjob")
               {
                  EvroLix.ReportExportManager.ScheduledTaskExecutor executor = new EvroLix.ReportExportManager.ScheduledTaskExecutor();
                  executor.RunJob(new Guid(args[1]));
               }
               else if (args[0] == "-jobkilled")
               {
                  EvroLix.ReportExportManager.ScheduledTaskExecutor executor = new EvroLix.ReportExportManager.ScheduledTaskExecutor();
                  executor.ProtocolJobTerminate (new Guid  (args[1]));
               }
            }
         }
         catch (Exception)
         {
         }
      }
   }
}
