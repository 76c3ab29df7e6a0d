/*
 * Runs one command-line job chosen from an assembly's registered jobs and arguments. Execute first
 * resolves the job, falling back to help, then times its run, logs its outcome and returns its
 * result. The parsed argument helper is built during the job lookup and kept in a field, so
 * FindJob must run before the job executes.
 */
namespace ZalneZa.Common.Console.ConsoleTools
{
    using System;
    using System.Reflection;
    using Registry;
    using Log;
    using Utils;
    using Validation;
    using Arguments;
    using Jobs;

    /// <summary>
    ///     Represents the Job executor.
    /// </summary>
    public class JobExecutor
    {
        private readonly string[] _args;
        private readonly Assembly _jobsAndArguments;
        private readonly JobRegistry _jobRegistry;
        private readonly JobProvider _jobProvider;

        private CommandLineHelper _arguments;

        public JobExecutor(string[] args, Assembly jobsAndArguments)
        {
            ArgumentValidator.IsNotNull("args", args);
            _args = args;
            _jobsAndArguments = jobsAndArguments;
            
            _jobRegistry = new JobRegistry(_jobsAndArguments);
            _jobProvider = new JobProvider(_jobRegistry);
        }

        internal IJobProvider Jobs
        {
            get { return _jobProvider; }
        }

        /// <summary>
        ///     Executes an individual job.
        /// </summary>
        /// <returns>
        ///     <see cref="JobResult"/> describing the job result.
        /// </returns>
        public JobResult Execute()
        {
            Job job = FindJob();
            using (Stopwatch sw = new Stopwatch())
            {
                sw.Start();
                // execute job
                job.Execute(_arguments);
                ProcessResults(job, sw.Elapsed);
            }
            // This may be null when the job set no result, because the UnknownResult used for
            // logging is not returned.
            return job.Result;
        }

        private Job FindJob()
        {
            Job job = null;
            // Arguments are parsed against the jobs-and-arguments assembly each time a job is
            // looked up.
            _arguments = new CommandLineHelper(_args, _jobsAndArguments);
            JobArg jobarg = _arguments.GetArgument<JobArg>();
            if (jobarg != null)
            {
                string jobname = jobarg.Value;
                job = _jobRegistry.GetJob(jobname);
                // An unknown job name is only logged; the fallback below then runs help instead.
                if (job == null)
                {
                    ILogger logger = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger.Error("There is no such a job: '{0}'", jobname);
                }
                // A help job taken from the registry lacks the job and argument providers and
                // would refuse to run, so it is replaced by one built with them.
                if (job is HelpJob)
                {
                    job = new HelpJob(_jobProvider, _arguments.ArgRegistry);
                }
            }
            job = job ?? new HelpJob(_jobProvider, _arguments.ArgRegistry);
            job.Executor = this;
            return job;
        }

        private static void ProcessResults(Job job, TimeSpan jobPeriod)
        {
            ArgumentValidator.IsNotNull("job", job);
            ILogger logger = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // notify even if not set (set unknown result if unknown)
            JobResult result = job.Result ?? new UnknownResult("Job result hasn't been set.");
            logger.Info("Job {0} finished. Result: {1}. Took: {2}", 
                job.Id.AsString.ToUpper(), result.ErrorLevel, jobPeriod.ToString());
            // Only error level 1 logs the message as an error; any other level logs a non-empty
            // message as information.
            if (result.ErrorLevel == FailureResult.Value)
            {
                logger.Error("Message: {0}", result.Message);
            }
            else if (!string.IsNullOrEmpty(result.Message))
            {
                logger.Info("Message: {0}", result.Message);
            }
        }
    }
}
