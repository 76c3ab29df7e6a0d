namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// Represents a entry line in the log file or a more complete
    /// set with ending line for areas pair lines.
    /// </summary>
    internal class EntryPair : Entry
    {
        public EntryPair(LogEntry start, LogEntry end)
        {
            Start = start;
            End = end;
        } 

        public override string Name
        {
            get
            {
                if (End == null)
                {
                    return Start.Message;
                }
                // Strips the " - starting" suffix on the assumption that a paired start message
                // always ends with it; a shorter message throws.
                return Start.Message.Substring(0, Start.Message.Length - " - starting".Length);
            }
        }

        public override string Timing
        {
            get
            {
                if (End == null)
                {
                    return "-";
                }
                // Elapsed time between the start line and its matching end line, for example
                // 10:00:01 to 10:00:04 gives 00:00:03.
                return (End.Time - Start.Time).ToString();
            }
        }

        public LogEntry Start { get; private set; }
        public LogEntry End { get; private set; }
    }

}
