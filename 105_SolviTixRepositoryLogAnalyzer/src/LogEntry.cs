/*
 * Turns one tab-separated log line into typed fields using a single regular expression. It returns
 * null when the line does not match or when any field fails to convert. Entries order by timestamp
 * alone.
 */
using System;
using System.Text.RegularExpressions;
using AlnoLix.LogAPI;

namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// Represents one line in the log file
    /// </summary>
    internal class LogEntry : IComparable<LogEntry>
    {
        /// <summary>
        /// The End group matches an optional literal asterisk right after the numeric ID, so
        /// "ID=30012*" gives LogId 30012 and IsEnd true, while "ID=30012" gives IsEnd false.
        /// </summary>
        private static Regex _entryPattern = new Regex(
            string.Format(@"(?<Computer>[^\t]+)\tUser=(?<User>[^\t]+)\tProcess=(?<ProcessId>\d+)\((?<Process>.+)\)\tID=(?<Id>\d+)(?<End>\{0}?)\t(?<Time>[^\t]+)\tLevel=(?<Level>\w+)\t(?<Message>.+)",
                "*"),
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public string Computer { get; set; }
        public string User { get; set; }
        public string ProcessName { get; set; }
        public int ProcessId { get; set; }
        public int LogId { get; set; }
        public bool IsEnd { get; set; }
        public LogLevelType LogLevel { get; set; }
        public DateTime Time { get; set; }
        public string Message { get; set; }

        public static LogEntry Parse(string line)
        {
            Match m = _entryPattern.Match(line);
            if (m.Success)
            {
                try
                {
                    // The time must match the exact pattern with milliseconds under the invariant
                    // culture. Level must name a LogLevelType member, and the message is trimmed.
                    LogEntry e = new LogEntry
                    {
                        Computer = m.Groups["Computer"].Value,
                        User = m.Groups["User"].Value,
                        ProcessId = int.Parse(m.Groups["ProcessId"].Value),
                        ProcessName = m.Groups["Process"].Value,
                        LogId = int.Parse(m.Groups["Id"].Value),
                        IsEnd = m.Groups["End"].Value == "*",
                        Time = DateTime.ParseExact(m.Groups["Time"].Value, "dd.MM.yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture),
                        LogLevel = (LogLevelType)Enum.Parse(typeof(LogLevelType), m.Groups["Level"].Value),
                        Message = m.Groups["Message"].Value.Trim()
                    };
                    return e;
                }
                catch (Exception)
                {
                    // An overflowing number, a malformed time or an unknown level all end here, so
                    // callers get null just as they do for a line that does not match.
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Only Time is compared, so two entries with the same timestamp compare as equal.
        /// </summary>
        public int CompareTo(LogEntry other)
        {
            return Time.CompareTo(other.Time);
        }
    }
}
