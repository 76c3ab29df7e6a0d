/*
 * Adapts an OracleDataAdapter to IDataAdapterProxy by forwarding fill, update, schema and command
 * members to the wrapped adapter. The Update overload with an out flag turns an Oracle
 * unique-constraint error into a zero return, so callers can react without catching. Dispose
 * releases the four commands before the adapter itself.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.ServerAPI.Provider;
using Oracle.DataAccess.Client;

namespace AlnoLix.ProviderODP
{
  /// <summary>
  /// Data adapter proxy over an Oracle data adapter.
  /// </summary>
  internal class OracleDataAdapterProxy: IDataAdapterProxy
  {
    /// <summary>
    /// Set in the constructor and nulled in Dispose; every member other than Dispose dereferences
    /// it, so no other call works after disposal.
    /// </summary>
    private OracleDataAdapter m_Adapter;

    public OracleDataAdapterProxy(string selectStatement, OracleConnection connect)
    {
      m_Adapter = new OracleDataAdapter(selectStatement, connect);
    }

    #region IDataAdapterProxy Members

    /// <summary>
    /// Exposes the raw adapter so OracleReplicationConnect can check its type and build an
    /// OracleCommandBuilder over it.
    /// </summary>
    public object UnderlyingObject
    {
      get { return m_Adapter; }
    }

    public void Fill(DataSet data, string tableName)
    {
      m_Adapter.Fill(data, tableName);
    }

    public void Fill(DataTable data)
    {
      m_Adapter.Fill(data);
    }

    public bool AcceptChangesDuringFill
    {
      get { return m_Adapter.AcceptChangesDuringFill; }
      set { m_Adapter.AcceptChangesDuringFill = value; }
    }

    public int Update(DataSet data, string tableName)
    {
      // The flag is discarded, so through this overload a unique-constraint violation also returns
      // 0 instead of throwing.
      bool wasUniqueConstraintExThrown = false;
      return Update(data, tableName, out wasUniqueConstraintExThrown);
    }

    public int Update(DataSet data, string tableName, out bool wasUniqueConstraintExThrown)
    {
      wasUniqueConstraintExThrown = false;

      try
      {
        return m_Adapter.Update(data, tableName);
      }
      catch (OracleException ex)
      {
        // Oracle error number 1 is a unique constraint violation; the caller then gets 0, and no
        // count of rows written before the failure.
        if (ex.Number == 1)
        {
          wasUniqueConstraintExThrown = true;
          return 0;
        }
        else
        {
          // Any other Oracle error number is rethrown to the caller.
          throw ex;
        }
      }
    }

    public void SetParameterTypes(Hashtable paramTypes)
    {
    }

    public string LeadingFieldDelimiter
    {
      // Empty delimiters mean field names are used without quoting characters around them.
      get { return ""; }
    }

    public string TrailingFieldDelimiter
    {
      get { return ""; }
    }

    #endregion

    #region IDbDataAdapter Members

    public IDbCommand UpdateCommand
    {
      get { return m_Adapter.UpdateCommand; }
      // The cast throws InvalidCastException if a command from another provider is assigned; the
      // same holds for the three setters below.
      set { m_Adapter.UpdateCommand = (OracleCommand)value; }
    }

    public IDbCommand SelectCommand
    {
      get { return m_Adapter.SelectCommand; }
      set { m_Adapter.SelectCommand =  (OracleCommand)value; }
    }

    public IDbCommand DeleteCommand
    {
      get { return m_Adapter.DeleteCommand; }
      set { m_Adapter.DeleteCommand =  (OracleCommand)value; }
    }

    public IDbCommand InsertCommand
    {
      get { return m_Adapter.InsertCommand; }
      set { m_Adapter.InsertCommand =  (OracleCommand)value; }
    }

    #endregion

    #region IDataAdapter Members

    public int Fill(DataSet dataSet)
    {
      return m_Adapter.Fill(dataSet);
    }

    public System.Data.ITableMappingCollection TableMappings
    {
      get { return m_Adapter.TableMappings; }
    }

    public MissingSchemaAction MissingSchemaAction
    {
      get { return m_Adapter.MissingSchemaAction; }
      set { m_Adapter.MissingSchemaAction = value; }
    }

    public MissingMappingAction MissingMappingAction
    {
      get { return m_Adapter.MissingMappingAction; }
      set { m_Adapter.MissingMappingAction = value; }
    }

    public System.Data.IDataParameter[] GetFillParameters()
    {
      return m_Adapter.GetFillParameters();
    }

    public System.Data.DataTable[] FillSchema(DataSet dataSet, System.Data.SchemaType schemaType)
    {
      return m_Adapter.FillSchema(dataSet, schemaType);
    }

    public int Update(DataSet dataSet)
    {
      return m_Adapter.Update(dataSet);
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      if (m_Adapter != null)
      {
        // Each command is disposed and detached before the adapter. Unlike
        // OracleExtensions.DisposeAll, their parameters are not disposed one by one.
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

			GC.SuppressFinalize(this);
    }

		#endregion
	}
}
