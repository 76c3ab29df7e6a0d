/*
 * Holds one lazily created registry of Job objects keyed by JobId, filled on construction by the
 * base Initialize from the executing assembly, with the outcome and job count logged at debug
 * level.
 */
namespace QuateTo.Tools.CliTools.Registry
{
    using System.Reflection;

    using QuateTo.Tools.CliTools.Common;

    using Jobs;

    using Logging;

    internal class JobRegistry : Registry<JobId, Job>
    {
        JobRegistry()
        {
            _initialized = Initialize(Assembly.GetExecutingAssembly());
        }

        public static JobRegistry Instance
        {
            get { return _instance ?? (_instance = new JobRegistry()); }
        }

        internal override bool Initialized
        {
            get { return _initialized; }
        }

        protected override void OnInitialized(bool succeeeded)
        {
            Logger.Debug("JobRegistry: {0}, jobs: {1}", succeeeded ? "OK" : "FAILED", Count);
        }

        readonly bool _initialized;
        static JobRegistry _instance;
    }
}
