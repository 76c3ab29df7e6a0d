/*
 * Wraps one NpgsqlDataAdapter behind IDataAdapterProxy so repository code can fill and update data
 * sets without referring to Npgsql types. The constructor builds the adapter from select text and
 * a connection, and nearly every other member forwards straight to that adapter. The one added
 * behaviour is an Update overload that turns a PostgreSQL unique-key violation into an out flag
 * instead of an exception. Dispose releases the adapter and clears the field.
 */
using System.Collections;
using System.Data;
using ZalneZa.Repository.Connector;
using Npgsql;

namespace ZalneZa.Repository.PostgreSql
{
    internal class PostgreSqlDataAdapterProxy : IDataAdapterProxy
    {
        private NpgsqlDataAdapter _dataAdapter;

        public PostgreSqlDataAdapterProxy(string selectStatement, NpgsqlConnection connection, int commandTimeout)
        {
            // The select text becomes the adapter's SelectCommand, which is why the next line can
            // set its timeout without a null check.
            _dataAdapter = new NpgsqlDataAdapter(selectStatement, connection);
            _dataAdapter.SelectCommand.CommandTimeout = commandTimeout;
        }
        public object UnderlyingObject { get { return _dataAdapter; } }
        /// <summary>
        /// Both delimiters are empty, so callers that wrap field names with them get the names back
        /// unchanged.
        /// </summary>
        public string LeadingFieldDelimiter { get { return string.Empty; } }
        public string TrailingFieldDelimiter { get { return string.Empty; } }
        public bool AcceptChangesDuringFill
        {
            get { return _dataAdapter.AcceptChangesDuringFill; }
            set { _dataAdapter.AcceptChangesDuringFill = value; }
        }
        /// <summary>
        /// The setter goes through the adapter's IDbDataAdapter implementation because the value
        /// arrives as IDbCommand rather than the adapter's own command type; the next three
        /// properties do the same.
        /// </summary>
        public IDbCommand UpdateCommand { get { return _dataAdapter.UpdateCommand; } set { ((IDbDataAdapter)_dataAdapter).UpdateCommand = value; } }
        public IDbCommand SelectCommand { get { return _dataAdapter.SelectCommand; } set { ((IDbDataAdapter)_dataAdapter).SelectCommand = value; } }
        public IDbCommand DeleteCommand { get { return _dataAdapter.DeleteCommand; } set { ((IDbDataAdapter)_dataAdapter).DeleteCommand = value; } }
        public IDbCommand InsertCommand { get { return _dataAdapter.InsertCommand; } set { ((IDbDataAdapter)_dataAdapter).InsertCommand = value; } }
        public ITableMappingCollection TableMappings { get { return _dataAdapter.TableMappings; } }
        public MissingSchemaAction MissingSchemaAction
        {
            get { return _dataAdapter.MissingSchemaAction; }
            set { _dataAdapter.MissingSchemaAction = value; }
        }
        public MissingMappingAction MissingMappingAction
        {
            get { return _dataAdapter.MissingMappingAction; }
            set { _dataAdapter.MissingMappingAction = value; }
        }
        public void Fill(DataSet data, string tableName)
        {
            _dataAdapter.Fill(data, tableName);
        }
        public void FillSchema(DataSet data, SchemaType schemaType, string tableName)
        {
            _dataAdapter.FillSchema(data, schemaType, tableName);
        }
        public void Fill(DataTable data)
        {
            _dataAdapter.Fill(data);
        }
        public int Update(DataSet data, string tableName)
        {
            return _dataAdapter.Update(data, tableName);
        }
        /// <summary>
        /// Starts the flag at false so every path assigns it. A failure whose SQLSTATE is 23505
        /// (PostgreSQL unique_violation) sets the flag and returns 0 rows. Any other
        /// NpgsqlException is rethrown with `throw;`, which keeps its original stack trace.
        /// </summary>
        public int Update(DataSet data, string tableName, out bool wasUniqueConstraintExThrown)
        {
            wasUniqueConstraintExThrown = false;

            try
            {
                return Update(data, tableName);
            }
            catch (NpgsqlException ex)
            {
                // The `as` cast and `?.` make a client-side NpgsqlException give a null SqlState,
                // so it falls through to the rethrow.
                if ((ex as PostgresException)?.SqlState == "23505")
                {
                    wasUniqueConstraintExThrown = true;
                    return 0;
                }
                throw;
            }
        }
        public void SetParameterTypes(Hashtable paramTypes)
        { }

        /// <summary>
        /// Explicit interface implementations such as this one and Update(DataSet) below serve
        /// callers holding IDataAdapter and return the adapter's row counts.
        /// </summary>
        int IDataAdapter.Fill(DataSet dataSet)
        {
            return _dataAdapter.Fill(dataSet);
        }
        public IDataParameter[] GetFillParameters()
        {
            return _dataAdapter.GetFillParameters();
        }
        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            return _dataAdapter.FillSchema(dataSet, schemaType);
        }
        int IDataAdapter.Update(DataSet dataSet)
        {
            return _dataAdapter.Update(dataSet);
        }

        public void Dispose()
        {
            // The null check makes a second Dispose call do nothing, because the field is cleared
            // after the first.
            if (_dataAdapter != null)
            {
                _dataAdapter.Dispose();
                _dataAdapter = null;
            }
        }

    }
}
