/*
 * Builds the help view of a job registry as groups of jobs keyed by each job's Group id. The
 * grouping is built on the first enumeration and then cached, so jobs added to the registry
 * afterwards do not appear.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.ConsoleTools.Registry;

namespace ZalneZa.Common.ConsoleTools.Help
{
	internal class GroupsOrganizer : IEnumerable<Group>
	{
		private readonly JobRegistry _registry;

		private Dictionary<GroupId, SortedSet<Job>> _groups;

		internal GroupsOrganizer(JobRegistry registry)
		{
			_registry = registry;
		}

		private void EnsureLoaded()
		{
			if (_groups != null)
			{
				return;
			}

			_groups = new Dictionary<GroupId, SortedSet<Job>>();
			foreach (var job in _registry)
			{
				Add(job);
			}
		}

		private void Add(Job job)
		{
			var groupId = job.Group;
			SortedSet<Job> jobs;
			if (!_groups.TryGetValue(groupId, out jobs))
			{
				// Jobs are sorted by id ignoring case. A second job whose id matches an existing
				// one ignoring case is not added.
				jobs = new SortedSet<Job>(new JobComparer());
				_groups.Add(groupId, jobs);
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
				if (x == null)
				{
					// A null job sorts before any job, and two nulls compare equal.
					return y != null ? -1 : 0;
				}

				if (y == null)
				{
					return 1;
				}

				return string.Compare(x.Id.AsString, y.Id.AsString, true);
			}
		}
	}
}
