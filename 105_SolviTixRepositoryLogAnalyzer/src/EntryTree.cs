using System.Collections.Generic;
using System.Linq;

namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// Represents a tree of the entries in the log file.
    /// Initial trea structure is like that:
    /// <pre>
    /// EntryTree -------- ProcessLog (1 .. N)
    ///                       |
    ///                       ---------- EntryPair (0 .. N)
    ///                                     |
    ///                                     -------- EntryPair (0 .. N)
    ///                                                 |
    ///                                                     ... (Nested entries at the same way)
    /// </pre>
    /// </summary>
    internal class EntryTree
    {
        private List<ProcessLog> processes;

        public EntryTree()
        { 
            processes = new List<ProcessLog>();
        }

        public IEnumerable<ProcessLog> Processes
        {
            get { return processes; }
        }

        /// <summary>
        /// Creates a tree of the entries in the log file.
        /// </summary>
        /// <param name="entries">Ordered log entries</param>
        /// <returns>New EntryTree object</returns>
        public static EntryTree Build(List<LogEntry> entries)
        {
            var tree = new EntryTree();
            List<LogEntry> processEntries;
            var count = 0;

            // IDs that ever appear with an end marker; only lines with these IDs are treated as
            // possible starts of a pair. Stored in a static field, so concurrent builds would
            // overwrite each other's set.
            timeIDs = (from e in entries
                       where e.IsEnd
                       select e.LogId).Distinct().ToList();
            // One ProcessLog per distinct process ID, in order of first appearance; each keeps its
            // entries in their original order.
            foreach (var processID in entries.Select(e => e.ProcessId).Distinct())
            {
                processEntries = entries.Where(e => e.ProcessId == processID).ToList();
                ProcessLog process = new ProcessLog();
                BuildSubTree(processEntries, 0, processEntries.Count, process, ref count);
                tree.processes.Add(process);
            }
            return tree;
        }

        /// <summary>
        /// Function that is called recursively to form the nested subtree.
        /// </summary>
        /// <param name="entries">Entries that belong to the parent entry</param>
        /// <param name="start">Start position in the entry collection</param>
        /// <param name="end">End position in the entry collection</param>
        /// <param name="parent">Set of child nodes</param>
        /// <param name="count">Number of nodes in the tree fo the subtree</param>
        private static void BuildSubTree(List<LogEntry> entries, int start, int end, Entry parent, ref int count)
        {
            for (int i = start; i < end; i++)
            {
                var startEntry = entries[i];
                // For a start line, scan forward for its end line with the same ID, counting
                // nested starts of that ID so an inner pair does not steal the outer end.
                if (timeIDs.Contains(startEntry.LogId))
                {
                    EntryPair pair = null;
                    var depth = 0;
                    for (int j = i + 1; j < end; j++)
                    {
                        if (entries[j].LogId != startEntry.LogId)
                        {
                            continue;
                        }
                        // An end line at depth 0 closes this start; deeper ones close a nested
                        // start first. For example, start A, start A, end A, end A pairs the first
                        // start with the last end.
                        if (entries[j].IsEnd)
                        {
                            if (depth == 0)
                            {
                                pair = new EntryPair(startEntry, entries[j]);
                                parent.Entries.Add(pair);
                                // Count grows by the number of log lines consumed: two for a pair,
                                // one for a single entry.
                                count += 2;
                                // Lines strictly between the start and the end become children of
                                // the pair, and the scan resumes after the end line.
                                BuildSubTree(entries, i + 1, j, pair, ref count);
                                i = j;
                                break;
                            }
                            depth--;
                        }
                        else
                        {
                            depth++;
                        }
                        
                    }
                    // With no matching end (or for an end line reached on its own), the line is
                    // added as a single entry with no timing.
                    if (pair != null)
                    {
                        continue;
                    }
                }
                parent.Entries.Add(new EntryPair(startEntry, null));
                count += 1;
            }
        }

        private static List<int> timeIDs;

    }
}
