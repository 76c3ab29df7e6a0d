/*
 * Passes raw SQL text to the repository's connector and returns either a single scalar or a whole
 * DataTable.
 */
using System.Data;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Core
{
    internal class SqlQueryExecutor : ISqlQueryExecutor
    {
        public SqlQueryExecutor(RepositoryBase repository)
        {
            _repository = repository;
        }

        #region ISqlQueryExecutor Members

        public object ExecuteScalar(string command)
        {
            return _repository.Connector.RunSqlScalar(command);
        }

        public DataTable Execute(string command)
        {
            return _repository.Connector.RunSql(command);
        }

        #endregion

        #region Private attributes

        /// <summary>
        /// The repository's Connector is read again on each call, so whichever connector is current
        /// at execution time is used.
        /// </summary>
        private RepositoryBase _repository;

        #endregion
    }
}
