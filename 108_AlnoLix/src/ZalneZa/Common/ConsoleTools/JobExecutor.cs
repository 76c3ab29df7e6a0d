/*
 * Runs one console job chosen from the command line: it parses the arguments against the given
 * assembly, looks up the job named by the job argument, executes it with the parsed arguments and
 * logs its outcome. When no job argument is given or the name is unknown, a help job runs instead.
 * FindJob must run before the job executes, since it creates the parsed arguments that Execute
 * passes on.
 */
using System;
using System.Reflection;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Logging;
using ZalneZa.Common.ConsoleTools.Arguments;
using ZalneZa.Common.ConsoleTools.Jobs;
using ZalneZa.Common.ConsoleTools.Registry;

namespace ZalneZa.Common.ConsoleTools
{
    public class JobExecutor
    {
        private readonly String[] _args;
        private readonly Assembly _jobsAndArguments;

        /// <summary>
        /// Set by FindJob; null until Execute has called it.
        /// </summary>
        private CommandLineHelper _arguments;

        public JobExecutor(String[] args, Assembly jobsAndArguments)
        {
            _args = args;
            _jobsAndArguments = jobsAndArguments;
        }

        public JobResult Execute()
        {
            Job job = FindJob();
            job.Execute(_arguments);
            ProcessResults(job);
            return job.Result;
        }

        private Job FindJob()
        {
            Job job = null;
            _arguments = new CommandLineHelper(_args, _jobsAndArguments);
            var jobRegistry = new JobRegistry(_jobsAndArguments);
            var jobArg = _arguments.GetArgument<JobArg>();
            if (jobArg != null)
            {
                jobArg.JobRegistry = jobRegistry;
                var jobName = jobArg.Value;
                job = jobRegistry.GetJob(jobName);
                if (job == null)
                {
                    ILogger log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Error("There is no such a job: '{0}'", jobName);
                }
            }
            // Falls back to help both when no job argument exists and when the name matched
            // nothing, after an error has been logged.
            return job ?? new HelpJob(jobRegistry, _arguments.ArgRegistry);
        }

        private static void ProcessResults(Job job)
        {        
            ILogger log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // A job that never set its result is reported as unknown instead of failing on null.
            JobResult result = job.Result ?? new UnknownResult("Job result hasn't been set.");
            log.Info("Job {0} finished. Result: {1}", job.Id.AsString.ToUpper(), result.Status);
            if (result.Status == Result.Failure)
            {
                log.Error("Message: {0}", result.Message);
            }
            else if (!String.IsNullOrEmpty(result.Message))
            {
                log.Info("Message: {0}", result.Message);
            }
        }
    }
}
