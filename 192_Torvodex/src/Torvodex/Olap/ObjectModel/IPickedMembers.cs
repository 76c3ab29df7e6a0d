/*
 * Enumerable member names with a settable pick-list flag, a count, a position indexer, a
 * SetPickedMembers call taking any string sequence, and an array copy.
 */
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
    public interface IPickedMembers : IEnumerable<string>
    {
        bool IsPickList { get; set; }
        int Count { get; }
        string this[int index] { get;}
        void SetPickedMembers(IEnumerable<string> members);
        string [] ToArray();
    }
}
