using System;
using System.Data.Common;
using ZalneZa.Common.Database.Exceptions;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Factory of database exceptions
    /// </summary>
    public interface IDatabaseExceptionFactory
    {
        /// <summary>
        /// Determines whether the exception is Deadlock exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        bool IsDeadlockException(DbException exception);

        /// <summary>
        /// Determines whether the exception is database server not running exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        bool IsServerNotRunningException(DbException exception);

        /// <summary>
        /// Turns native database exception to <see cref="DatabaseException"/>.
        /// </summary>
        /// <param name="type">Exception type to turn native database exception to.</param>
        /// <param name="exception">The exception.</param>
        DatabaseException Throw(Type type, DbException exception);
        /// <summary>
        /// Turns native database exception to <see cref="DatabaseException"/>.
        /// </summary>
        /// <param name="type">Exception type to turn native database exception to.</param>
        /// <param name="exception">The exception.</param>
        DatabaseException Throw(Type type, Exception exception);
    }
}
