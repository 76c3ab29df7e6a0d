using System.Collections.Generic;
using System.Data.Common;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Represents a set of command parameters.
    /// </summary>
    public interface ICommandParameters : IEnumerable<DbParameter>
    {
        /// <summary>
        /// Gets the count of parameters.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns a parameter specified by it's index.
        /// </summary>
        DbParameter this[int index] { get; }

        /// <summary>
        /// Adds a parameter.
        /// </summary>
        DbParameter Add(DbParameter parameter);

        /// <summary>
        /// Adds a parameter with specified name and value.
        /// </summary>
        DbParameter AddWithValue(string name, object value);
    }
}
