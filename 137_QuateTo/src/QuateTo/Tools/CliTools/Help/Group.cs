using System.Collections.Generic;

using QuateTo.Tools.CliTools.Jobs;

namespace QuateTo.Tools.CliTools.Help
{
    /// <summary>
    /// Группа заданий.
    /// </summary>
    internal class Group
    {
        private readonly GroupId _id;
        /// <summary>
        /// Stored as passed, without copying or null checks, so a lazy sequence is enumerated again
        /// on each use of Jobs.
        /// </summary>
        private readonly IEnumerable<Job> _jobs;

        public Group(GroupId id, IEnumerable<Job> jobs)
        {
            _id = id;
            _jobs = jobs;
        }

        /// <summary>
        /// Идентификатор группы.
        /// </summary>
        public GroupId Id { get { return _id; } }

        /// <summary>
        /// Все задания из данной группы.
        /// </summary>
        public IEnumerable<Job> Jobs { get { return _jobs; } }
    }
}
