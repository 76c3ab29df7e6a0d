/*
 * Turns a SqlException into a repository database exception through the base factory. This class
 * supplies SQL Server error numbers as strings, the details of each SqlError, and a rule that
 * flags errors raised inside procedures whose names start with "si".
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using ZalneZa.Repository.Connector;

namespace ZalneZa.Repository.SqlServer
{
    internal sealed class SqlRepositoryDatabaseExceptionFactory : RepositoryDatabaseExceptionFactory
    {
        /// <summary>
        /// Created on the first call to Throw and reused for later calls.
        /// </summary>
        private static SqlRepositoryDatabaseExceptionFactory _instance;

        private SqlRepositoryDatabaseExceptionFactory()
        {

        }

        /// <summary>
        /// Hides the base Throw. It returns the built exception rather than throwing it, so the
        /// caller must throw the result.
        /// </summary>
        public static new Common.Exceptions.RepositoryDatabaseException Throw(Type type, SqlException e)
        {
            if (_instance == null)
            {
                _instance = new SqlRepositoryDatabaseExceptionFactory();
            }

            return _instance.CreateException(type, e);
        }

        protected override string UniqueContraintViolationExceptionCode
        {
            get { return "2627"; }
        }

        protected override string ForeignKeyViolationExceptionCode
        {
            get { return "547"; }
        }

        protected override string ExtendedDatabaseErrorCode
        {
            get { return "50000"; }
        }

        protected override bool IsCheckinOperation(DbException exception)
        {
            var procedureName = ((SqlException)exception).Procedure;

            if (string.IsNullOrEmpty(procedureName))
            {
                return false;
            }

            // The procedure name needs more than two characters and an "si" prefix in any case:
            // "SIUpdate" counts, but a bare "si" does not.
            return procedureName.Length > 2 && procedureName.StartsWith("si", StringComparison.InvariantCultureIgnoreCase);
        }

        protected override string GetExceptionCode(DbException e)
        {
            return ((SqlException)e).Number.ToString();
        }

        protected override IEnumerable<ErroInfo> GetErrors(DbException e)
        {
            // Each SqlError keeps its own number, message, procedure and line.
            return ((SqlException)e).Errors.Cast<SqlError>().Select(
                error => new ErroInfo(error.Number.ToString(), error.Message, error.Procedure, error.LineNumber));
        }
    }
}
