/*
 * Runs statements on SQL Server through a DatabaseConnector, either the caller's or one built from
 * a connection string. Before each run the command takes the connector's current transaction, and
 * execution goes through the connector's Call or CallVoid wrappers.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Database.SqlServer
{
    sealed class SqlServerCommand : DatabaseCommand
    {
        public SqlServerCommand(DatabaseConnector sqlServerConnector, string statement, CommandType commandType = CommandType.Text)
            : base(sqlServerConnector, true, statement, commandType)
        { }

        /// <summary>
        /// isSharedConnector is false here, as this connector is built for the command alone; the
        /// constructor above passes true.
        /// </summary>
        public SqlServerCommand(string connectionString, string statement, CommandType commandType = CommandType.Text)
            : base(new SqlServerConnector(connectionString, handleExceptions: true), isSharedConnector: false, statement: statement, commandType: commandType)
        { }

        public override DataTable RetrieveTableForUpdate()
        {
            DataTable resultTable = new DataTable();

            // Only a call that finds DataAdapter unset builds the adapter and returns a filled
            // table; otherwise the method returns null without querying.
            if (DataAdapter == null)
            {
                DataAdapter = new SqlDataAdapter(Command.CommandText, ServerConnector.Connection as SqlConnection);
                // The builder registers itself with the adapter; its insert, update and delete
                // commands are assigned to the adapter below, before their transactions are set.
                SqlCommandBuilder commandBuilder = new SqlCommandBuilder(DataAdapter as SqlDataAdapter);
                // SqlClient rejects a command on a connection with a pending local transaction
                // unless its Transaction is set, so the select and each generated command get the
                // connector's transaction.
                DataAdapter.SelectCommand.Transaction = ServerConnector.Transaction as SqlTransaction;
                DataAdapter.InsertCommand = commandBuilder.GetInsertCommand();
                DataAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();
                DataAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                DataAdapter.InsertCommand.Transaction = ServerConnector.Transaction as SqlTransaction;
                DataAdapter.DeleteCommand.Transaction = ServerConnector.Transaction as SqlTransaction;
                DataAdapter.UpdateCommand.Transaction = ServerConnector.Transaction as SqlTransaction;
                // Fill opens and closes the connection itself if it is closed.
                ServerConnector.CallVoid(() => DataAdapter.Fill(resultTable));
                return resultTable;
            }
            return null;
        }

        public override object ExecuteScalar()
        {
            // Set on every call, since the connector's transaction may differ from the one the
            // command was created with.
            Command.Transaction = ServerConnector.Transaction as SqlTransaction;
            return ServerConnector.Call(() => Command.ExecuteScalar());
        }

        public override void ExecuteNonQuery()
        {
            Command.Transaction = ServerConnector.Transaction as SqlTransaction;
            ServerConnector.CallVoid(() => Command.ExecuteNonQuery());
        }

        public override void BeginRead()
        {
            // Execute the reader and save it
            Command.Transaction = ServerConnector.Transaction as SqlTransaction;
            // The cast yields null if the reader is not a SqlDataReader.
            DataReader = ServerConnector.Call(() => Command.ExecuteReader()) as SqlDataReader;
        }

        protected override DbCommand CreateCommandInstance(string statement)
        {
            return new SqlCommand(statement, ServerConnector.Connection as SqlConnection, ServerConnector.Transaction as SqlTransaction);
        }

        protected override ICommandParameters CreateParameters()
        {
            return new SqlCommandParameters(Command.Parameters);
        }
        
        protected override DbDataAdapter CreateDataAdapter()
        {
            // The nested initializer sets the transaction on the adapter's SelectCommand, which is
            // Command itself.
            return new SqlDataAdapter(Command as SqlCommand) { SelectCommand = { Transaction = ServerConnector.Transaction as SqlTransaction } };
        }
    }
}
