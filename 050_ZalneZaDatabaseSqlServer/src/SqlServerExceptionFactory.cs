using System;
using System.Data.Common;
using System.Data.SqlClient;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Database.SqlServer.Exceptions;

namespace ZalneZa.Database.SqlServer
{
    /// <summary>
    /// Turns SqlException numbers into the product's error codes and SQL Server specific
    /// exceptions.
    /// </summary>
    class SqlServerExceptionFactory : DatabaseExceptionFactoryBase
    {
        internal static readonly SqlServerExceptionFactory Instance = new SqlServerExceptionFactory();

        private SqlServerExceptionFactory() { }

        /// <summary>
        /// Initializes the error mapping.
        /// </summary>
        protected override void InitErrorMapping()
        {
            // Keys are SqlException.Number values as strings, matching the form GetErrorCode
            // returns.
            AddErrorMapping("2627", 1013);
            AddErrorMapping("2601", 1013);
            AddErrorMapping("547", 1001);
            // Numbers from the network and connection layer are grouped under one code, so every
            // failure to reach the server is handled alike.
            AddErrorMapping("2", 1002);
            AddErrorMapping("233", 1002);
            AddErrorMapping("17", 1002);
            AddErrorMapping("17142", 1002);
            AddErrorMapping("10054", 1002);
            // Both login failure numbers share a single code.
            AddErrorMapping("18452", 1003);
            AddErrorMapping("18456", 1003);
            // A deadlock has a code of its own, separate from connection and permission errors.
            AddErrorMapping("1205", 1004);
            AddErrorMapping("4060", 1005);
            // Permission denials on objects, columns and other securables share one code.
            AddErrorMapping("229", 1007);
            AddErrorMapping("230", 1007);
            AddErrorMapping("262", 1007);
            AddErrorMapping("300", 1007);
            AddErrorMapping("297", 1007);
            AddErrorMapping("2812", 1008);
            AddErrorMapping("102", 1009);
            AddErrorMapping("1801", 1015);
            // 50000 is the number SQL Server gives a RAISERROR call with a message string, so
            // user-raised errors get their own code.
            AddErrorMapping("50000", 1014);
        }

        /// <summary>
        /// Gets the error code from the given database exception.
        /// </summary>
        /// <param name="exception">The database exception the code is required for.</param>
        /// <returns>The error code embedded in the passed exception.</returns>
        protected override string GetErrorCode(DbException exception)
        {
            // The exception must be a SqlException or the cast throws.
            return Convert.ToString(((SqlException)exception).Number);
        }

        /// <summary>
        /// Creates a database specific <see cref="DatabaseException"/> in the given context.
        /// If the exception parameter is non-null, additional information is added to the event data of the newly created exception.
        /// If not, custom arguments are added.
        /// </summary>
        /// <param name="type">The type that has thrown the exception.</param>
        /// <param name="eventId">The event ID for this error.</param>
        /// <param name="exception">The exception that was thrown.</param>
        /// <param name="message">A custom error message.</param>
        /// <returns>A specialized exception object that extends <see cref="DatabaseException"/>.</returns>
        protected override DatabaseException CreateException(Type type, int eventId, DbException exception, string message)
        {
            return new SqlDatabaseException(type, eventId, exception, message);
        }

        /// <summary>
        /// Creates a database specific <see cref="DatabaseException"/> in the given context.
        /// If the exception parameter is non-null, additional information is added to the event data of the newly created exception.
        /// If not, custom arguments are added.
        /// </summary>
        /// <param name="type">The type that has thrown the exception.</param>
        /// <param name="eventId">The event ID for this error.</param>
        /// <param name="exception">The exception that was thrown.</param>
        /// <param name="message">A custom error message.</param>
        /// <returns>A specialized exception object that extends <see cref="DatabaseException"/>.</returns>
        protected override DatabaseException CreateException(Type type, int eventId, Exception exception, string message)
        {
            return new SqlDatabaseException(type, eventId, exception, message);
        }
    }
}
