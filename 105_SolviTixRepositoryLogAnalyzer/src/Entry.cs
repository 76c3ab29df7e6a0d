using System.Collections.Generic;

namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// A node of the process tree: a process or a start/end pair of log lines, with the pairs nested in it.
    /// </summary>
    internal abstract class Entry
    {
        private readonly List<EntryPair> _entries = new List<EntryPair>();

        public abstract string Name { get; }

        public abstract string Timing { get; }

        public List<EntryPair> Entries
        {
            get { return _entries; }
        }
    }
}
