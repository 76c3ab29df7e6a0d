using System;
using ZalneZa.Repository.Connector;

namespace ZalneZa.Repository.Oracle
{
    using global::Oracle.DataAccess.Client;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// Class implements a proxy for OracleDataAdapter.
    /// Purpose of this class is to implement the common API on top
    /// Of each supported Database Provider
    /// </summary>
    internal class OracleDataAdapterProxy : IDataAdapterProxy, IDbDataAdapter, IDataAdapter, IDisposable
    {
        /// <summary>
        /// Exposed unwrapped through UnderlyingObject, so outside code may hold and alter this
        /// adapter directly.
        /// </summary>
        private OracleDataAdapter m_Adapter;

        /// <summary>
        /// Constructor
        /// </summary>
        public OracleDataAdapterProxy(string selectStatement, OracleConnection connect, int commandTimeout)
        {
            this.m_Adapter = new OracleDataAdapter(selectStatement, connect);
            // Only the select command gets the timeout here; the command builder proxy copies it
            // to the generated write commands.
            m_Adapter.SelectCommand.CommandTimeout = commandTimeout;
        }
        
        /// <summary>
        /// Returns the underlying data object used internally by this proxy.
        /// Currently this is used to pass the underlying Adapter within the BindingList to support
        /// automatic concurrency checks through the use of the DataAdapter's RowUpdating event.
        /// If the caller uses this property then its their responsibility to cast the object
        /// to the correct type.
        /// </summary>
        public object UnderlyingObject
        {
            get
            {
                return this.m_Adapter;
            }
        }

        /// <summary>
        /// Adds or refreshes rows in the DataSet to match those in the data source
        /// using the DataSet name, and creates a System.Data.DataTable named "Table".
        /// </summary>
        /// <param name="data">DataSet</param>
        /// <param name="tableName">Table name</param>
        public void Fill(DataSet data, string tableName)
        {
            this.m_Adapter.Fill(data, tableName);
        }

        /// <summary>
        /// Adds a System.Data.DataTable named "Table" to the specified DataSet and
        /// configures the schema to match that in the data source based on the specified
        /// System.Data.SchemaType.
        /// </summary>
        /// <param name="data">DataSet</param>
        /// <param name="schemaType">Schema type</param>
        /// <param name="tableName">Table name</param>
        public void FillSchema(DataSet data, SchemaType schemaType, string tableName)
        {
            this.m_Adapter.FillSchema(data, schemaType, tableName);
        }

        /// <summary>
        /// Adds or refreshes rows in a specified range in the DataSet to match those
        /// in the data source using the DataSet and DataTable names.
        /// </summary>
        /// <param name="data">ADO.NET DataTable</param>
        public void Fill(DataTable data)
        {
            this.m_Adapter.Fill(data);
        }

        /// <summary>
        /// Sets or Gets if the adapter should accept changes during a fill operation
        /// </summary>
        public bool AcceptChangesDuringFill
        {
            get
            {
                return this.m_Adapter.AcceptChangesDuringFill;
            }

            set
            {
                this.m_Adapter.AcceptChangesDuringFill = value;
            }
        }

        /// <summary>
        /// Calls the respective INSERT, UPDATE, or DELETE statements for each inserted,
        /// updated, or deleted row in the specified DataSet from a DataTable named "Table".
        /// </summary>
        /// <param name="data">DataSet</param>
        /// <param name="tableName">Table name</param>
        /// <returns></returns>
        public int Update(DataSet data, string tableName)
        {
            return this.m_Adapter.Update(data, tableName);
        }

        /// <summary>
        /// Turns a unique-constraint violation into a flag with result 0 instead of an exception,
        /// so callers can react to duplicate keys.
        /// </summary>
        public int Update(DataSet data, string tableName, out bool wasUniqueConstraintExThrown)
        {
            wasUniqueConstraintExThrown = false;

            try
            {
                return this.m_Adapter.Update(data, tableName);
            }
            catch (OracleException e)
            {
                // Oracle reports unique constraint violations as error number 1; any other Oracle
                // error is rethrown.
                if (e.Number == 1) // WORDAROUND: FOr UNIQUE CONSTRAIN ERROR a code = 1 is returned within the OracleException
                {
                    // Rows applied before the failing row may already have been written, yet 0 is
                    // returned.
                    wasUniqueConstraintExThrown = true;
                    return 0;
                }
                else
                {
                    // Rethrowing with throw e resets the stack trace to this line.
                    throw e;
                }
            }
        }

        /// <summary>
        /// Sets the parameter types
        /// </summary>
        /// <param name="paramTypes">Types</param>
        public void SetParameterTypes(Hashtable paramTypes)
        {
            // Since we don't use parameters like ? to set the query this method
            // doesn't do anything.
        }

        /// <summary>
        /// Gets a string used as the leadingFieldDelimiter.
        /// </summary>
        public string LeadingFieldDelimiter
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a string used as the terminatingFieldDelimiter
        /// </summary>
        public string TrailingFieldDelimiter
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Setters go through the IDbDataAdapter interface because the typed adapter properties
        /// accept only OracleCommand; a command of another provider fails at this cast.
        /// </summary>
        public IDbCommand UpdateCommand
        {
            get
            {
                return this.m_Adapter.UpdateCommand;
            }

            set
            {
                ((IDbDataAdapter)this.m_Adapter).UpdateCommand = value;
            }
        }

        /// <summary>
        /// Return the select command
        /// </summary>
        public IDbCommand SelectCommand
        {
            get
            {
                return this.m_Adapter.SelectCommand;
            }
            set
            {
                ((IDbDataAdapter)this.m_Adapter).SelectCommand = value;
            }
        }

        /// <summary>
        /// Return the delete command
        /// </summary>
        public IDbCommand DeleteCommand
        {
            get
            {
                return this.m_Adapter.DeleteCommand;
            }
            set
            {
                ((IDbDataAdapter)this.m_Adapter).DeleteCommand = value;
            }
        }

        /// <summary>
        /// Return the insert command
        /// </summary>
        public IDbCommand InsertCommand
        {
            get
            {
                return this.m_Adapter.InsertCommand;
            }
            set
            {
                ((IDbDataAdapter)this.m_Adapter).InsertCommand = value;
            }
        }
        #region Implementation of IDbDataAdapter

        public int Fill(DataSet dataSet)
        {
            return this.m_Adapter.Fill(dataSet);
        }

        public ITableMappingCollection TableMappings
        {
            get { return this.m_Adapter.TableMappings; }
        }

        public MissingSchemaAction MissingSchemaAction
        {
            get
            {
                return this.m_Adapter.MissingSchemaAction;
            }
            set
            {
                this.m_Adapter.MissingSchemaAction = value;
            }
        }

        public MissingMappingAction MissingMappingAction
        {
            get
            {
                return this.m_Adapter.MissingMappingAction;
            }
            set
            {
                this.m_Adapter.MissingMappingAction = value;
            }
        }


        public IDataParameter[] GetFillParameters()
        {
            return this.m_Adapter.GetFillParameters();
        }

        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            return this.m_Adapter.FillSchema(dataSet, schemaType);
        }

        public int Update(DataSet dataSet)
        {
            return this.m_Adapter.Update(dataSet);
        }

        #endregion

        /// <summary>
        /// Description of IDisposable.Dispose
        /// </summary>
        public void Dispose()
        {
            // dispose all the commands, but make sure we only dispose each one exactly once
            // we don't want to call OracleCommand.dispose twice on the same instance
            if (this.m_Adapter != null)
            {
                // Each command is disposed and then cleared, so a second Dispose call finds
                // nothing left to dispose twice.
                if (this.m_Adapter.SelectCommand != null) {
                    this.m_Adapter.SelectCommand.Dispose();
                    this.m_Adapter.SelectCommand = null;
                }
                
                if (this.m_Adapter.InsertCommand != null) {
                    this.m_Adapter.InsertCommand.Dispose();
                    this.m_Adapter.InsertCommand = null;
                }
                
                if (this.m_Adapter.DeleteCommand != null) {
                    this.m_Adapter.DeleteCommand.Dispose();
                    this.m_Adapter.DeleteCommand = null;
                }
                
                if (this.m_Adapter.UpdateCommand != null) {
                    this.m_Adapter.UpdateCommand.Dispose();
                    this.m_Adapter.UpdateCommand = null;
                }
                
                // Clearing the field makes repeated Dispose calls harmless; any other member used
                // after Dispose throws NullReferenceException.
                this.m_Adapter.Dispose();
                this.m_Adapter = null;
            }
        }
    }
}
