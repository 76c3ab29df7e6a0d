/*
 * Holds a group id and the jobs under it; the job sequence is kept by reference as given, so later
 * changes to it show through.
 */
using System.Collections.Generic;

namespace ZalneZa.Common.ConsoleTools.Help
{
    internal class Group
    {
        private readonly GroupId _id;
        private readonly IEnumerable<Job> _jobs;

        public Group(GroupId id, IEnumerable<Job> jobs)
        {
            _id = id;
            _jobs = jobs;
        }

        public GroupId Id
        {
            get { return _id; }
        }

        public IEnumerable<Job> Jobs
        {
            get { return _jobs; }
        }
    }
}
