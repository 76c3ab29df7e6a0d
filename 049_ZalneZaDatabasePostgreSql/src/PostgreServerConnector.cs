namespace ZalneZa.Database.PostgreSql
{
    using System.Data;
    using System.Data.Common;

    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Commands;
    using ZalneZa.Common.Database.Connection;

    using Npgsql;

    /// <summary>
    ///     Postgre server database connector.
    /// </summary>
    internal sealed class PostgreServerConnector : DatabaseConnector
    {
        #region Startup/Shutdown

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connection">Created connection.</param>
        /// <param name="externalConnection">Is connection from external source? If it is true, no connection dispose will be in Dispose method of current class.</param>
        /// <param name="handleExceptions">Whether the exceptions should be handled internally or propagated further.</param>
        private PostgreServerConnector(NpgsqlConnection connection, bool externalConnection, bool handleExceptions)
            : base(
                connection,
                externalConnection,
                handleExceptions,
                ProviderType.PostgreSql)
        {
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="handleExceptions">Whether the exceptions should be handled internally or propagated further.</param>
        public PostgreServerConnector(string connectionString, bool handleExceptions = true)
            : this(new NpgsqlConnection(connectionString), false, handleExceptions)
        {
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="connection">Connection.</param>
        /// <param name="transaction">Transaction.</param>
        /// <param name="handleExceptions">Whether the exceptions should be handled internally or propagated further.</param>
        public PostgreServerConnector(
            DbConnection connection,
            DbTransaction transaction = null,
            bool handleExceptions = true)
            : this((NpgsqlConnection)connection, true, handleExceptions)
        {
            // The cast above throws if the connection is not an Npgsql one. This connector treats
            // the connection as external, so the caller keeps ownership and must dispose it. A
            // null transaction leaves the connector's transaction as the base class set it.
            if (transaction != null)
            {
                Transaction = transaction;
            }
        }

        #endregion Startup/Shutdown

        #region Virtual methods override

        /// <summary>
        ///     Creates command for current connector.
        /// </summary>
        /// <param name="statement">Statement.</param>
        /// <param name="commandType">Command type.</param>
        /// <returns>Database command object.</returns>
        public override DatabaseCommand CreateCommand(string statement, CommandType commandType = CommandType.Text)
        {
            // Commands created here share this connector, its connection and its transaction,
            // rather than opening their own.
            return new PostgreServerCommand(this, statement, commandType);
        }

        /// <summary>
        ///     Tries deadlock recovery.
        /// </summary>
        protected override bool TryDeadlockRecovery
        {
            get
            {
                // Returning false tells the base class not to attempt deadlock recovery for this
                // provider.
                return false;
            }
        }

        #endregion Virtual methods override
    }
}
