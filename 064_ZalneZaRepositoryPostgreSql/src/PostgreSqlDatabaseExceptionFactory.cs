/*
 * Turns NpgsqlExceptions into repository database exceptions by supplying the PostgreSQL-specific
 * details the shared factory base needs: SQLSTATE codes for unique-key, foreign-key and raised
 * errors; how to read a code and error list from an exception; and a check for failures from
 * routines whose names start with "si". A lazily created single instance does the work, reached
 * through the static Throw method. Throw returns the exception rather than raising it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Connector;
using Npgsql;

namespace ZalneZa.Repository.PostgreSql
{
    sealed class PostgreSqlDatabaseExceptionFactory : RepositoryDatabaseExceptionFactory
    {
        private const string ErrorSqlStart = "select * from ";
        private static PostgreSqlDatabaseExceptionFactory _instance;

        private PostgreSqlDatabaseExceptionFactory()
        {

        }

        /// <summary>
        /// `new` hides the base Throw. The first call creates the instance and later calls reuse
        /// it.
        /// </summary>
        public static new RepositoryDatabaseException Throw(Type type, NpgsqlException e)
        {
            if (_instance == null)
            {
                _instance = new PostgreSqlDatabaseExceptionFactory();
            }
            return _instance.CreateException(type, e);
        }

        protected override string UniqueContraintViolationExceptionCode
        {
            get { return "23505"; }
        }
        protected override string ForeignKeyViolationExceptionCode
        {
            get { return "23503"; }
        }

        protected override string ExtendedDatabaseErrorCode
        {
            get { return "P0001"; }
        }

        /// <summary>
        /// The routine name comes from the failing statement if it has the form "select * from
        /// name(...)", otherwise from the server-reported Routine. For example, "select * from
        /// sixyz(1)" loses the prefix to leave "sixyz(1)"; '(' is at index 5, so the name is
        /// "sixyz", which passes the test on the last line. A statement with no '(' after the
        /// prefix leaves the name empty and gives false.
        /// </summary>
        protected override bool IsCheckinOperation(DbException exception)
        {
            var ex = exception as PostgresException;
            var function = string.Empty;
            if (ex == null) { return false; }

            var errorSql = ex.Statement?.SQL ?? string.Empty;
            if (errorSql.StartsWith(ErrorSqlStart, StringComparison.InvariantCultureIgnoreCase))
            {
                var func = errorSql;
                func = func.Substring(ErrorSqlStart.Length);
                var p = func.IndexOf('(');

                if (p > 0) { function = func.Substring(0, p); }
            }
            else
            {
                function = ex.Routine;
                if (string.IsNullOrEmpty(function)) { return false; }
            }

            // The length check rejects a name that is exactly "si".
            return function.Length > 2 && function.StartsWith("si", StringComparison.InvariantCultureIgnoreCase);
        }

        protected override string GetExceptionCode(DbException e)
        {
            // An exception that is not a PostgresException gives an empty code rather than null.
            return (e as PostgresException)?.SqlState ?? string.Empty;
        }

        protected override IEnumerable<ErroInfo> GetErrors(DbException e)
        {
            // Npgsql 4 reports a server error as one PostgresException; any other NpgsqlException (no
            // connection) is one error without a code.
            var pg = e as PostgresException;
            if (pg != null)
            {
                // Line arrives as text and is parsed with Convert.ToInt32; a null value gives 0.
                return new[] { new ErroInfo(pg.SqlState, pg.MessageText, pg.Routine, Convert.ToInt32(pg.Line)) };
            }
            // A DbException that is not an NpgsqlException gives null rather than an empty list.
            return e is NpgsqlException ? new[] { new ErroInfo(string.Empty, e.Message, null, 0) } : null;
        }

    }
}
