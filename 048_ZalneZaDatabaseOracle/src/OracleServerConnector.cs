/*
 * Opens Oracle connections for the shared connector base, either by creating one from a connection
 * string or by wrapping an existing connection, and hands out OracleServerCommand objects bound to
 * itself.
 */
namespace ZalneZa.Database.Oracle
{
    using System.Data;
    using System.Data.Common;

    using global::Oracle.DataAccess.Client;

    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Commands;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Database.Querying;

    internal sealed class OracleServerConnector : DatabaseConnector
    {
        private OracleServerConnector(OracleConnection connection, bool externalConnection, bool handleExceptions)
            : base(connection, externalConnection, handleExceptions, ProviderType.Oracle)
        {
        }

        /// <summary>
        /// A connection built here is marked as not external, unlike one supplied to the
        /// constructor below.
        /// </summary>
        public OracleServerConnector(string connectionString, bool handleExceptions = true)
            : this(new OracleConnection(connectionString), false, handleExceptions)
        {
        }

        /// <summary>
        /// Wrapping a supplied connection marks it external; the cast throws InvalidCastException
        /// unless it is an OracleConnection.
        /// </summary>
        public OracleServerConnector(DbConnection connection, DbTransaction transaction = null, bool handleExceptions = true)
            : this((OracleConnection)connection, true, handleExceptions)
        {
            // A null transaction leaves the base's Transaction untouched.
            if (transaction != null)
            {
                this.Transaction = transaction;
            }
        }

        public override DatabaseCommand CreateCommand(string statement, CommandType commandType = CommandType.Text)
        {
            return new OracleServerCommand(this, statement, commandType);
        }

        protected override bool TryDeadlockRecovery
        {
            get
            {
                return false;
            }
        }
    }
}
