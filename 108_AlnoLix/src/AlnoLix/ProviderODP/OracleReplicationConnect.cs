/*
 * Implements the replication connection over a single OracleConnection, either opened in Init from
 * a connection string or taken from the caller. Members that create commands, adapters or builders
 * throw ReplicationConnectNotInitializedException while the connection is null, so Init must
 * succeed first. Commands it creates get a timeout that is read once from the sObjSetting table
 * and cached. Transactions are tracked in one field, which allows one open transaction at a time.
 * The stored-procedure helpers wrap Oracle errors in DWCoreDatabaseException, with text and XML
 * built by ODPErrorConversion.
 */
using System;
using System.Data;
using System.Data.Common;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using Oracle.DataAccess.Client;

namespace AlnoLix.ProviderODP
{
  /// <summary>
  /// Replication connection against Oracle Database
  /// </summary>
  internal sealed class OracleReplicationConnect : IReplicationConnect, IDatabaseProtocol, IDatabaseCreateExtended, IDisposable
  {
    /// <summary>
    /// Null before Init, after a failed open and after Dispose; IsValid reports exactly this.
    /// </summary>
    private OracleConnection m_Connection;
    private OracleTransaction m_Transaction;
    /// <summary>
    /// -1 means not yet known. It stays -1, and is queried again on each call, until a settings row
    /// is found.
    /// </summary>
    private int _commandTimeout = -1;

		public OracleReplicationConnect()
		{
		}

    #region IReplicationConnect Members

    public void Init(string connectString)
    {
      try
      {
        // Parsing through the builder throws on a malformed connection string before any
        // connection is created.
        connectString = new OracleConnectionStringBuilder(connectString).ToString(true);
        m_Connection = new OracleConnection(connectString);
        m_Connection.Open();
      }
      finally
      {
        // If Open threw, the field is reset so IsValid stays false; the exception still propagates
        // after this block.
        if (m_Connection != null && (m_Connection.State & ConnectionState.Open) != ConnectionState.Open)
        {
          m_Connection = null;
        }
      }
    }

    public void Init(IDbConnection conn)
    {
      // Only an OracleConnection is accepted; a null conn fails here with NullReferenceException.
      if (conn.GetType() != typeof(OracleConnection))
      {
        throw new InvalidConnectionTypeException();
      }

      try
      {

        m_Connection = (OracleConnection)conn;
        // An already open connection is used as it is. Either way, Dispose later closes and
        // disposes it, even though the caller supplied it.
        if ((m_Connection.State & ConnectionState.Open) != ConnectionState.Open)
        {
          m_Connection.Open();
        }
      }
      finally
      {
        if ((m_Connection.State & ConnectionState.Open) != ConnectionState.Open)
        {
          m_Connection = null;
        }
      }
    }

    public bool IsValid
    {
      get { return m_Connection != null; }
    }

    public void AllowIdentityInsert(string tableName)
    {
      // Only the initialization check runs; no SQL is issued.
      if (m_Connection == null)
        throw new ReplicationConnectNotInitializedException();
    }

    public IDbConnection Connection
    {
      get
      {
        if (m_Connection == null)
          throw new ReplicationConnectNotInitializedException();
        return m_Connection;
      }
    }

    public IDbCommand CreateCommand()
    {
      if (m_Connection == null)
        throw new ReplicationConnectNotInitializedException();

			var command = m_Connection.CreateCommand();
			// The first call may query the database for the timeout; a negative result leaves the
			// provider's default CommandTimeout in place.
			var timeout = GetCommandTimeout();
			if (timeout >= 0) command.CommandTimeout = timeout;

			return command;
    }

    public void DisallowIdentityInsert(string tableName)
    {
      if (m_Connection == null)
        throw new ReplicationConnectNotInitializedException();
    }

    public ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter)
    {
      if (m_Connection == null)
        throw new ReplicationConnectNotInitializedException();

      // Exact type match on the wrapped adapter; a proxy from another provider throws
      // InvalidDataAdapterTypeException.
      if (handledAdapter.UnderlyingObject.GetType() != typeof(OracleDataAdapter))
        throw new InvalidDataAdapterTypeException();

      return new OracleCommandBuilderProxy((OracleDataAdapter)handledAdapter.UnderlyingObject);
    }

    public DatabaseProviderType Type
    {
      get
      {
        if (m_Connection == null)
          throw new ReplicationConnectNotInitializedException();
        // Reports Oracle9i whatever server version is actually connected.
        return DatabaseProviderType.Oracle9i;
      }
    }

    public IDataAdapterProxy GetDataAdapter(string selectCommand)
    {
      if (m_Connection == null)
        throw new ReplicationConnectNotInitializedException();
      return new OracleDataAdapterProxy(selectCommand, m_Connection);
    }

    public void UpdateSequences()
    {
      using (var comm = CreateCommand())
      {
        comm.CommandText = "SFINITSEQUENCES";
        comm.CommandType = CommandType.StoredProcedure;
        comm.ExecuteNonQuery();
      }
    }


    /// <summary>
    /// Finds the table's stored Name in sTable by case-insensitive match on Name or NameH, then
    /// draws the next value from sequence Q plus that name. For 'orders' stored as Orders, the
    /// second query is select QORDERS.NEXTVAL from DUAL. If no row matches, value is null and
    /// ToUpper throws NullReferenceException.
    /// </summary>
    public bool GetPostRowId(string tableName, ref long id)
    {
      using (var comm = CreateCommand())
      {
        comm.CommandText = "select Name from sTable where (Upper(Name)=:pName) or (Upper(NameH)=:pNameH)";
        AddStringParameter(comm, "pName", tableName.ToUpper());
        AddStringParameter(comm, "pNameH", tableName.ToUpper());
        var value = comm.ExecuteScalar();
        // Cleared so that the sequence query runs with no leftover bind values.
        comm.Parameters.Clear();

        var queryTableName = (string)value;
        // The name comes from sTable rather than from the caller, and it is spliced into the text
        // because a sequence name cannot be a bind variable.
        comm.CommandText = string.Format("select Q{0}.NEXTVAL from DUAL", queryTableName.ToUpper());

        value = comm.ExecuteScalar();
        id = Convert.ToInt64(value);
      }

      return true;
    }

    private static void AddStringParameter(IDbCommand comm, string name, string value)
    {
      var param = comm.CreateParameter();
      param.ParameterName = name;
      param.Value = value;
      comm.Parameters.Add(param);
    }

    public bool GetPastRowId(ref long id)
    {
      // Always returns false and leaves id unchanged.
      return false;
    }

    public int GetCommandTimeout()
    {
			OracleDataAdapter da = null;

			try
			{
				// Queried only while the cached value is negative; once a row is found, later
				// calls return without touching the database.
				if (_commandTimeout < 0)
				{
					using (var table = new DataTable())
					{
						var selStr = @"SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";

						// remove no lock hint
						selStr = selStr.Replace("#NOLOCKHINT#", string.Empty);

						da = new OracleDataAdapter();
						da.SelectCommand = new OracleCommand(selStr, m_Connection);
						da.Fill(table);

						if (table.Rows.Count > 0)
						{
							// The stored text must parse as an integer: '120' caches 120 seconds,
							// while non-numeric text throws FormatException, which the generic
							// catch below wraps.
							_commandTimeout = Convert.ToInt32(table.Rows[0][0].ToString());
						}
					}
				}
			}
			catch (OracleException ex)
			{
				// ORA-00942 (table or view does not exist) is swallowed, so a schema without
				// sObjSetting yields -1 and the provider default.
				if (ex.Number != 942)
				{
					var exp = new DWCoreDatabaseException(ex, ex.Number, ODPErrorConversion.Transform(ex), ODPErrorConversion.TransformToXML(ex));
					throw exp;
				}
			}
			catch (Exception ex)
			{
				var exp = new DWCoreException(ex.Message, ex);
				throw exp;
			}
			finally
			{
				if (da != null)
				{
					// Runs on success and on every exception path, and also disposes the select
					// command and its parameters.
					da.DisposeAll();
				}
			}

      return _commandTimeout;
    }

    public void CreateExtendedProperty(Guid objectTypeId, string columnName, string dataTypeName, string propertyName, string description)
    {
      using (var comm = new OracleCommand("sfCreateExtProp", m_Connection))
      {
        comm.CommandType = CommandType.StoredProcedure;

        var param = comm.Parameters.Add("pObjectType", OracleDbType.Char, 36);
        param.Direction = ParameterDirection.Input;
        // Guid.ToString() gives the 36-character hyphenated form, which is upper-cased to fit the
        // Char(36) parameter.
        param.Value = objectTypeId.ToString().ToUpper();

        param = comm.Parameters.Add("pColumnName", OracleDbType.Varchar2);
        param.Direction = ParameterDirection.Input;
        param.Value = columnName;

        param = comm.Parameters.Add("pDataTypeName", OracleDbType.Varchar2);
        param.Direction = ParameterDirection.Input;
        param.Value = dataTypeName;

        param = comm.Parameters.Add("pPropertyName", OracleDbType.Varchar2);
        param.Direction = ParameterDirection.Input;
        param.Value = propertyName;

        param = comm.Parameters.Add("pDescription", OracleDbType.Varchar2);
        param.Direction = ParameterDirection.Input;
        param.Value = description;

        try
        {
          comm.ExecuteNonQuery();
        }
        catch (OracleException ex)
        {
          // The original OracleException and its number are kept inside the wrapper alongside both
          // converted forms.
          var exp = new DWCoreDatabaseException(ex, ex.Number, ODPErrorConversion.Transform(ex), ODPErrorConversion.TransformToXML(ex));
          throw exp;
        }
        catch (Exception ex)
        {
          var exp = new DWCoreException(ex.Message, ex);
          throw exp;
        }
      }
    }

    public void DropExtendedProperty(Guid objectExtPropId)
    {
      using (var comm = new OracleCommand("sfDropExtProp", m_Connection))
      {
        comm.CommandType = CommandType.StoredProcedure;

        var param = comm.Parameters.Add("pIDObjExtProp", OracleDbType.Char, 36);
        param.Direction = ParameterDirection.Input;
        param.Value = objectExtPropId.ToString().ToUpper();

        try
        {
          comm.ExecuteNonQuery();
        }
        catch (OracleException ex)
        {
          var exp = new DWCoreDatabaseException(ex, ex.Number, ODPErrorConversion.Transform(ex), ODPErrorConversion.TransformToXML(ex));
          throw exp;
        }
        catch (Exception ex)
        {
          var exp = new DWCoreException(ex.Message, ex);
          throw exp;
        }
      }
    }

    public void ProtocolAdministrationAction(string userName, string action, string module, string statusDesc)
    {
      // A null or empty description is stored as database NULL rather than an empty string.
      object desc = DBNull.Value;

      if (statusDesc != null && statusDesc.Length > 0)
      {
        desc = statusDesc;
      }

      // The VALUES list is positional, so sProtocol's column order must match these six values.
      var comstr = "INSERT INTO sProtocol VALUES(:pID,:pAction,:pModule,:pUserName,:pDate,:pDesc)";
      using (var sqlcom = new OracleCommand(comstr, m_Connection))
      {
        sqlcom.Parameters.Add("pID", OracleDbType.Varchar2, Guid.NewGuid().ToString().ToUpper(), ParameterDirection.Input);
        sqlcom.Parameters.Add("pAction", OracleDbType.Varchar2, action, ParameterDirection.Input);
        sqlcom.Parameters.Add("pModule", OracleDbType.Varchar2, module, ParameterDirection.Input);
        sqlcom.Parameters.Add("pUserName", OracleDbType.Varchar2, userName, ParameterDirection.Input);
        // Uses the local server clock, not UTC.
        sqlcom.Parameters.Add("pDate", OracleDbType.Date, DateTime.Now, ParameterDirection.Input);
        sqlcom.Parameters.Add("pDesc", OracleDbType.Varchar2, desc, ParameterDirection.Input);

        try
        {
          sqlcom.ExecuteNonQuery();
        }
        catch (OracleException)
        {
        }
        catch (Exception)
        {
        }
      }
    }

    public void BeginTransaction()
    {
      // Ignored while a transaction is already open or before Init, so transactions never nest.
      if (m_Transaction == null && IsValid)
      {
        m_Transaction = m_Connection.BeginTransaction();
      }
    }

    public void CommitTransaction()
    {
      if (m_Transaction != null && IsValid)
      {
        // The field is cleared only after Commit returns; if Commit throws, the transaction stays
        // tracked and RollbackTransaction can still run.
        m_Transaction.Commit();
        m_Transaction = null;
      }
    }

    public void RollbackTransaction()
    {
      if (m_Transaction != null && IsValid)
      {
        m_Transaction.Rollback();
        m_Transaction = null;
      }
    }

    public bool InTransaction
    {
      get { return m_Transaction != null && IsValid; }
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      // The transaction is disposed before the connection it belongs to; the connection is closed
      // and disposed even if it came from the caller.
      if (m_Transaction != null) { m_Transaction.Dispose(); m_Transaction = null; }
      
      if (m_Connection != null)
      {
        m_Connection.Close(); m_Connection.Dispose(); m_Connection = null;
      }

      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
