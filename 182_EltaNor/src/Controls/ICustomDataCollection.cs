using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// This is an interface for a collection of ICustomData objects.
    /// </summary>
    public interface ICustomDataCollection
    {

        /// <summary>
        /// Holds the count of the collection.
        /// </summary>
        int Count
        {
            // Valid indexes for the indexer run from 0 to Count - 1. With Count 0 there is no
            // valid index.
            get;
        }

        /// <summary>
        /// Adds a new ICustomData using the passed data.
        /// </summary>
        /// <param name="iD">ID of the ICustomData to add.</param>
        /// <param name="text">Display text of the ICustomData.</param>
        /// <param name="type">Type of the ICustomData.</param>
        void Add(string iD, string text, CustomDataType type);

        /// <summary>
        /// Retrieves a value at a specific index.
        /// </summary>
        ICustomData this[int index]
        {
            get;
        }

    }

}
