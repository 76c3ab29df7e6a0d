using System.Collections;
using System.Collections.Generic;

namespace AlnoLix.ObjectModel
{
    // Represents a non-generic interface for
    // a collection of IRepositoryObject instances.
    // It's useful when there is no need to work
    // with a collection element of a specific type.
    public interface IRepositoryObjects
    {
        /// <summary>
        /// Count reflects the last Refresh.
        /// </summary>
        int Count { get; }
        CollectionPermissionAccess Permission { get; }

        // Refreshes the repository objects from the store in repository
        bool Refresh();

        // This event is fired when the list is refreshed
        event System.EventHandler<System.EventArgs> Refreshed;
    }

    // Represents a collection of IRepositoryObject instances.
    // Essentially an associative array, it's an IEnumerable
    // instance that can also get an element that matches
    // the specified index (using C# array access as well).
    public interface IRepositoryObjects<out T> : IRepositoryObjects, IEnumerable<T>
        where T : IRepositoryObject
    {
        /// <summary>
        /// Index order is not tied to the Guid, so an item's index may shift after Refresh.
        /// </summary>
        T this[int index] { get; }
        T this[System.Guid guid] { get; }
    }
}
