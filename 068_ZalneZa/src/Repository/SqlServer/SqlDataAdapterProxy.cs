using ZalneZa.Repository.Connector;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace ZalneZa.Repository.SqlServer
{
    /// <summary>
    /// Proxy For SQL DataAdapter object.
    /// </summary>
    internal class SqlDataAdapterProxy : IDataAdapterProxy
    {
        /// <summary>
        /// SqlDataAdapter instance.
        /// </summary>
        private SqlDataAdapter _adapter;

        /// <summary>
        /// Create instance of SqlDataAdapterProxy.
        /// </summary>
        /// <param name="selectCommand">Condition to be selected.</param>
        /// <param name="connect">The connection.</param>
        /// <param name="transaction">The transaction.</param>
        /// <param name="commandTimeout">The command timeout.</param>
        public SqlDataAdapterProxy(string selectCommand, SqlConnection connect, SqlTransaction transaction, int commandTimeout)
        {
            // The same transaction must be passed as the connection's open transaction, or
            // SqlClient refuses to execute the command.
            var command = new SqlCommand(selectCommand, connect, transaction);
            command.CommandTimeout = commandTimeout;
            _adapter = new SqlDataAdapter(command);
        }

        /// <summary>
        /// Adds or refreshes rows in a DataSet to match those in the data source using the DataSet and DataTable names.
        /// </summary>
        /// <param name="data">A DataSet to fill with records and, if necessary, schema.</param>
        /// <param name="tableName">The name of the source table to use for table mapping.</param>
        public void Fill(DataSet data, string tableName)
        {
            _adapter.Fill(data, tableName);
        }

        /// <summary>
        /// Adds or refreshes rows in a DataSet to match those in the data source using the DataSet and DataTable names.
        /// </summary>
        /// <param name="data">ADataSet to fill with records and, if necessary, schema.</param>
        /// <param name="schemaType">One of the SchemaType values, for example, Source, specifying whether to include additional DataColumn objects in the Columns collection of the DataTable to be filled.</param>
        /// <param name="tableName">The name of the source table to use for table mapping.</param>
        public void FillSchema(DataSet data, SchemaType schemaType, string tableName)
        {
            _adapter.FillSchema(data, schemaType, tableName);
        }

        /// <summary>
        /// Adds or refreshes rows in the DataSet.
        /// </summary>
        /// <param name="data">The DataSet to be filled.</param>
        public void Fill(DataTable data)
        {
            _adapter.Fill(data);
        }

        /// <summary>
        /// Gets or sets a value indicating whether DataRow.AcceptChanges is called during a Fill operation.
        /// </summary>
        public bool AcceptChangesDuringFill
        {
            get { return _adapter.AcceptChangesDuringFill; }
            set { _adapter.AcceptChangesDuringFill = value; }
        }

        /// <summary>
        /// Calls the respective INSERT, UPDATE, or DELETE statements for each inserted, updated, or deleted row in the DataSet from the DataViewRowState.
        /// </summary>
        /// <param name="data">The DataSet to fill with records and, if necessary, schema.</param>
        /// <param name="tableName">The DataTable name to resolve to the table.</param>
        /// <returns>The number of rows successfully updated from the DataSet. Adds or refreshes rows in the DataSet to match those in the data source using the DataSet and DataTable names.</returns>
        public int Update(DataSet data, string tableName)
        {
            return _adapter.Update(data, tableName);
        }

        /// <summary>
        /// Calls the respective INSERT, UPDATE, or DELETE statements for each inserted, updated, or deleted row in the DataSet from the DataViewRowState.
        /// </summary>
        /// <param name="data">The DataSet to fill with records and, if necessary, schema.</param>
        /// <param name="tableName">The DataTable name to resolve to the table.</param>
        /// <param name="wasUniqueConstraintExThrown">Was unique constraint ex thrown.</param>
        /// <returns>The number of rows successfully updated from the DataSet. Adds or refreshes rows in the DataSet to match those in the data source using the DataSet and DataTable names.</returns>
        public int Update(DataSet data, string tableName, out bool wasUniqueConstraintExThrown)
        {
            // Set before the call so the out value is false on success and on every rethrown
            // error.
            wasUniqueConstraintExThrown = false;

            try
            {
                return Update(data, tableName);
            }
            catch (SqlException ex)
            {
                // 2627 is the SQL Server error for a violated primary key or unique constraint; it
                // is reported through the flag with 0 rows, and every other SqlException is
                // rethrown.
                if (ex.Number == 2627)
                {
                    wasUniqueConstraintExThrown = true;
                    // Rows already sent before the failing row stay written and the count of them
                    // is lost.
                    return 0;
                }

                throw;
            }
        }

        /// <summary>
        /// Gets the underlying object used by proxy.
        /// </summary>
        public object UnderlyingObject
        {
            get { return _adapter; }
        }

        /// <summary>
        /// Indicates to adapter when data types need to be passed to database.
        /// </summary>
        /// <param name="paramTypes">List of parameters and its types</param>
        public void SetParameterTypes(Hashtable paramTypes)
        {
            // Only byte-array entries are changed; other types keep the parameter types the
            // command builder chose.
            foreach (var key in paramTypes.Keys)
            {
                // The cast throws if a value in the table is not a string.
                if ((string)paramTypes[key] == "System.Byte[]")
                {
                    ((SqlCommand)InsertCommand).Parameters[(string)key].SqlDbType = SqlDbType.Image;
                }
            }
        }

        /// <summary>
        /// Delimiter for writing table and field names on the left side when using SQL.
        /// </summary>
        public string LeadingFieldDelimiter
        {
            // Square brackets quote identifiers in SQL Server, so names holding spaces or keywords
            // can be used.
            get { return "["; }
        }

        /// <summary>
        /// Delimiter for writing table and field names on the right side when using SQL.
        /// </summary>
        public string TrailingFieldDelimiter
        {
            get { return "]"; }
        }

        #region IDbDataAdapter

        /// <summary>
        /// Update Command to db.
        /// </summary>
        public IDbCommand UpdateCommand
        {
            get { return _adapter.UpdateCommand; }
            set { _adapter.UpdateCommand = (SqlCommand)value; }
        }

        /// <summary>
        /// Command to select data in db.
        /// </summary>
        public IDbCommand SelectCommand
        {
            get { return _adapter.SelectCommand; }
            set { _adapter.SelectCommand = (SqlCommand)value; }
        }

        /// <summary>
        /// Delete Command in db.
        /// </summary>
        public IDbCommand DeleteCommand
        {
            get { return _adapter.DeleteCommand; }
            set { _adapter.DeleteCommand = (SqlCommand)value; }
        }

        /// <summary>
        /// Command to insert data in db.
        /// </summary>
        public IDbCommand InsertCommand
        {
            get { return _adapter.InsertCommand; }
            set { _adapter.InsertCommand = (SqlCommand)value; }
        }

        /// <summary>
        /// Adds or refreshes rows in the DataSet.
        /// </summary>
        /// <param name="dataSet">The DataSet to be filled.</param>
        /// <returns>The number of elements added or updated in the dataSet.</returns>
        int IDataAdapter.Fill(DataSet dataSet)
        {
            return _adapter.Fill(dataSet);
        }

        /// <summary>
        /// Gets a collection that provides the master mapping between a source table and a DataTable.
        /// </summary>
        public ITableMappingCollection TableMappings
        {
            get { return _adapter.TableMappings; }
        }

        /// <summary>
        /// Gets or sets whether unmapped source tables or columns are passed with their source names in a Fill operation or whether an exception is thrown.
        /// </summary>
        public MissingSchemaAction MissingSchemaAction
        {
            get { return _adapter.MissingSchemaAction; }
            set { _adapter.MissingSchemaAction = value; }
        }

        /// <summary>
        /// Gets or sets whether unmapped source tables or columns are passed with their source names in a Fill operation or whether an exception is thrown.
        /// </summary>
        public MissingMappingAction MissingMappingAction
        {
            get { return _adapter.MissingMappingAction; }
            set { _adapter.MissingMappingAction = value; }
        }

        /// <summary>
        /// Returns an IDataParameter[] of the parameters used when executing a SQL SELECT statement.
        /// </summary>
        /// <returns>An IDataParameter[] of the parameters used when executing a SQL SELECT statement.</returns>
        public IDataParameter[] GetFillParameters()
        {
            return _adapter.GetFillParameters();
        }

        /// <summary>
        /// Adds or refreshes rows in a DataSet to match those in the data source using the DataSet name and specifying how to add new DataTable schema to an existing DataSet.
        /// </summary>
        /// <param name="dataSet">The DataSet to fill with records and, if necessary, schema.</param>
        /// <param name="schemaType">One of the SchemaType values specifying how to apply schema to the DataSet.</param>
        /// <returns>Adds or refreshes rows in a DataSet to match those in the data source using the information from the DataSet that implements DataSet.</returns>
        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            return _adapter.FillSchema(dataSet, schemaType);
        }

        /// <summary>
        /// Calls the respective INSERT, UPDATE, or DELETE statements for each inserted, updated, or deleted row in the specified DataSet.
        /// </summary>
        /// <param name="dataSet">The DataSet to fill with records and, if necessary, schema.</param>
        /// <returns>The number of rows successfully updated from the DataSet. Adds or refreshes rows in the DataSet to match those in the data source using the DataSet and DataTable names.</returns>
        int IDataAdapter.Update(DataSet dataSet)
        {
            return _adapter.Update(dataSet);
        }

        #endregion

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Setting the field to null makes a repeated Dispose a no-op; any other member used
            // afterwards throws NullReferenceException.
            if (_adapter != null)
            {
                _adapter.Dispose();
                _adapter = null;
            }
        }
    }
}
