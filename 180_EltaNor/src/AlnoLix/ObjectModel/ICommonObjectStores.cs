using System.Collections.Generic;
using EltaNor.Common;
using System;

namespace AlnoLix.ObjectModel
{
    // ICommonObjectStores represents the collection of available
    // COSs (ICommonObjectStore instances). It is basically a wrapper
    // over a COSs COM component, except for the purpose of editing
    // COS list and its contents
    public interface ICommonObjectStores : IEnumerable<ICommonObjectStore>
    {
        // Returns the number of COSs in the collection
        int Count { get; }

        // Returns the DWRoot instance this ICommonObjectStores belongs to
        IObjectModelRoot Parent { get; }

        // Gets the COS instance at the specified index
        ICommonObjectStore this[int index] { get; }

        // Gets the COS instance with the specified name
        ICommonObjectStore this[string name] { get; }

        // Causes the list to be refreshed from the ObjectModel internal list
        bool Refresh();

        // These events are fired when the list is being refreshed or
        // has been refreshed.
        event EventHandler<EventArgs> Refreshing;
        /// <summary>
        /// Refreshing fires before the list is reloaded and Refreshed fires after, so indexes read
        /// in between may be stale.
        /// </summary>
        event EventHandler<EventArgs> Refreshed;
    }
}
