/*
 * Pairs a group id with a fixed list of jobs for help output. The constructor rejects a null id or
 * a null sequence and copies the jobs into an array. Later changes to the source collection, such
 * as GroupsOrganizer's sorted set, therefore do not show up here.
 */
namespace ZalneZa.Common.Console.ConsoleTools.Help
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Validation;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal class Group
    {
        private readonly GroupId _id;
        private readonly Job[] _jobs;

        public Group(GroupId id, IEnumerable<Job> jobs)
        {
            ArgumentValidator.IsNotNull("id", id);
            ArgumentValidator.IsNotNull("jobs", jobs);
            _id = id;
            _jobs = jobs.ToArray();
        }

        public GroupId Id
        {
            get { return _id; }
        }

        public IEnumerable<Job> Jobs
        {
            get { return _jobs; }
        }

        private string DebuggerDisplay
        {
            get { return string.Format("{0} : JobsCount = {1}", _id, _jobs.Length); }
        }
    }
}
