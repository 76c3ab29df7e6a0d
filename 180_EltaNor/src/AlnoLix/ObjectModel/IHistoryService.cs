using System.Collections.Generic;

namespace AlnoLix.ObjectModel
{
    // This interface is meant to provide services about making history available
    // for a namespace
    public interface IHistoryService
    {
        /// <summary>
        /// Lists the names of the objects for which history can be administered.
        /// </summary>
        IEnumerable<string> HistoryObjectNames { get; }
    }
}
