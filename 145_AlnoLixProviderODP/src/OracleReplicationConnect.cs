#region USING DIRECTIVES

using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
// Alias for backward compatibility with System.Data.OracleClient objects
using OracleConnection = Oracle.DataAccess.Client.OracleConnection;
using OracleCommand = Oracle.DataAccess.Client.OracleCommand;
using OracleDataAdapter = Oracle.DataAccess.Client.OracleDataAdapter;
using OracleCommandBuilder = Oracle.DataAccess.Client.OracleCommandBuilder;
using OracleTransaction = Oracle.DataAccess.Client.OracleTransaction;
using OracleException = Oracle.DataAccess.Client.OracleException;
using OracleParameter = Oracle.DataAccess.Client.OracleParameter;

#endregion

namespace AlnoLix.ProviderODP
{
    /// <summary>
    /// Implementation of the IReplicationConnect interface for Oracle
    /// </summary>
    public class OracleReplicationConnect : IReplicationConnect, IDatabaseProtocol, IDatabaseCreateExtended, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Create a new instance of AlnoLix.ProviderODP.OracleReplicationConnect
        /// </summary>
        public OracleReplicationConnect()
        {
        }

        #endregion

        #region IReplicationConnect Members

        /// <summary>
        /// Initializes the underlying OracleConnection with a connectString
        /// </summary>
        /// <param name="connectString">String to use for the OracleConnection.ConnectionString</param>
        public void Init(String connectString)
        {
            try
            {
                // Last minute connectstring modification for Oracle
                connectString = new DWCoreOracleConnectionStringBuilder(connectString).ToString(true);

                // Create the connection
                m_Connection = new OracleConnection(connectString);
                m_Connection.Open();
            }
            finally
            {
                // Clean-up
                if (m_Connection != null && (m_Connection.State & ConnectionState.Open) != ConnectionState.Open)
                    m_Connection = null;
            }
        }

        /// <summary>
        ///  Initializes the underlying OracleConnection
        /// </summary>
        /// <param name="conn">An Oracle.DataAccess.Client.OracleConnection object</param>
        public void Init(IDbConnection conn)
        {
            // Only the exact ODP.NET OracleConnection type is accepted; a subclass is rejected as
            // well, since the comparison is on the type, not assignability.
            if (conn.GetType() != typeof(OracleConnection))
                throw new InvalidConnectionTypeException();

            try
            {
                // The passed connection is stored, not copied, so Dispose later closes and
                // disposes the caller's connection.
                m_Connection = conn as OracleConnection;
                if ((m_Connection.State & ConnectionState.Open) != ConnectionState.Open)
                {
                    m_Connection.Open();
                }
            }
            finally
            {
                // Clean-up
                if ((m_Connection.State & ConnectionState.Open) != ConnectionState.Open)
                    m_Connection = null;
            }
        }

        /// <summary>
        /// Validates the initialized state.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // True only after a successful Init; it does not check whether the connection is
                // still open.
                return (m_Connection != null);
            }
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="tableName">Name of the table for which identity insert should be on</param>
        public void AllowIdentityInsert(String tableName)
        {
            // Only the initialization check runs here; Oracle needs no switch to insert explicit
            // key values.
            if (m_Connection == null)
                throw new ReplicationConnectNotInitializedException();
        }

        /// <summary>
        /// Returns the underlying connection object
        /// </summary>
        public IDbConnection Connection
        {
            get
            {
                if (m_Connection == null)
                    throw new ReplicationConnectNotInitializedException();

                return m_Connection;
            }
        }

        /// <summary>
        /// Creates an OracleCommand
        /// </summary>
        /// <returns>An instance of IDbCommand</returns>
        public IDbCommand CreateCommand()
        {
            if (m_Connection == null)
                throw new ReplicationConnectNotInitializedException();

            var command = m_Connection.CreateCommand();
            // Every command from here calls GetCommandTimeout, which may run a query on the same
            // connection the first time.
            var timeout = GetCommandTimeout();
            if (timeout >= 0) command.CommandTimeout = timeout;
            return command;
        }

        /// <summary>
        /// Does nothing
        /// </summary>
        /// <param name="tableName">Name of the table for which identity insert should be on</param>
        public void DisallowIdentityInsert(String tableName)
        {
            // Only the initialization check runs here, mirroring AllowIdentityInsert.
            if (m_Connection == null)
                throw new ReplicationConnectNotInitializedException();
        }

        /// <summary>
        /// Creates an OracleCommandBuilder
        /// </summary>
        /// <returns>An instance of ICommandBuilderProxy</returns>
        public ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter)
        {
            if (m_Connection == null)
                throw new ReplicationConnectNotInitializedException();

            // The command builder needs the adapter's exact ODP.NET type; adapters of any other
            // type are rejected.
            if (handledAdapter.UnderlyingObject.GetType() != typeof(OracleDataAdapter))
                throw new InvalidDataAdapterTypeException();

            return new OracleCommandBuilderProxy((OracleDataAdapter)handledAdapter.UnderlyingObject);
        }

        /// <summary>
        /// Returns the database provider type
        /// </summary>
        public DatabaseProviderType Type
        {
            get
            {
                if (m_Connection == null)
                    throw new ReplicationConnectNotInitializedException();

                return DatabaseProviderType.Oracle9i;
            }
        }

        /// <summary>
        /// Creates an OracleDataAdapter
        /// </summary>
        /// <param name="selectCommand">A command string</param>
        /// <returns>An instance of IDataAdapterProxy</returns>
        public IDataAdapterProxy GetDataAdapter(string selectCommand)
        {
            if (m_Connection == null)
                throw new ReplicationConnectNotInitializedException();

            return new OracleDataAdapterProxy(selectCommand, m_Connection);
        }

        /// <summary>
        /// Updates the sequence for all tables enabled for database-replication
        /// </summary>
        public void UpdateSequences()
        {
            // CreateCommand throws when the connection was never initialized.
            using (IDbCommand command = CreateCommand())
            {
                // The stored procedure runs with no parameters and refreshes the sequences on the
                // server side.
                command.CommandText = "SFINITSEQUENCES";
                command.CommandType = System.Data.CommandType.StoredProcedure;

                command.ExecuteNonQuery();
            }
        }

        #endregion

        #region IDatabaseProtocol Members

        /// <summary>
        /// Gets an id for a new post-style row in a sequential post-log.
        /// </summary>
        /// <param name="tableName">Table name for which the id should be fetched</param>
        /// <param name="id">Output parameter containing the id</param>
        /// <returns>True if the id is fetched successfully, false otherwise.</returns>
        public bool GetPostRowID(String tableName, ref long id)
        {
            using (var command = (OracleCommand)CreateCommand())
            {
                // The caller's name may match either Name or NameH, compared in upper case; the
                // Name column is what the sequence name is built from.
                command.CommandText = "select Name from sTable where (Upper(Name)=:pName) or (Upper(NameH)=:pNameH)";
                command.Parameters.Add("pName", Oracle.DataAccess.Client.OracleDbType.Varchar2).Value = tableName.ToUpper();
                command.Parameters.Add("pNameH", Oracle.DataAccess.Client.OracleDbType.Varchar2).Value = tableName.ToUpper();
                Object result = command.ExecuteScalar();
                string tablename = (string)result;
                // Parameters are cleared because the sequence query has no bind variables, and
                // leftover ones would be bound to it.
                command.Parameters.Clear();
                // The sequence is named by prefixing Q to the upper-cased table name, e.g. table
                // Orders gives sequence QORDERS, and NEXTVAL advances it on every call.
                command.CommandText = "select Q" + tablename.ToUpper() + ".NEXTVAL from DUAL";
                result = command.ExecuteScalar();
                // Oracle returns NEXTVAL as a decimal, so it is converted to long here.
                id = Convert.ToInt64(result);
            }

            // The method returns true on every path that does not throw; failures surface as
            // exceptions, not as false.
            return true;
        }

        /// <summary>
        /// Gets the last used post-style row id in a sequential post-log.
        /// </summary>
        /// <param name="id">The variable containing the id</param>
        /// <returns>True if the id is fetched successfully, false otherwise</returns>
        public bool GetPastRowID(ref long id)
        {
            // Always false here, so callers get no last-used id from this provider.
            return false; // No support for replication.
        }

        #endregion

        #region IDatabaseCreateExtended Members

        /// <summary>
        /// Fetches the command timeout for OracleCommands from the preferences table
        /// </summary>
        /// <returns>Command timeout</returns>
        public int GetCommandTimeout()
        {
            
            OracleDataAdapter adapter=null;
            try
            {
                // The timeout is read from the database only once per instance; a negative value
                // means it has not been loaded yet, and any value read, even zero, is cached.
                if (_commandTimeout < 0)
                {
                    using (DataTable table = new DataTable())
                    {
                        string command =
                          "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
                        // The placeholder is removed because the statement has no Oracle
                        // counterpart for it; the query must reach the server without the marker
                        // text.
                        command = command.Replace("#NOLOCKHINT#", string.Empty);
                            
                        adapter = new OracleDataAdapter();
                        // This command uses the connection directly, not CreateCommand, because
                        // CreateCommand calls this method and would recurse before the timeout is
                        // known.
                        adapter.SelectCommand = new OracleCommand(command, m_Connection);
                        adapter.Fill(table);

                        // When the setting row is missing, the cached value stays -1 and is
                        // returned as the timeout, so every later call repeats the query.
                        if (table.Rows.Count > 0)
                        {
                            // The value is parsed through its string form, so a non-numeric
                            // setting raises a FormatException, which the general catch below
                            // wraps in a DWCoreException.
                            _commandTimeout = Convert.ToInt32((table.Rows[0][0]).ToString());
                        }
                    }
                }
            }
            catch (Oracle.DataAccess.Client.OracleException OraEx)
            {
                // Error number 942 is swallowed without rethrowing, so _commandTimeout stays -1,
                // the method returns -1 and the next call queries the settings table again.
                if (OraEx.Number != 942)
                {
                    // Other Oracle errors are wrapped with their number plus plain and XML
                    // renderings, as in the extended-property methods.
                    DWCoreDatabaseException dbEx = new DWCoreDatabaseException(OraEx, (int)OraEx.Number, ODPErrorConversion.Transform(OraEx),  ODPErrorConversion.TransformToXML(OraEx) );
                    throw dbEx;
                }
            }
            catch (Exception ex)
            {
                DWCoreException coreEx = new DWCoreException(ex.Message, new object[] { ex });
                throw coreEx;
            }
            finally
            {
                if (adapter != null)
                {
                    OracleExtensions.DisposeAll(adapter);
                }
            }


            return _commandTimeout;
        }

        /// <summary>
        /// Creates a new, extended property
        /// </summary>
        /// <param name="ObjectTypeID">The primary key of the database object</param>
        /// <param name="ColumnName">Name of the column to be added</param>
        /// <param name="DataTypeName">String representation of the prefered datatype for the new column</param>
        /// <param name="PropertyName">Name of the property added</param>
        /// <param name="Description">Human readable property description</param>
        public void CreateExtendedProperty(System.Guid ObjectTypeID, string ColumnName, string DataTypeName, string PropertyName, string Description)
        {
            using (OracleCommand cmd = new OracleCommand("sfCreateExtProp", m_Connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                OracleParameter oracleParam = null;

                oracleParam = cmd.Parameters.Add("pObjectType", Oracle.DataAccess.Client.OracleDbType.Char, 36);
                oracleParam.Direction = System.Data.ParameterDirection.Input;
                // Guids are passed as 36-character upper-case text, the form they are stored in.
                oracleParam.Value = ObjectTypeID.ToString().ToUpper();

                oracleParam = cmd.Parameters.Add("pColumnName", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                oracleParam.Direction = System.Data.ParameterDirection.Input;
                oracleParam.Value = ColumnName;

                oracleParam = cmd.Parameters.Add("pDataTypeName", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                oracleParam.Direction = System.Data.ParameterDirection.Input;
                oracleParam.Value = DataTypeName;

                oracleParam = cmd.Parameters.Add("pPropertyName", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                oracleParam.Direction = System.Data.ParameterDirection.Input;
                oracleParam.Value = PropertyName;

                oracleParam = cmd.Parameters.Add("pDescription", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                oracleParam.Direction = System.Data.ParameterDirection.Input;
                oracleParam.Value = Description;

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Oracle.DataAccess.Client.OracleException OraEx)
                {
                    // Oracle errors are wrapped with their number plus plain and XML renderings so
                    // callers can handle them without referencing ODP.NET.
                    DWCoreDatabaseException dbEx = new DWCoreDatabaseException(OraEx, (int)OraEx.Number, ODPErrorConversion.Transform(OraEx),  ODPErrorConversion.TransformToXML(OraEx) );
                    throw dbEx;
                }
                catch (Exception ex)
                {
                    DWCoreException coreEx = new DWCoreException(ex.Message, new object[] { ex });
                    throw coreEx;
                }
            }
        }

        /// <summary>
        /// Deletes an existing extended property
        /// </summary>
        /// <param name="ObjectExtPropID">The primary key of the property to be deleted</param>
        public void DropExtendedProperty(System.Guid ObjectExtPropID)
        {
            using (OracleCommand cmd = new OracleCommand("sfDropExtProp", m_Connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                OracleParameter oracleParam = null;

                oracleParam = cmd.Parameters.Add("pIDObjExtProp", Oracle.DataAccess.Client.OracleDbType.Char, 36);
                oracleParam.Direction = System.Data.ParameterDirection.Input;
                // Same 36-character upper-case text form as used for object type ids in
                // CreateExtendedProperty.
                oracleParam.Value = ObjectExtPropID.ToString().ToUpper();

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Oracle.DataAccess.Client.OracleException OraEx)
                {
                    DWCoreDatabaseException dbEx = new DWCoreDatabaseException(OraEx, (int)OraEx.Number, ODPErrorConversion.Transform(OraEx), ODPErrorConversion.TransformToXML(OraEx));
                    throw dbEx;
                }
                catch (Exception ex)
                {
                    DWCoreException coreEx = new DWCoreException(ex.Message, new object[] { ex });
                    throw coreEx;
                }
            }
        }

        /// <summary>
        /// Adds additional information to the protocol.
        /// </summary>
        public void ProtocolAdministrationAction(String UserName, String Action, String Module, String Status)
        {
            object statusValue = DBNull.Value;
            // An empty or null status is stored as NULL, not as an empty string.
            if (Status != null && Status.Length > 0)
                statusValue = Status;

            // The insert lists no columns, so the parameter order must match the column order of
            // sProtocol.
            string protocolStatement = "INSERT INTO sProtocol VALUES(:pID,:pAction,:pModule,:pUserName,:pDate,:pStatus)";

            OracleCommand cmd = new OracleCommand(protocolStatement, m_Connection);
            try
            {
                // The row key is a new upper-case GUID string, one per protocol entry.
                cmd.Parameters.Add("pID", Oracle.DataAccess.Client.OracleDbType.Varchar2).Value = Guid.NewGuid().ToString().ToUpper();
                cmd.Parameters.Add("pAction", Oracle.DataAccess.Client.OracleDbType.Varchar2).Value = (object)Action ?? DBNull.Value;
                cmd.Parameters.Add("pModule", Oracle.DataAccess.Client.OracleDbType.Varchar2).Value = (object)Module ?? DBNull.Value;
                cmd.Parameters.Add("pUserName", Oracle.DataAccess.Client.OracleDbType.Varchar2).Value = (object)UserName ?? DBNull.Value;
                cmd.Parameters.Add("pDate", Oracle.DataAccess.Client.OracleDbType.Date).Value = System.DateTime.Now;
                cmd.Parameters.Add("pStatus", Oracle.DataAccess.Client.OracleDbType.Varchar2).Value = statusValue;

                cmd.ExecuteNonQuery();
            }
            catch (OracleException)
            {
                // We will not throw an exception from here in order not to scare the user.
                return;
            }
            catch (Exception)
            {
                // We will not throw an exception from here in order not to scare the user.
                return;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        #endregion

        #region ITransactional Members

        /// <summary>
        /// Starts a transaction
        /// </summary>
        public void BeginTransaction()
        {
            if (m_Transaction == null && IsValid)
            {
                // The transaction is started only once; a second call while one is open does
                // nothing, and nothing happens when the connection is not initialized.
                m_Transaction = m_Connection.BeginTransaction();
            }
        }

        /// <summary>
        /// Performs a commit on the ongoing transaction
        /// </summary>
        public void CommitTransaction()
        {
            if (m_Transaction != null && IsValid)
            {
                m_Transaction.Commit();
                // Clearing the field lets BeginTransaction start a new transaction afterwards.
                m_Transaction = null;
            }
        }

        /// <summary>
        /// Performs a rollback on the ongoing transaction
        /// </summary>
        public void RollbackTransaction()
        {
            if (m_Transaction != null && IsValid)
            {
                m_Transaction.Rollback();
                // Clearing the field lets BeginTransaction start a new transaction afterwards.
                m_Transaction = null;
            }
        }

        /// <summary>
        /// Getter method to indicate transactionality
        /// </summary>
        public bool InTransaction
        {
            get
            {
                // Reports false when the connection is not initialized, even if a transaction
                // object was kept.
                return m_Transaction != null && IsValid;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Handles all the cleanup work before releasing the object
        /// </summary>
        public void Dispose()
        {
            // The transaction is disposed before the connection is closed; it is disposed without
            // an explicit commit or rollback here.
            if (m_Transaction != null)
            {
                m_Transaction.Dispose();
                m_Transaction = null;
            }
            if (m_Connection != null)
            {
                m_Connection.Close();
                m_Connection.Dispose();
                m_Connection = null;
            }

            // Do the standard GC trick
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private properties
        private OracleConnection m_Connection;
        private OracleTransaction m_Transaction;
        private int _commandTimeout = -1;
        #endregion
    }

    /// <summary>
    /// Wraps an OracleDataAdapter so replication code can work through provider-neutral interfaces;
    /// it owns the adapter and its commands.
    /// </summary>
    class OracleDataAdapterProxy : IDataAdapterProxy, IDbDataAdapter, IDataAdapter, IDisposable
    {
        private OracleDataAdapter m_Adapter;

        public OracleDataAdapterProxy(String selectStatement, OracleConnection connect)
        {
            m_Adapter = new OracleDataAdapter(selectStatement, connect);
        }

        #region IDataAdapterProxy Members

        /// <summary>
        /// Retrieves the underlying object
        /// </summary>
        public object UnderlyingObject
        {
            get { return m_Adapter; }
        }

        /// <summary>
        /// Fills the DataSet object with the selection specified by the
        /// DataAdapter.SelectCommand property
        /// </summary>
        public void Fill(DataSet data, string tableName)
        {
            m_Adapter.Fill(data, tableName);
        }

        /// <summary>
        /// Fills the DataTable object with the selection specified by the
        /// DataAdapter.SelectCommand property
        /// </summary>
        /// <param name="data"></param>
        public void Fill(DataTable data)
        {
            m_Adapter.Fill(data);
        }

        /// <summary>
        /// Controls whether changes are accepted at the end of a Fill operation
        /// </summary>
        public bool AcceptChangesDuringFill
        {
            get { return m_Adapter.AcceptChangesDuringFill; }
            set { m_Adapter.AcceptChangesDuringFill = value; }
        }

        /// <summary>
        /// Updates the data-source with the selection specified by the
        /// DataAdapter.UpdateCommand, DataAdapter.InsertCommand or the
        /// DataAdapter.DeleteCommand property
        /// </summary>
        /// <param name="data"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public int Update(DataSet data, string tableName)
        {
            return m_Adapter.Update(data, tableName);
        }

        public int Update(DataSet data, string tableName, out bool wasUniqueConstraintExThrown)
        {
            wasUniqueConstraintExThrown = false;

            try
            {
                return m_Adapter.Update(data, tableName);
            }
            catch (Oracle.DataAccess.Client.OracleException ex)
            {
                // Error number 1 is reported through the out flag, and 0 rows are returned instead
                // of throwing; the rows of that batch that were sent before the error are not
                // rolled back here.
                if (ex.Number == 1)
                {
                    // ORA-00001: unique constraint violated
                    wasUniqueConstraintExThrown = true;
                    return 0;
                }
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }

        /// <summary>
        /// Sets the parameter types used to Fill the data-set
        /// </summary>
        /// <param name="paramTypes"></param>
        public void SetParameterTypes(Hashtable paramTypes)
        {
            // Parameter types are ignored by this provider; the call always succeeds.
            return;  // Not supported in this provider
        }

        /// <summary>
        /// Provides the currently used leading field delimiter
        /// </summary>
        public string LeadingFieldDelimiter
        {
            // Empty because this provider applies no field delimiters.
            get { return string.Empty; } // Not supported in this provider
        }

        /// <summary>
        /// Provides the currently used trailing field delimiter
        /// </summary>
        public string TrailingFieldDelimiter
        {
            get { return string.Empty; } // Not supported in this provider
        }

        /// <summary>
        /// Get or set the DataAdapter.UpdateCommand property
        /// </summary>
        public System.Data.IDbCommand UpdateCommand
        {
            get { return m_Adapter.UpdateCommand; }
            // The value must be an ODP.NET OracleCommand, or the cast throws InvalidCastException.
            set { m_Adapter.UpdateCommand = (OracleCommand)value; }
        }

        /// <summary>
        /// Get or set the DataAdapter.SelectCommand property
        /// </summary>
        public System.Data.IDbCommand SelectCommand
        {
            get { return m_Adapter.SelectCommand; }
            set { m_Adapter.SelectCommand = (OracleCommand)value; }
        }

        /// <summary>
        /// Get or set the DataAdapter.DeleteCommand property
        /// </summary>
        public System.Data.IDbCommand DeleteCommand
        {
            get { return m_Adapter.DeleteCommand; }
            set { m_Adapter.DeleteCommand = (OracleCommand)value; }
        }

        /// <summary>
        /// Get or set the DataAdapter.InsertCommand property
        /// </summary>
        public System.Data.IDbCommand InsertCommand
        {
            get { return m_Adapter.InsertCommand; }
            set { m_Adapter.InsertCommand = (OracleCommand)value; }
        }

        /// <summary>
        /// See .NET documentation
        /// </summary>
        public int Fill(System.Data.DataSet dataSet)
        {
            return m_Adapter.Fill(dataSet);
        }

        /// <summary>
        /// See .NET documentation
        /// </summary>
        public System.Data.ITableMappingCollection TableMappings
        {
            get { return m_Adapter.TableMappings; }
        }

        /// <summary>
        /// See .NET documentation
        /// </summary>
        public System.Data.MissingSchemaAction MissingSchemaAction
        {
            get
            {
                return m_Adapter.MissingSchemaAction;
            }
            set
            {
                m_Adapter.MissingSchemaAction = value;
            }
        }

        /// <summary>
        /// See .NET documentation
        /// </summary>
        public System.Data.MissingMappingAction MissingMappingAction
        {
            get
            {
                return m_Adapter.MissingMappingAction;
            }
            set
            {
                m_Adapter.MissingMappingAction = value;
            }
        }

        /// <summary>
        /// See .NET documentation
        /// </summary>
        public System.Data.IDataParameter[] GetFillParameters()
        {
            return m_Adapter.GetFillParameters();
        }

        /// <summary>
        /// See .NET documentation
        /// </summary>
        public System.Data.DataTable[] FillSchema(System.Data.DataSet dataSet, System.Data.SchemaType schemaType)
        {
            return m_Adapter.FillSchema(dataSet, schemaType);
        }

        /// <summary>
        /// See .NET documentation
        /// </summary>
        public int Update(System.Data.DataSet dataSet)
        {
            return m_Adapter.Update(dataSet);
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Release the object, prepare it for garbage-collection
        /// </summary>
        public void Dispose()
        {
            // Each command is disposed and detached before the adapter itself, so the adapter is
            // not left holding disposed commands; a second Dispose does nothing.
            if (m_Adapter != null)
            {
                if (m_Adapter.SelectCommand != null)
                {
                    m_Adapter.SelectCommand.Dispose();
                    m_Adapter.SelectCommand = null;
                }
                if (m_Adapter.InsertCommand != null)
                {
                    m_Adapter.InsertCommand.Dispose();
                    m_Adapter.InsertCommand = null;
                }
                if (m_Adapter.DeleteCommand != null)
                {
                    m_Adapter.DeleteCommand.Dispose();
                    m_Adapter.DeleteCommand = null;
                }
                if (m_Adapter.UpdateCommand != null)
                {
                    m_Adapter.UpdateCommand.Dispose();
                    m_Adapter.UpdateCommand = null;
                }
                m_Adapter.Dispose();
                m_Adapter = null;
            }

            // Do the standard GC trick
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Wraps an OracleCommandBuilder bound to one adapter; the builder generates that adapter's
    /// insert, update and delete commands.
    /// </summary>
    class OracleCommandBuilderProxy : ICommandBuilderProxy, IDisposable
    {
        private OracleCommandBuilder m_CommandBuilder;

        public OracleCommandBuilderProxy(OracleDataAdapter adapt)
        {
            m_CommandBuilder = new OracleCommandBuilder(adapt);
        }

        #region ICommandBuilderProxy Members

        /// <summary>
        /// Refreshes command builder schemas
        /// </summary>
        public void RefreshSchema()
        {
            m_CommandBuilder.RefreshSchema();
        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Release the object, prepare it for garbage-collection
        /// </summary>
        public void Dispose()
        {
            if (m_CommandBuilder != null)
            {
                // A second Dispose does nothing because the field is cleared.
                m_CommandBuilder.Dispose();
                m_CommandBuilder = null;
            }

            // Do the standard GC trick
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
