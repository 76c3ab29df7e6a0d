using System;
using System.Collections.Generic;
using System.Data;

namespace ZalneZa.Common.Database.Commands
{
    /// <summary>
    /// Describes a type which allows execution of select database commands
    /// </summary>
    public interface ICommandSelectExecutor : ICommandConvertible
    {
        /// <summary>
        /// Executes command using connection specified by the passed connection string.
        /// </summary>
        IEnumerable<T> Execute<T>(string connectionString, Func<IDataRecord, T> mapping);

        /// <summary>
        /// Executes command using specified database connector.
        /// </summary>
        IEnumerable<T> Execute<T>(ZalneZa.Common.Database.Connection.DatabaseConnector connector, Func<IDataRecord, T> mapping);
    }
}
