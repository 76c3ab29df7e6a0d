namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// Represents a Process area that contains a set of entries and the nested contextes.
    /// </summary>
    internal class ProcessLog : Entry
    {
        public override string Name
        {
            get
            {
                // The first child's start line supplies the process details, so this throws when
                // the process holds no entries.
                var entry = Entries[0].Start;
                return string.Format("{0} (ID = {1}, User = {2}, Computer = {3})",
                    entry.ProcessName, entry.ProcessId, entry.User, entry.Computer);
            }
        }

        public override string Timing
        {
            get { return string.Empty; }
        }
    }
}
