using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZalneZa.Common.Console.Registry;

namespace ZalneZa.Common.Console.ConsoleTools.Registry
{
    public class JobRegistry
    {
        private readonly SortedDictionary<JobId, Job> _jobs;

        public JobRegistry(Assembly jobsAndArguments)
        {
            _jobs = LoadJobs(jobsAndArguments);
        }

        private static SortedDictionary<JobId, Job> LoadJobs(Assembly jobsAndArguments)
        {
            // Every Job type must have a public parameterless constructor.
            var jobs = from type in ReflectionHelper.GetTypesOf<Job>(jobsAndArguments)
                       let instance = (Job) Activator.CreateInstance(type)
                       orderby instance.Id.AsString descending
                       select new
                              {
                                  Id = instance.Id,
                                  Job = instance
                              };
            var dickt = new SortedDictionary<JobId, Job>(Comparer<JobId>.Create((x, y) => String.Compare(x.AsString, y.AsString, JobId.CmpIgnoreCase)));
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
            // There is no default job: an empty name finds nothing.
            if (String.IsNullOrWhiteSpace(job))
                return null;
            JobId id = JobId.Create(job);
            // A job is found by its id or by one of its alternate names; null for an unknown name so
            // the caller can fall back to help.
            return _jobs.ContainsKey(id) ? _jobs[id] : _jobs.Values.FirstOrDefault(j => j.IsNameMatch(job));
        }
    }
}
