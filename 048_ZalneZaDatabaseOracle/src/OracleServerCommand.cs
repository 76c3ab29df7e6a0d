/*
 * Runs statements through an Oracle connection for the shared command layer. Every execute path
 * goes through the connector's Call or CallVoid and then runs ProcessRefCursors, which swaps each
 * ref cursor parameter value for a DataTable built by CreateTable; stored procedure results depend
 * on that swap. RetrieveTableForUpdate builds an adapter with generated insert, update and delete
 * commands, all enlisted in the connector's current transaction.
 */
namespace ZalneZa.Database.Oracle
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;

    using global::Oracle.DataAccess.Client;
    using global::Oracle.DataAccess.Types;

    using ZalneZa.Common.Database.Commands;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Database.Connection;

    internal sealed class OracleServerCommand : DatabaseCommand
    {
        /// <summary>
        /// A supplied connector is passed to the base with true, while the connection string
        /// constructor below creates its own connector and passes false.
        /// </summary>
        public OracleServerCommand(
            DatabaseConnector oracleServerConnector, 
            string statement, 
            CommandType commandType = CommandType.Text)
            : base(oracleServerConnector, true, statement, commandType)
        {
        }

        public OracleServerCommand(string connectionString, string statement, CommandType commandType = CommandType.Text)
            : base(new OracleServerConnector(connectionString), false, statement, commandType)
        {
        }

        public override DataTable RetrieveTableForUpdate()
        {
            var resultTable = new DataTable();

            // Only the first call builds the adapter and fills a table; once DataAdapter is set,
            // later calls return null without querying.
            if (this.DataAdapter == null)
            {
                this.DataAdapter = new OracleDataAdapter(this.Command.CommandText, this.ServerConnector.Connection as OracleConnection);
                var builder = new OracleCommandBuilder((DbDataAdapter)this.DataAdapter as OracleDataAdapter);
                // Each generated command is given the connector's transaction; the as cast leaves
                // it null when there is none or it is not an OracleTransaction.
                builder.DataAdapter.SelectCommand.Transaction = this.ServerConnector.Transaction as OracleTransaction;
                builder.DataAdapter.InsertCommand = builder.GetInsertCommand();
                builder.DataAdapter.DeleteCommand = builder.GetDeleteCommand();
                builder.DataAdapter.UpdateCommand = builder.GetUpdateCommand();
                builder.DataAdapter.InsertCommand.Transaction = this.ServerConnector.Transaction as OracleTransaction;
                builder.DataAdapter.DeleteCommand.Transaction = this.ServerConnector.Transaction as OracleTransaction;
                builder.DataAdapter.UpdateCommand.Transaction = this.ServerConnector.Transaction as OracleTransaction;
                
                this.ServerConnector.CallVoid(() => this.DataAdapter.Fill(resultTable));
                return resultTable;
            }

            return null;
        }

        public override object ExecuteScalar()
        {
            // Cursors are processed only after execution, because output ref cursor values exist
            // only once the command has run.
            object result = this.ServerConnector.Call(() => this.Command.ExecuteScalar());
            this.ServerConnector.CallVoid(() => this.ProcessRefCursors(this.Command));

            return result;
        }

        public override void ExecuteNonQuery()
        {
            this.ServerConnector.CallVoid(() => this.Command.ExecuteNonQuery());
            this.ServerConnector.CallVoid(() => this.ProcessRefCursors(this.Command));
        }

        public override void BeginRead()
        {
            this.DataReader = (DbDataReader)(this.ServerConnector.Call(() => this.Command.ExecuteReader()) as OracleDataReader);
            this.ServerConnector.CallVoid(() => this.ProcessRefCursors(this.Command));
        }

        protected override DbCommand CreateCommandInstance(string statement)
        {
            return new OracleCommand(statement, this.ServerConnector.Connection as OracleConnection);
        }

        protected override ICommandParameters CreateParameters()
        {
            return new OracleCommandParameters(this.Command.Parameters);
        }

        protected override void SetSpecificCommandParameters(DbCommand command)
        {
            var oracleCommand = command as OracleCommand;

            // For big tables with lots of records, we want to make sure all data is being read data
            // This is why we set the InitialLONGFetchSize and InitialLOBFetchSize properties
            oracleCommand.InitialLONGFetchSize = -1;
            oracleCommand.InitialLOBFetchSize = -1;
        }

        protected override DbDataAdapter CreateDataAdapter()
        {
            // The adapter reuses this command and runs its select inside the connector's
            // transaction.
            return new OracleDataAdapter(this.Command as OracleCommand)
                       {
                           SelectCommand =
                               {
                                   Transaction = this.ServerConnector.Transaction as OracleTransaction 
                               }
                       };
        }

        #region Private Methods
        private void ProcessRefCursors(DbCommand command)
        {
            // ToList takes a snapshot of the cursor parameters before their values are replaced
            // inside the loop.
            IEnumerable<OracleParameter> refCursorParameters =
                command.Parameters.Cast<OracleParameter>().Where(p => p.Value is OracleRefCursor).ToList();
            
            foreach (OracleParameter parameter in refCursorParameters)
            {
                var refCursor = (OracleRefCursor)parameter.Value;

                // Null cursors are left as OracleRefCursor values, so code that expects a
                // DataTable in the parameter must handle them.
                if (!refCursor.IsNull)
                {
                    // The reader is disposed as soon as its rows are copied, so the table is all
                    // that remains of the cursor.
                    using (OracleDataReader reader = refCursor.GetDataReader())
                    {
                        parameter.Value = this.CreateTable(reader);
                    }
                }
            }
        }

        private DataTable CreateTable(OracleDataReader reader)
        {
            var table = new DataTable();

            // Every field of the cursor becomes a column of the table.
            for (int columnPosition = 0; columnPosition < reader.FieldCount; columnPosition++)
            {
                // Columns are added by name only, so each gets the default string type, and two
                // fields with the same name make Add throw DuplicateNameException.
                table.Columns.Add(reader.GetName(columnPosition));
            }

            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int columnPosition = 0; columnPosition < reader.FieldCount; columnPosition++)
                    {
                        row[reader.GetName(columnPosition)] = reader.GetValue(columnPosition);
                    }

                    table.Rows.Add(row);
                }
            }

            // AcceptChanges marks the loaded rows as Unchanged, so the table does not report them
            // as new additions.
            table.AcceptChanges();
            return table;
        }
        #endregion
    }
}
