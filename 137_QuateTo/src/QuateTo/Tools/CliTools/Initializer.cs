/*
 * Sets up the command-line tooling from a caller's assembly and then runs one job per call.
 * Initialize starts logging and checks that the argument and job registries already report
 * initialized. For an assembly other than this one, it also registers that assembly's arguments
 * and jobs, and keeps the outcome in a static flag. Each Execute checks that flag, hands the raw
 * arguments to a parser tied to a fresh executor, then runs the job and returns its result as an
 * int, or -1 when setup failed.
 */
#region using

using System.Reflection;
using QuateTo.Tools.CliTools.Logging;
using QuateTo.Tools.CliTools.Registry;

#endregion

namespace QuateTo.Tools.CliTools
{
    public static class Initializer
    {
        private static bool _initialized;

        #region Public Methods

        /// <summary>
        /// Initializes QuateTo.Tools.CliTools with assembly.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        public static bool Initialize(Assembly assembly)
        {
            Logger.Initialize();
            _initialized = InitializeCommon();

            // Passing this library's own assembly stops after the common check, with no further
            // registration.
            if (_initialized && (assembly != Assembly.GetExecutingAssembly()))
            {
                _initialized = false;
                // Both registrations run before either result is tested, so jobs are registered
                // even when arguments failed.
                bool argsOk = ArgRegistry.Instance.Initialize(assembly);
                bool jobsOk = JobRegistry.Instance.Initialize(assembly);
                if (argsOk)
                {
                    if (jobsOk)
                        _initialized = true;
                    else
                        Logger.Error("There were some problems registering jobs.. Can't continue.");
                }
                else
                {
                    Logger.Error("There were some problems registering arguments.. Can't continue.");
                }
            }
            return _initialized;
        }

        /// <summary>
        /// Initializes the common.
        /// </summary>
        private static bool InitializeCommon()
        {
            ArgRegistry argRegistry = ArgRegistry.Instance;
            JobRegistry jobRegistry = JobRegistry.Instance;
            bool ok = argRegistry.Initialized && jobRegistry.Initialized;
            if (ok)
            {
                Logger.Debug("Assembly {0} has been successfully loaded",
                             Assembly.GetExecutingAssembly().GetName().Name);
            }
            else
            {
                // The label names jobs when arguments are ready and arguments otherwise, which is
                // also what shows when both failed.
                Logger.Error("There were some problems registering common {0}.. Can't continue.",
                             argRegistry.Initialized ? "jobs" : "arguments");
            }
            return ok;
        }

        /// <summary>
        /// Executes the specified job(from provided assembly) with provided parameters.
        /// </summary>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="args">The args.</param>
        public static int Execute(string jobName, string[] args)
        {
            // -1 marks a call made before a successful Initialize.
            int retVal = -1;
            if (_initialized)
            {
                var executor = new JobExecutor();
                var parser = new ArgumentParser(executor, args);
                // Parse runs before Execute on the same executor the parser was given; here the
                // name picks the job, unlike the overload below that takes only the arguments.
                parser.Parse(jobName);
                executor.Execute();
                // The exit code is the job's own result value; a job that set none gives Unknown.
                retVal = (int)(Result)executor.Job.Result;
            }
            else
            {
                Logger.Error("Not initialized. Can't continue.");
            }
            return retVal;
        }

        /// <summary>
        /// Executes the specified job(from provided assembly) with provided parameters.
        /// </summary>
        /// <param name="args">The args.</param>
        public static int Execute(string[] args)
        {
            int retVal = -1;
            if (_initialized)
            {
                var executor = new JobExecutor();
                var parser = new ArgumentParser(executor, args);
                parser.Parse();
                executor.Execute();
                retVal = (int)(Result)executor.Job.Result;
            }
            else
            {
                Logger.Error("Not initialized. Can't continue.");
            }
            return retVal;
        }

        #endregion Public Methods
    }
}
