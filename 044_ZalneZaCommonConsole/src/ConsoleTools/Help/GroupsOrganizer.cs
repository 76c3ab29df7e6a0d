/*
 * Groups the jobs from a job provider by their Group id for help listings. The first enumeration
 * pulls every job from the provider into a dictionary of sorted sets and keeps it, so later
 * enumerations reuse that snapshot. Each enumeration then wraps every dictionary entry in a new
 * Group.
 */
namespace ZalneZa.Common.Console.ConsoleTools.Help
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Validation;

    internal class GroupsOrganizer : IEnumerable<Group>
    {
        private readonly IJobProvider _jobProvider;
        private Dictionary<GroupId, SortedSet<Job>> _groups;

        internal GroupsOrganizer(IJobProvider jobProvider)
        {
            ArgumentValidator.IsNotNull("jobProvider", jobProvider);
            _jobProvider = jobProvider;
        }

        private void EnsureLoaded()
        {
            if (_groups != null)
            {
                return;
            }
            _groups = new Dictionary<GroupId, SortedSet<Job>>();
            foreach (Job job in _jobProvider)
            {
                Add(job);
            }
        }

        private void Add(Job job)
        {
            ArgumentValidator.IsNotNull("job", job);
            GroupId gid = job.Group;
            SortedSet<Job> jobs;
            // GroupId equality ignores case, so "Help" and "help" share one set; a job whose Group
            // is null makes this lookup throw.
            if (!_groups.TryGetValue(gid, out jobs))
            {
                // Jobs within a group are ordered by id, ignoring case. A job whose id matches one
                // already in the set, ignoring case, is not added.
                jobs = new SortedSet<Job>(new JobComparer());
                _groups.Add(gid, jobs);
            }
            jobs.Add(job);
        }

        public IEnumerator<Group> GetEnumerator()
        {
            EnsureLoaded();
            return _groups.Select(pair => new Group(pair.Key, pair.Value)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class JobComparer : IComparer<Job>
        {
            public int Compare(Job x, Job y)
            {
                // A null sorts before any job, and two nulls compare equal.
                if (x == null)
                {
                    if (y != null)
                    {
                        return -1;
                    }
                    return 0;
                }
                if (y == null)
                {
                    return 1;
                }
                return string.Compare(x.Id.AsString, y.Id.AsString, GroupId.CmpIgnoreCase);
            }
        }
    }
}
