using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZalneZa.Common.CommandLine;

namespace ZalneZa.Common.ConsoleTools.Registry
{
    public class JobRegistry
    {
        private readonly SortedDictionary<JobId, Job> _jobs;
        private readonly Job _defaultJob;

        public JobRegistry(Assembly jobsAndArguments)
        {
            _jobs = LoadJobs(jobsAndArguments);
            // Only the first job marked default is used, taken in JobId sort order.
            _defaultJob = _jobs.Values.FirstOrDefault( job => job.IsDefault );
        }

        private static SortedDictionary<JobId, Job> LoadJobs(Assembly jobsAndArguments)
        {
            // Every Job type must have a public parameterless constructor.
            var jobs = from type in ReflectionHelper.GetTypesOf<Job>(jobsAndArguments)
                       let instance = (Job) Activator.CreateInstance(type)
                       orderby instance.Id descending
                       select new
                              {
                                  Id = instance.Id,
                                  Job = instance
                              };
            var dickt = new SortedDictionary<JobId, Job>();
            foreach (var job in jobs)
            {
                // Two job types with the same Id make Add throw, so ids must be unique.
                dickt.Add(job.Id, job.Job);
            }
            return dickt;
        }

        public IEnumerable<Job> Jobs
        {
            get { return _jobs.Values; }
        }

        public Job GetJob(String job)
        {
            // An empty or null name returns the default job only when one exists; otherwise lookup
            // continues.
            if (String.IsNullOrEmpty(job) && (_defaultJob != null))
                return _defaultJob;
            JobId id = new JobId(job);
            // Returns null for an unknown name so the caller can fall back to help.
            return _jobs.ContainsKey(id) ? _jobs[id] : null;
        }
    }
}
