/*
 * Pairs an Npgsql data adapter with a command builder so that the adapter gets generated update,
 * insert and delete commands. The constructor ties the builder to the adapter. Each RefreshSchema
 * call rebuilds these commands and assigns them to the adapter.
 */
using ZalneZa.Repository.Connector;
using Npgsql;
using System;

namespace ZalneZa.Repository.PostgreSql
{
    internal class PostgreSqlCommandBuilderProxy : ICommandBuilderProxy, IDisposable
    {
        #region Private Fields

        private readonly Npgsql.NpgsqlDataAdapter _dataAdapter;
        private readonly Npgsql.NpgsqlCommandBuilder _commandBuilder;

        #endregion Private Fields

        #region Public Constructors

        public PostgreSqlCommandBuilderProxy(NpgsqlDataAdapter dataAdapter)
        {
            this._dataAdapter = dataAdapter;
            this._commandBuilder = new NpgsqlCommandBuilder(dataAdapter);
        }

        #endregion Public Constructors

        #region Public Methods

        public void RefreshSchema()
        {
            _commandBuilder.RefreshSchema();
            // RefreshSchema drops the builder's cached commands, so they are regenerated and
            // reassigned straight away.
            GenerateCommands();
        }

        public void Dispose()
        {
            // Only the builder is disposed here; the adapter passed to the constructor is left to
            // its caller.
            this._commandBuilder.Dispose();
        }

        #endregion Public Methods

        #region Private Methods

        private void GenerateCommands()
        {
            // Each generated command gets the select command's timeout, so writes run under the
            // same limit; a null SelectCommand throws here.
            int commandTimeout = _dataAdapter.SelectCommand.CommandTimeout;
            NpgsqlCommand updateCommand = _commandBuilder.GetUpdateCommand();
            updateCommand.CommandTimeout = commandTimeout;
            _dataAdapter.UpdateCommand = updateCommand;
            NpgsqlCommand insertCommand = _commandBuilder.GetInsertCommand();
            insertCommand.CommandTimeout = commandTimeout;
            _dataAdapter.InsertCommand = insertCommand;
            NpgsqlCommand deleteCommand = _commandBuilder.GetDeleteCommand();
            deleteCommand.CommandTimeout = commandTimeout;
            this._dataAdapter.DeleteCommand = deleteCommand;
        }

        #endregion Private Methods
    }
}
