using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces
{
    /// <summary>
    /// Forward-only row reader: Read must be called and return true before GetItem or Columns hold
    /// data.
    /// </summary>
    public interface IDataReader : IDisposable
    {
        /// <summary>
        /// Number of columns available for each row.
        /// </summary>
        Int32 ColumnCount { get; }

        /// <summary>
        /// The list of columns. Should be empty or null if called before Read()
        /// </summary>
        IEnumerable<String> Columns { get; }

        /// <summary>
        /// True once the reader has been closed.
        /// </summary>
        Boolean IsClosed { get; }

        /// <summary>
        /// Retrieves item value at specified index
        /// </summary>
        /// <param name="index">Item index</param>
        /// <returns>Item value</returns>
        object GetItem(int index);

        /// <summary>
        /// Index should be based off the Columns list. -1 means item doesn't exist
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns>Index of specified column</returns>
        Int32 GetColumnIndex(String name);

        /// <summary>
        /// Advances to next row. MUST be called before reading in any data.
        /// </summary>
        Boolean Read();

        /// <summary>
        /// Close the reader.
        /// </summary>
        void Close();

    }
}
