using System.Collections.Generic;
using EltaNor.Common.Exceptions;

namespace AlnoLix.ObjectModel
{
    // Represents the interface of the collection of ISubSystem instances.
    // It is also an IEnumerable instance that can be used to enumerate
    // the collection.
    // If an error occurs during the execution of any method,
    // CosException is thrown
    public interface ISubSystems : IEnumerable<ISubSystem>
    {
        // Returns the number of ISubSystem instances within the collection
        int Count { get; }

        // Returns the containing IProject instance
        IProject Parent { get; }

        // Finds an item in the collection that has the specified ID
        ISubSystem this[System.Guid id] { get; }

        // Returns an item specified by its index
        ISubSystem this[int index] { get; }

        // Returns an item with the specified type
        ISubSystem this[SubSystemType type] { get; }
    }
}
