/*
 * A list of IHistory entries that can be looked up by position or by time, and refreshed.
 */
using System;
using System.Collections.Generic;

namespace AlnoLix.ObjectModel
{
    public interface IHistoryCollection : IEnumerable<IHistory>
    {
        int Count { get; }
        IHistory this[int index] { get; }
        IHistory this[DateTime time] { get; }
        bool Refresh();
        event EventHandler<EventArgs> Refreshed;
    }
}
