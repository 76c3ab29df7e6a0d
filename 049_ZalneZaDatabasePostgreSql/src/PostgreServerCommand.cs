/*
 * Adapts the shared database command base to PostgreSQL through Npgsql. The first constructor
 * passes an existing connector to the base with true, and the second builds a new connector from a
 * connection string and passes false. Each execution method routes its Npgsql call through the
 * connector's Call or CallVoid, so the connector's exception handling applies. Commands and
 * adapters are bound to the connector's connection and current transaction.
 */
using System.Data;

using Npgsql;

namespace ZalneZa.Database.PostgreSql
{
    using System.Data.Common;

    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Database.Commands;

    /// <summary>
    ///     Postgre server database command.
    /// </summary>
    internal sealed class PostgreServerCommand : DatabaseCommand
    {
        /// <summary>
        ///     Constructor. Creates owned connection where object created.
        /// </summary>
        /// <param name="postgreServerConnector">Database server connector.</param>
        /// <param name="statement">Input statement.</param>
        /// <param name="commandType">Command type.</param>
        public PostgreServerCommand(
            DatabaseConnector postgreServerConnector,
            string statement,
            CommandType commandType = CommandType.Text)
            : base(postgreServerConnector, true, statement, commandType)
        {
        }
        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="statement">Input statement.</param>
        /// <param name="commandType">Command type.</param>
        public PostgreServerCommand(string connectionString, string statement, CommandType commandType = CommandType.Text)
            : base(new PostgreServerConnector(connectionString), false, statement, commandType)
        {
        }

        #region Overriden methods

        /// <summary>
        ///     Retrieves table for update.
        /// </summary>
        public override DataTable RetrieveTableForUpdate()
        {
            DataTable result_table = new DataTable();

            // The adapter is built and filled only when none exists yet; once DataAdapter is set,
            // later calls skip the fill and return null.
            if (DataAdapter == null)
            {
                // The adapter gets its own select command from the current command text, so
                // parameters added to Command are not carried over.
                DataAdapter = new NpgsqlDataAdapter(Command.CommandText, ServerConnector.Connection as NpgsqlConnection);

                // Constructing the builder registers it with the adapter, which lets the adapter
                // generate insert, update and delete statements from the select text when rows are
                // saved; the instance itself is not kept.
                new NpgsqlCommandBuilder(DataAdapter as NpgsqlDataAdapter);

                DataAdapter.SelectCommand.Transaction = ServerConnector.Transaction as NpgsqlTransaction;
                // Generated commands may not be assigned to these properties yet, so each one is
                // checked for null before its transaction is set.
                if (DataAdapter.InsertCommand != null)
                    DataAdapter.InsertCommand.Transaction = ServerConnector.Transaction as NpgsqlTransaction;
                if (DataAdapter.DeleteCommand != null)
                    DataAdapter.DeleteCommand.Transaction = ServerConnector.Transaction as NpgsqlTransaction;
                if (DataAdapter.UpdateCommand != null)
                    DataAdapter.UpdateCommand.Transaction = ServerConnector.Transaction as NpgsqlTransaction;

                // Filling inside CallVoid applies the connector's error handling to the query that
                // loads the table.
                ServerConnector.CallVoid(() => DataAdapter.Fill(result_table));

                return result_table;
            }

            return null;
        }



        /// <summary>
        ///     Executes scalar command.
        /// </summary>
        /// <returns>First value of result.</returns>
        public override object ExecuteScalar()
        {
            return ServerConnector.Call<object>(() => Command.ExecuteScalar());
        }

        /// <summary>
        ///     Executes non query.
        /// </summary>
        public override void ExecuteNonQuery()
        {
            ServerConnector.CallVoid(() => Command.ExecuteNonQuery());
        }

        /// <summary>
        ///     Initiates read.
        /// </summary>
        public override void BeginRead()
        {
            // The reader comes back as DbDataReader and is cast with as, so a non-Npgsql reader
            // would leave DataReader null.
            DataReader = (ServerConnector.Call<DbDataReader>(() => Command.ExecuteReader()) as
                         NpgsqlDataReader);
        }
        #endregion Overriden methods

        #region Protected methods

        /// <summary>
        /// Creates instance for DbCommand.
        /// </summary>
        /// <param name="statement">Statement for command.</param>
        protected override DbCommand CreateCommandInstance(string statement)
        {
            // The command uses the connector's connection; its transaction is not set here.
            return new NpgsqlCommand(statement, ServerConnector.Connection as NpgsqlConnection);
        }

        /// <summary>
        /// Creates parameters instance.
        /// </summary>
        protected override ICommandParameters CreateParameters()
        {
            // The wrapper holds the command's own parameter collection, so parameters added
            // through it reach the NpgsqlCommand.
            return new PostgreCommandParameters(Command.Parameters);
        }

        /// <summary>
        /// Creates data adapter.
        /// </summary>
        protected override DbDataAdapter CreateDataAdapter()
        {
            // The nested initializer sets the transaction on the SelectCommand that the adapter
            // takes from the existing command.
            return new NpgsqlDataAdapter(Command as NpgsqlCommand)
            {
                SelectCommand = { Transaction = ServerConnector.Transaction as NpgsqlTransaction }
            };
        }

        #endregion Protected methods
    }
}
