/*
 * Supplies the SQL Server specifics that DatabaseManagerBase needs: pool clearing, a version
 * query, INFORMATION_SCHEMA table queries, connector creation and script preparation.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Script;

namespace ZalneZa.Database.SqlServer
{
    class Manager : DatabaseManagerBase
    {
        public Manager(string connectionString) : base(connectionString) { }

        public override ProviderType ProviderType { get { return ProviderType.SqlServer; } }

        protected override void DoClearAllPools()
        {
            // Clears every SqlClient connection pool in the process, not only the pools for this
            // manager's connection string.
            SqlConnection.ClearAllPools();
        }

        protected override string GetVersionString()
        {
            // CONVERT to varchar makes the property come back as text, so the cast to string
            // holds.
            return (string)ExecuteScalar("select CONVERT(varchar(200), SERVERPROPERTY('productversion'))");
        }

        protected override string GetTablesQueryFormat { get { return "select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_TYPE = 'BASE TABLE'"; } }

        /// <summary>
        /// The match is against upper-cased table names, so the names placed in {0} must be upper
        /// case to be found.
        /// </summary>
        protected override string HasTablesQueryFormat { get { return "select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_TYPE = 'BASE TABLE' and upper(TABLE_NAME) in ({0})"; } }

        /// <summary>
        /// Unlike the two queries above, this counts every row, views included, not only base
        /// tables.
        /// </summary>
        protected override string CheckDatabaseIsEmptyQueryFormat { get { return "select Count(*) from INFORMATION_SCHEMA.TABLES"; } }

        protected override IDatabaseAccessFactory DatabaseAccessFactory { get { return SqlServerAccessFactory.Instance; } }

        protected override DatabaseConnector CreateConnector(DbConnection connection, DbTransaction transaction, bool handleExceptions)
        {
            return new SqlServerConnector(connection, transaction, handleExceptions);
        }

        protected override DatabaseConnector CreateConnector(string connectionString, bool handleExceptions)
        {
            return new SqlServerConnector(connectionString, handleExceptions);
        }

        protected override IEnumerable<string> PrepareStatements(string sql)
        {
            // Turns one script into a sequence of separate statements.
            return SqlServerScriptHelper.PrepareScript(sql);
        }
    }
}
