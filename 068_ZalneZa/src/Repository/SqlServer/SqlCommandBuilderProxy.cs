using System.Data.SqlClient;
using ZalneZa.Repository.Connector;
using System;

namespace ZalneZa.Repository.SqlServer
{
    /// <summary>
    /// SQL Command Builder Proxy.
    /// </summary>
    internal class SqlCommandBuilderProxy : ICommandBuilderProxy, IDisposable
    {
        /// <summary>
        /// Sql Command Builder
        /// </summary>
        private readonly SqlCommandBuilder _commandBuilder;

        /// <summary>
        /// Sql Data Adapter.
        /// </summary>
        private readonly SqlDataAdapter _dataAdapter;

        /// <summary>
        /// Create instance od SQL Command Builder Proxy.
        /// </summary>
        /// <param name="adapter">Sql Data Adapter.</param>
        public SqlCommandBuilderProxy(SqlDataAdapter adapter)
        {
            // The select command must already be set on the adapter, because GenerateCommands
            // reads its transaction and timeout.
            _dataAdapter = adapter;
            // Creating the builder registers it on the adapter's RowUpdating event, so it also
            // affects updates made through the adapter later.
            _commandBuilder = new SqlCommandBuilder(adapter);
            GenerateCommands();
        }

        /// <summary>
        /// Generate Insert, Update and Delete commands for used db.
        /// </summary>
        private void GenerateCommands()
        {
            //Each command shares the same definition on a command builder.            
            var transaction = _dataAdapter.SelectCommand.Transaction;
            // Generated commands do not take the select command's timeout or transaction on their
            // own; without copying them, an update inside a transaction fails because its command
            // carries no transaction.
            var timeout = _dataAdapter.SelectCommand.CommandTimeout;

            // Building the update command fetches the select's schema from the server and fails
            // when the select has no key or unique column.
            var updateCommand = _commandBuilder.GetUpdateCommand();
            updateCommand.CommandTimeout = timeout;
            updateCommand.Transaction = transaction;
            _dataAdapter.UpdateCommand = updateCommand;

            var insertCommand = _commandBuilder.GetInsertCommand();
            insertCommand.CommandTimeout = timeout;
            insertCommand.Transaction = transaction;
            _dataAdapter.InsertCommand = insertCommand;

            var deleteCommand = _commandBuilder.GetDeleteCommand();
            deleteCommand.CommandTimeout = timeout;
            deleteCommand.Transaction = transaction;
            _dataAdapter.DeleteCommand = deleteCommand;
        }

        /// <summary>
        /// RefreshSchema.
        /// </summary>
        public void RefreshSchema()
        {
            // Discards the cached schema so the next Get*Command call rebuilds it; the adapter's
            // commands are then replaced with fresh ones.
            _commandBuilder.RefreshSchema();
            GenerateCommands();
        }

        public void Dispose()
        {
            // Only the builder is disposed; the adapter is owned by the caller.
            _commandBuilder.Dispose();
        }
    }
}
