using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.Tree;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// The versions of one object model object, built by each derived collection from the
    /// repository history of the records behind it; a version is restored through <see cref="Rollback"/>.
    /// </summary>
    public abstract class HistoryCollection : IHistoryCollection
    {
        /// <summary>
        /// One point in time of two combined histories: the record of each in force then, and
        /// whether the change came from the first.
        /// </summary>
        protected class CombinedHistoryEntry
        {
            public HistoryBase First { get; set; }
            public HistoryBase Second { get; set; }
            public bool FirstIsPrimary { get; set; }
        }

        protected readonly List<IHistory> records = new List<IHistory>();

        public abstract Root Root { get; }

        public abstract bool Rollback(IHistory history);

        protected abstract void FillCollection();

        public event EventHandler<EventArgs> Refreshed;

        public int Count
        {
            get { return records.Count; }
        }

        public IHistory this[int index]
        {
            get { return records[index]; }
        }

        /// <summary>
        /// The version in force at the given time (the newest one stamped at or before it), or null.
        /// </summary>
        public IHistory this[DateTime time]
        {
            get { return records.Where(h => h.Time <= time).OrderBy(h => h.Time).LastOrDefault(); }
        }

        public bool Refresh()
        {
            FillCollection();
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public IEnumerator<IHistory> GetEnumerator()
        {
            return records.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Oldest first.
        /// </summary>
        protected int SortByTime(IHistory x, IHistory y)
        {
            return x.Time.CompareTo(y.Time);
        }

        /// <summary>
        /// The record of a repository history collection in force at the given time (the newest
        /// one stamped at or before it), or null.
        /// </summary>
        protected HistoryBase GetVersion(DictionaryBase histories, DateTime time)
        {
            return Records(histories).Where(h => h.StampTime <= time).OrderBy(h => h.StampTime).LastOrDefault();
        }

        /// <summary>
        /// One entry for each time either history changed, oldest first, with the record of each
        /// in force at that time (null where one had none yet).
        /// </summary>
        protected IEnumerable<CombinedHistoryEntry> CombineHistory(DictionaryBase first, DictionaryBase second)
        {
            List<HistoryBase> firstRecords = Records(first).ToList();
            List<HistoryBase> secondRecords = Records(second).ToList();
            foreach (DateTime time in firstRecords.Concat(secondRecords).Select(h => h.StampTime).Distinct().OrderBy(t => t))
            {
                yield return new CombinedHistoryEntry
                {
                    First = GetVersion(first, time),
                    Second = GetVersion(second, time),
                    FirstIsPrimary = firstRecords.Any(h => h.StampTime == time)
                };
            }
        }

        private static IEnumerable<HistoryBase> Records(DictionaryBase histories)
        {
            return histories == null ? Enumerable.Empty<HistoryBase>() : ((IDictionary)histories).Values.Cast<HistoryBase>();
        }
    }
}
