/*
 * Turns Npgsql exceptions into the library's DatabaseException types by looking up each error's
 * SQLSTATE code in a table of event ids. PostgresException errors become PostgreDatabaseException,
 * and plain exceptions become a generic DatabaseException.
 */
using System;
using System.Data.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Database.PostgreSql.Exceptions;
using Npgsql;

namespace ZalneZa.Database.PostgreSql
{
    internal class PostgreExceptionFactory : DatabaseExceptionFactoryBase
    {
        private PostgreExceptionFactory()
        {
        }

        /// <summary>
        /// Registers a SQLSTATE-to-event-id table, where two authentication states share one id and
        /// the empty code acts as the fallback.
        /// </summary>
        protected override void InitErrorMapping()
        {
            //// https://www.postgresql.org/docs/10/static/errcodes-appendix.html

            base.AddErrorMapping("23505", 1013);
            base.AddErrorMapping("23503", 1001);

            base.AddErrorMapping("42501", 1007);
            base.AddErrorMapping("42601", 1009);
            base.AddErrorMapping("3D000", 1005);
            base.AddErrorMapping("42P04", 1015);
            base.AddErrorMapping("40P01", 1004);
            base.AddErrorMapping("28000", 1003);
            base.AddErrorMapping("28P01", 1003);
            base.AddErrorMapping("P0001", 1014);
            base.AddErrorMapping("42883", 1008);

            // GetErrorCode returns an empty string for NpgsqlExceptions that are not
            // PostgresException, so those errors map here.
            base.AddErrorMapping(string.Empty, 1002);
        }

        protected override string GetErrorCode(DbException exception)
        {
            // The exception must be an NpgsqlException, or the cast throws; only PostgresException
            // carries a SqlState.
            return ((NpgsqlException)exception as PostgresException)?.SqlState ?? string.Empty;
        }

        protected override DatabaseException CreateException(Type type, int eventId, DbException exception, string message)
        {
            return new PostgreDatabaseException(type, eventId, exception, message);
        }

        protected override DatabaseException CreateException(Type type, int eventId, Exception exception, string message)
        {
            return new DatabaseException(type, eventId, exception, message);
        }

        /// <summary>
        /// The constructor is private, so this shared instance is the only one.
        /// </summary>
        internal static readonly PostgreExceptionFactory Instance = new PostgreExceptionFactory();
    }
}
