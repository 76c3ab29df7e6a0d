/*
 * Wraps a SqlConnection for the shared connector base: either one it creates from a connection
 * string or an external connection passed in with an optional transaction. It hands out
 * SqlServerCommand objects bound to itself, reports deadlock recovery as enabled, and carries a
 * list of table hints for callers to fill.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Querying;

namespace ZalneZa.Database.SqlServer
{
    sealed class SqlServerConnector : DatabaseConnector
    {
        SqlServerConnector(SqlConnection sqlConnection, bool externalConnection, bool handleExceptions)
            : base(sqlConnection, externalConnection, handleExceptions, ProviderType.SqlServer)
        {
            TableHints = new System.Collections.Generic.List<TableHints>();
        }

        public SqlServerConnector(string connectionString, bool handleExceptions = true)
            : this(new SqlConnection(connectionString), false, handleExceptions)
        { }

        /// <summary>
        /// The cast throws InvalidCastException for any DbConnection that is not a SqlConnection; a
        /// null transaction leaves the base's transaction untouched.
        /// </summary>
        public SqlServerConnector(DbConnection connection, DbTransaction transaction = null, bool handleExceptions = true)
            : this((SqlConnection)connection, true, handleExceptions)
        {
            if (transaction != null)
                Transaction = transaction;
        }

        public override DatabaseCommand CreateCommand(string statement, CommandType commandType = CommandType.Text)
        {
            return new SqlServerCommand(this, statement, commandType);
        }

        protected override bool TryDeadlockRecovery { get { return true; } }

        public System.Collections.Generic.List<TableHints> TableHints { get; private set; }
    }
}
