/*
 * Defines serializable exceptions for single sign-on provider failures, each passing its own type,
 * a fixed code from 1700 to 1713 and a resource message to DWCoreException, with some inserting
 * names into that message through RFormat. The second namespace implements the replication
 * connection for SQL Server: SqlReplicationConnect holds one SqlConnection and at most one
 * SqlTransaction, and the commands it builds join that transaction while it is open. Most of those
 * commands also get a timeout read from a settings table and cached. SqlDataAdapterProxy and
 * SqlCommandBuilderProxy wrap the ADO.NET adapter and command builder, and are created through
 * GetDataAdapter and GetCommandBuilder. Init must succeed first; most members throw
 * ReplicationConnectNotInitializedException until it does.
 */
namespace ZalneZa.Repository.Sso {
	using System;
	using AlnoLix.Tools;
	using AlnoLix.Resource;
	using ZalneZa.Common.Extenders;
	
	#region Exceptions
	
	#region Provider exceptions
	
	
	/// <summary>
	/// Code 1700. The string overload passes the caller's message to the base after the resource
	/// text, and the parameterless one passes the resource text alone.
	/// </summary>
	[global::System.Serializable]
	public class DWCoreSsoProviderFileMissingException : DWCoreException {
		public DWCoreSsoProviderFileMissingException(string message)
			: base(typeof(DWCoreSsoProviderFileMissingException), 1700, Strings_Exceptions.Exp_DWCoreSsoProviderFileMissingException, message) { }
		
		public DWCoreSsoProviderFileMissingException()
			: base(typeof(DWCoreSsoProviderFileMissingException), 1700, Strings_Exceptions.Exp_DWCoreSsoProviderFileMissingException) { }
	} // class DWCoreSsoProviderFileMissingException
	
	
	/// <summary>
	/// Code 1701. Besides the message overloads, it can wrap an inner exception, which goes to the
	/// base ahead of the resource text.
	/// </summary>
	[global::System.Serializable]
	public class DWCoreSsoProviderFileNotValidException : DWCoreException {
		public DWCoreSsoProviderFileNotValidException()
			: base(typeof(DWCoreSsoProviderFileNotValidException), 1701, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotValidException) { }
		
		public DWCoreSsoProviderFileNotValidException(string message)
			: base(typeof(DWCoreSsoProviderFileNotValidException), 1701, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotValidException, message) { }
		
		public DWCoreSsoProviderFileNotValidException(Exception inner)
			: base(typeof(DWCoreSsoProviderFileNotValidException), 1701, inner, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotValidException) { }
	} // class DWCoreSsoProviderFileNotValidException
	
	
	[global::System.Serializable]
	public class DWCoreSsoProviderFileNotImplemented : DWCoreException {
		public DWCoreSsoProviderFileNotImplemented()
			: base(typeof(DWCoreSsoProviderFileNotImplemented), 1702, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotImplemented) { }
		
		public DWCoreSsoProviderFileNotImplemented(string message)
			: base(typeof(DWCoreSsoProviderFileNotImplemented), 1702, Strings_Exceptions.Exp_DWCoreSsoProviderFileNotImplemented, message) { }
	} // class DWCoreSsoProviderFileNotImplemented
	
	
	/// <summary>
	/// Code 1703, with the same choice of a bare resource message or one wrapping an inner
	/// exception.
	/// </summary>
	[global::System.Serializable]
	public class DWCoreSsoProviderNotRegistered : DWCoreException {
		public DWCoreSsoProviderNotRegistered()
			: base(typeof(DWCoreSsoProviderNotRegistered), 1703, Strings_Exceptions.Exp_DWCoreSsoProviderNotRegistered) { }
		
		public DWCoreSsoProviderNotRegistered(Exception inner)
			: base(typeof(DWCoreSsoProviderNotRegistered), 1703, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotRegistered) { }
	} // class DWCoreSsoProviderNotRegistered
	
	
	/// <summary>
	/// Code 1704. The given name is inserted into the resource text by RFormat, so the message
	/// names the provider concerned.
	/// </summary>
	[global::System.Serializable]
	public class DWCoreSsoProviderNotUpdated : DWCoreException {
		public DWCoreSsoProviderNotUpdated(string name)
			: base(typeof(DWCoreSsoProviderNotUpdated), 1704, Strings_Exceptions.Exp_DWCoreSsoProviderNotUpdated.RFormat(name)) { }
		
		public DWCoreSsoProviderNotUpdated(string name, Exception inner)
			: base(typeof(DWCoreSsoProviderNotUpdated), 1704, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotUpdated.RFormat(name)) { }
	} // class DWCoreSsoProviderNotUpdated
	
	
	[global::System.Serializable]
	public class DWCoreSsoProviderNotUnregistered : DWCoreException {
		public DWCoreSsoProviderNotUnregistered()
			: base(typeof(DWCoreSsoProviderNotUnregistered), 1705, Strings_Exceptions.Exp_DWCoreSsoProviderNotUnregistered) { }
		
		public DWCoreSsoProviderNotUnregistered(Exception inner)
			: base(typeof(DWCoreSsoProviderNotUnregistered), 1705, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotUnregistered) { }
	} // class DWCoreSsoProviderNotUnregistered
	
	
	/// <summary>
	/// Code 1706. Three values are inserted into the resource text in the order name, version,
	/// newVersion, and no inner exception can be attached.
	/// </summary>
	[global::System.Serializable]
	public class DWCoreSsoProviderOlderVersion : DWCoreException {
		public DWCoreSsoProviderOlderVersion(string name, string version, string newVersion)
			: base(typeof(DWCoreSsoProviderOlderVersion), 1706, Strings_Exceptions.Exp_DWCoreSsoProviderOlderVersion.RFormat(name, version, newVersion)) { }
	} // class DWCoreSsoProviderOlderVersion
	
	
	[global::System.Serializable]
	public class DWCoreSsoProviderNotLoaded : DWCoreException {
		public DWCoreSsoProviderNotLoaded()
			: base(typeof(DWCoreSsoProviderNotLoaded), 1707, Strings_Exceptions.Exp_DWCoreSsoProviderNotLoaded) { }
		
		public DWCoreSsoProviderNotLoaded(Exception inner)
			: base(typeof(DWCoreSsoProviderNotLoaded), 1707, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotLoaded) { }
	} // class DWCoreSsoProviderNotLoaded
	
	
	/// <summary>
	/// Code 1708. Unlike its neighbours, its resource key does not follow the class name: it reads
	/// the Exp_DWCoreSsoCASError text.
	/// </summary>
	[global::System.Serializable]
	public class DWCoreDorverenCASException : DWCoreException {
		public DWCoreDorverenCASException()
			: base(typeof(DWCoreDorverenCASException), 1708, Strings_Exceptions.Exp_DWCoreSsoCASError) { }
		
		public DWCoreDorverenCASException(Exception inner)
			: base(typeof(DWCoreDorverenCASException), 1708, inner, Strings_Exceptions.Exp_DWCoreSsoCASError) { }
	} // class DWCoreDorverenCASException
	
	
	/// <summary>
	/// Code 1709. The resource key is spelled Exp_DWCoreSsoProviderDiferentType, and that spelling
	/// must match the resource entry.
	/// </summary>
	[global::System.Serializable]
	public class DWCoreSsoProviderDifferentType : DWCoreException {
		public DWCoreSsoProviderDifferentType(string name)
			: base(typeof(DWCoreSsoProviderDifferentType), 1709, Strings_Exceptions.Exp_DWCoreSsoProviderDiferentType.RFormat(name)) { }
	} // class DWCoreSsoProviderDifferentType
	
	[global::System.Serializable]
	public class DWCoreSsoProviderAlreadyRegistered : DWCoreException {
		public DWCoreSsoProviderAlreadyRegistered(string name)
			: base(typeof(DWCoreSsoProviderAlreadyRegistered), 1710, Strings_Exceptions.Exp_DWCoreSsoProviderAlreadyRegistered.RFormat(name)) { }
		
		public DWCoreSsoProviderAlreadyRegistered(string name, Exception inner)
			: base(typeof(DWCoreSsoProviderAlreadyRegistered), 1710, inner, Strings_Exceptions.Exp_DWCoreSsoProviderAlreadyRegistered.RFormat(name)) { }
	} // DWCoreSsoProviderAlreadyRegistered
	
	[global::System.Serializable]
	public class DWCoreSsoProviderNotSaved : DWCoreException {
		public DWCoreSsoProviderNotSaved(string name)
			: base(typeof(DWCoreSsoProviderNotSaved), 1711, Strings_Exceptions.Exp_DWCoreSsoProviderNotSaved.RFormat(name)) { }
		
		public DWCoreSsoProviderNotSaved(string name, Exception inner)
			: base(typeof(DWCoreSsoProviderNotSaved), 1711, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotSaved.RFormat(name)) { }
	} // DWCoreSsoProviderNotSaved
	
	/// <summary>
	/// Code 1712. Both names are inserted into the resource text, first then second.
	/// </summary>
	[global::System.Serializable]
	public class DWCoreSsoProviderRegisterDifferentTypes : DWCoreException {
		public DWCoreSsoProviderRegisterDifferentTypes(string firstName, string secondName)
			: base(typeof(DWCoreSsoProviderRegisterDifferentTypes), 1712, Strings_Exceptions.Exp_DWCoreSsoProviderRegisterDiferentType.RFormat(firstName, secondName)) { }
	} // class DWCoreSsoProviderRegisterDifferentTypes
	
	/// <summary>
	/// Code 1713. Its only constructor requires an inner exception.
	/// </summary>
	[global::System.Serializable]
	public class DWCoreSsoProviderNotValidAuthentication : DWCoreException {
		public DWCoreSsoProviderNotValidAuthentication(Exception inner)
			: base(typeof(DWCoreSsoProviderNotValidAuthentication), 1713, inner, Strings_Exceptions.Exp_DWCoreSsoProviderNotValidAuthentication) { }
	} // class DWCoreSsoProviderNotValidAuthentication
	#endregion
	
	#endregion
}

namespace AlnoLix.Replication {
    using System.Data;
    using System.Data.SqlClient;
    using AlnoLix.ServerAPI.Provider;
    using System;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Tools;
    using System.Collections;
    using AlnoLix.Resource;

    /// <summary>
    /// Implementation of <see cref="AlnoLix.ServerAPI.Provider.IReplicationConnect"/> interface for SQL Server database.
    /// </summary>
    public class SqlReplicationConnect : IReplicationConnect, IDatabaseProtocol, IDatabaseCreateExtended, IDisposable {
        /// <summary>
        /// Replaces the #NOLOCKHINT# placeholder in the GetCommandTimeout query, so the settings
        /// row is read with a NOLOCK table hint and does not wait on locks held by other sessions.
        /// </summary>
        private const string NoLockHint =  " with(NOLOCK) ";
        /// <summary>
        /// Null means not initialized. Init clears it again when opening fails, and IsValid,
        /// InTransaction and most members test it.
        /// </summary>
        private SqlConnection m_Connection;
        /// <summary>
        /// Set only between BeginTransaction and CommitTransaction or RollbackTransaction. Commands
        /// created in that window are attached to it, because SQL Server refuses commands on a
        /// connection with a pending transaction unless they carry it.
        /// </summary>
        private SqlTransaction m_Transaction;
		/// <summary>
		/// Allows one reopen-and-retry in GetCommandTimeout. It is never reset, so across the
		/// lifetime of the object only the first dropped connection is retried.
		/// </summary>
		private int _getCommandTimeoutRecursionCheck = 0;
        
        #region constructor
        /// <summary>
        /// Does nothing; the object is unusable until one of the Init overloads succeeds.
        /// </summary>
        public SqlReplicationConnect(){
            
        }

        #endregion

        #region methods

        /// <summary>
        /// Inicialializes database connection.
        /// </summary>
        /// <param name="connectString">Connecting string.</param>
        public void Init(string connectString) {
            try {
                // The string is rebuilt through DWCoreSqlConnectionStringBuilder and its
                // ToString(true) before use, so the stored connection is opened with that form
                // rather than the raw input.
                connectString = new AlnoLix.ServerLibrary.DWCoreSqlConnectionStringBuilder(connectString).ToString(true);
                m_Connection = new SqlConnection(connectString);
                m_Connection.Open();
            } finally {
                // Runs whether Open succeeded or threw. A connection left unopened is dropped so
                // IsValid reports false, while any exception from Open still reaches the caller.
                if (m_Connection != null && (m_Connection.State & ConnectionState.Open) != ConnectionState.Open) {
                    m_Connection = null;
                }
            }
        }

        /// <summary>
        /// Inicializes database connection.
        /// </summary>
        /// <param name="conn"><see cref="IDbConnection"/></param>
        public void Init(IDbConnection conn) {
            // Requires exactly SqlConnection and throws before any state changes. A null argument
            // fails here on GetType.
            if (conn.GetType() != typeof(SqlConnection)) {
                throw new InvalidConnectionTypeException();
            }
            try {
                m_Connection = (SqlConnection)conn;
                // A connection that is already open is adopted as is. Either way this object now
                // owns it, and Dispose will close and dispose the caller's connection.
                if ((m_Connection.State & ConnectionState.Open) != ConnectionState.Open) {
                    m_Connection.Open();
                }
            } finally {
                // Same cleanup as the string overload: if the connection did not end up open, the
                // field is cleared so the instance stays uninitialized.
                if ((m_Connection.State & ConnectionState.Open) != ConnectionState.Open) {
                    m_Connection = null;
                }
            }
        }

        /// <summary>
        /// Answer if this instantiation is valid.
        /// </summary>
        public bool IsValid {
            get {
                // Reflects only whether a connection was stored by Init; the connection's current
                // state is not checked again.
                return m_Connection == null ? false : true;
            }
        }

        /// <summary>
        /// Allow write identity field.
        /// </summary>
        /// <param name="tableName">Name of table.</param>
        public void AllowIdentityInsert(string tableName) {
			// Table names ending in an uppercase X or Y are skipped entirely, without even the
			// initialization check, so calling this for them has no effect.
			if (!(tableName.EndsWith("X") || tableName.EndsWith("Y"))) {
				if (m_Connection == null) {
					throw new ReplicationConnectNotInitializedException();
				}
				using (IDbCommand command = this.m_Connection.CreateCommand()) {
					if (this.InTransaction) {
						command.Transaction = this.m_Transaction;
					}
					command.CommandTimeout = this.GetCommandTimeout();
					// The table name goes into the SQL text unquoted, so callers must pass a valid
					// identifier. SQL Server allows IDENTITY_INSERT ON for one table per session
					// at a time, so pair this call with DisallowIdentityInsert before switching
					// tables.
					command.CommandText = "SET IDENTITY_INSERT " + tableName + " ON";
					command.ExecuteNonQuery();
				}
			}
        }

        /// <summary>
        /// Returns connection.
        /// </summary>
        public IDbConnection Connection {
            // Throws instead of returning null, so callers never receive an unusable connection.
            get { 
                ///Find out if connection is valid
                if (m_Connection == null) {
                    throw new ReplicationConnectNotInitializedException();
                }
                return this.m_Connection; 
            }
        }

        /// <summary>
        /// Creates command.
        /// </summary>
        /// <returns><see cref="IDbCommand"/></returns>
        public IDbCommand CreateCommand() {
            ///Find out if connection is valid
            if (m_Connection == null) {
                throw new ReplicationConnectNotInitializedException();
            }
            // Callers get a command already carrying the cached timeout and the open transaction,
            // if there is one. On the first call per instance, GetCommandTimeout runs its settings
            // query before the command is returned.
            SqlCommand result = this.m_Connection.CreateCommand();
            result.CommandTimeout = this.GetCommandTimeout();
            if (this.InTransaction) {
                result.Transaction = this.m_Transaction;
            }
            return result;
        }

        /// <summary>
        /// DisallowIdentityInsert.
        /// </summary>
        /// <param name="tableName">Name of table.</param>
        public void DisallowIdentityInsert(string tableName) {
			// Mirrors AllowIdentityInsert, including skipping names that end in X or Y, so both
			// calls treat the same tables alike.
			if (!(tableName.EndsWith("X") || tableName.EndsWith("Y"))) {
				if (m_Connection == null) {
					throw new ReplicationConnectNotInitializedException();
				}
				using (IDbCommand command = this.m_Connection.CreateCommand()) {
					if (this.InTransaction) {
						command.Transaction = this.m_Transaction;
					}
					command.CommandTimeout = this.GetCommandTimeout();
					command.CommandText = "SET IDENTITY_INSERT " + tableName + " OFF";
					command.ExecuteNonQuery();
				}
			}
        }

        /// <summary>
        /// Returns command builder.
        /// </summary>
        /// <returns><see cref="ICommandBuilderProxy"/></returns>
        public ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter) {
            ///Find out if connection is valid
            if (m_Connection == null) {
                throw new ReplicationConnectNotInitializedException();
            }
            ///Find out if adapter type is valid
            if (handledAdapter.UnderlyingObject.GetType() != typeof(SqlDataAdapter)) {
                throw new InvalidDataAdapterTypeException();
            }
            // The builder attaches to the adapter, so the adapter's insert, update and delete
            // commands come from its select statement.
            return new SqlCommandBuilderProxy((SqlDataAdapter)handledAdapter.UnderlyingObject);
        }

        /// <summary>
        /// Return database provider type.
        /// </summary>
        public DatabaseProviderType Type {
            get { 
                ///Find out if connection is valid
                if (m_Connection == null) {
                    throw new ReplicationConnectNotInitializedException();
                }
                // Reports SqlServer2000 whatever the actual server version is.
                return DatabaseProviderType.SqlServer2000;
            }
        }

        /// <summary>
        /// Returns data adapter.
        /// </summary>
        /// <returns><see cref="IDataAdapterProxy"/></returns>
        public IDataAdapterProxy GetDataAdapter(string selectCommand) {
            ///Find out if connection is valid
            if (m_Connection == null) {
                throw new ReplicationConnectNotInitializedException();
            }
            // The transaction open right now is captured at construction, and a transaction begun
            // later is not picked up by this adapter. Its select command keeps the provider's
            // default timeout instead of GetCommandTimeout.
            return new SqlDataAdapterProxy(selectCommand, this.m_Connection, this.m_Transaction);
        }

        /// <summary>
        /// SQL Server needs no sequence maintenance here, so the method only checks initialization.
        /// </summary>
        public void UpdateSequences() {
            ///Find out if connection is valid
            if (m_Connection == null) {
                throw new ReplicationConnectNotInitializedException();
            }
            return;
        }

        /// <summary>
        /// Always reports that no row ID is available before insert, leaves id untouched and skips
        /// the initialization check.
        /// </summary>
        public bool GetPostRowID(string tableName, ref long id) {
            return false;
        }

        public bool GetPastRowID(ref long id) {
            ///Find out if connection is valid
            if (m_Connection == null) {
                throw new ReplicationConnectNotInitializedException();
            }
            using (IDbCommand cmd = this.m_Connection.CreateCommand()) {
                if (InTransaction) {
                    cmd.Transaction = this.m_Transaction;
                }
                cmd.CommandTimeout = this.GetCommandTimeout();
                // @@Identity returns the last identity value created in this session on any table,
                // including values created by triggers. When nothing was generated it yields
                // DBNull, and the method returns false.
                cmd.CommandText = "SELECT @@Identity";
                object obj = cmd.ExecuteScalar();
                if (obj is DBNull) {
                    return false;
                }
                // If the value cannot be converted to long, the method returns false and id keeps
                // the caller's value.
                try {
                    id = Convert.ToInt64(obj);
                } catch (Exception) {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// -1 means the setting has not been read yet; any value of 0 or more is cached and
        /// returned without a query.
        /// </summary>
        private int _commandTimeout = -1;

        /// <summary>
        /// The first call reads sObjSetting.Value for a fixed ID and parses it as an integer, for
        /// example "120" gives 120. If the row is missing, ExecuteScalar returns null and the value
        /// stays -1, which is then raised to 0; "-5" also becomes 0. For SqlCommand, a timeout of 0
        /// means wait without limit.
        /// </summary>
        public int GetCommandTimeout() {
            if (_commandTimeout < 0) {
                try {
                    string commandText = "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
                    commandText = commandText.Replace("#NOLOCKHINT#", NoLockHint);
                    using (SqlCommand command = new SqlCommand(commandText, m_Connection)) {
                        if (this.m_Transaction != null) {
                            command.Transaction = this.m_Transaction;
                        }
                        object objResult = command.ExecuteScalar();
                        if (objResult != null) {
                            // The Value column must come back as text. A non-string result, or
                            // text that Convert.ToInt32 cannot parse, lands in the generic catch
                            // and surfaces as DWCoreException.
                            string strValue = (string)objResult;
                            this._commandTimeout = Convert.ToInt32(strValue);
                        }
                        if (this._commandTimeout < 0) {
                            this._commandTimeout = 0;
                        }
                    }
                } catch (System.Data.SqlClient.SqlException ex) {
                    // For SQL errors 4 and 233, if the connection has closed and no retry has
                    // happened yet, the connection is reopened and the method calls itself once.
                    // Any other SqlException is swallowed: the cache stays at -1, that value is
                    // returned, and the next call queries again.
                    if (ex.Number == 4 || ex.Number == 233) {
                        if (this.m_Connection.State == ConnectionState.Closed && this._getCommandTimeoutRecursionCheck == 0) {
                            this._getCommandTimeoutRecursionCheck++;
                            this.m_Connection.Open();
                            return this.GetCommandTimeout();
                        }
                    }
                } catch (Exception ex) {
                    // Errors other than SqlException are rethrown wrapped in DWCoreException with
                    // the same message.
                    DWCoreException newEx = new DWCoreException(ex.Message, ex);
                    throw newEx;
                }
            }
            return _commandTimeout;
        }

        /// <summary>
        /// Creates an extended property on record in sObjectExtProp table and all extensions.
        /// </summary>
        /// <param name="ObjectTypeID">ID of object</param>
        /// <param name="ColumnName">Column name</param>
        /// <param name="DataTypeName">Data type name</param>
        /// <param name="PropertyName">Name of prooperty</param>
        /// <param name="Description">Description</param>
        public void CreateExtendedProperty(Guid ObjectTypeID
            , string ColumnName
            , string DataTypeName
            , string PropertyName
            , string Description) {

            // A null Description becomes an empty string, matching the null handling the other
            // text parameters get below.
            string description = string.Empty;
            if (Description != null) {
                description = Description;
            }
            // The command is parameterized and the ObjectTypeID is sent as its string form. No
            // CommandTimeout is set, so the provider default applies.
            SqlCommand cmd = new SqlCommand("EXEC sfCreateExtProp @ObjectTypeID, @ColumnName, @DataTypeName, @PropertyName, @Description", this.m_Connection);
            cmd.Parameters.AddWithValue("@ObjectTypeID", ObjectTypeID.ToString());
            cmd.Parameters.AddWithValue("@ColumnName", ColumnName ?? string.Empty);
            cmd.Parameters.AddWithValue("@DataTypeName", DataTypeName ?? string.Empty);
            cmd.Parameters.AddWithValue("@PropertyName", PropertyName ?? string.Empty);
            cmd.Parameters.AddWithValue("@Description", description);
            if (this.m_Transaction != null) {
                cmd.Transaction = this.m_Transaction;
            }
            // SqlException is rethrown as DWCoreDatabaseException and anything else as
            // DWCoreException. The finally block disposes the command on every path.
            try {
                cmd.ExecuteNonQuery();
            } catch (SqlException ex) {
                DWCoreDatabaseException newEx = new DWCoreDatabaseException(ex);
                throw newEx;
            } catch (Exception ex) {
                DWCoreException newEx = new DWCoreException(ex.Message, ex);
                throw newEx;
            } finally {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Drops an extended property on record in sObjectExtProp table and all extensions.
        /// </summary>
        /// <param name="ObjectExtPropID">ID of object extension property</param>
        public void DropExtendedProperty(Guid ObjectExtPropID) {
            // The ID is placed inside a quoted literal after the procedure name and run as a text
            // batch. The default Guid format produces only hex digits and hyphens, so the literal
            // is always well formed.
            SqlCommand cmd = new SqlCommand("sfDropExtProp '" + ObjectExtPropID.ToString() + "'", this.m_Connection);
            if (this.m_Transaction != null) {
                cmd.Transaction = this.m_Transaction;
            }
            try {
                cmd.ExecuteNonQuery();
            } catch (SqlException ex) {
                DWCoreDatabaseException newEx = new DWCoreDatabaseException(ex);
                throw newEx;
            } catch (Exception ex) {
                DWCoreException newEx = new DWCoreException(ex.Message, ex);
                throw newEx;
            } finally {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Adds protocol record about administration job.
        /// </summary>
        /// <param name="UserName">User name</param>
        /// <param name="Action">Action name</param>
        /// <param name="Module">Module name</param>
        /// <param name="Status">Status name</param>
        public void ProtocolAdministrationAction(string UserName, string Action, string Module, string Status) {
            // A null or empty Status is stored as database NULL, while the other text values fall
            // back to empty strings.
            object outStatus = DBNull.Value;
            if (Status != null && Status.Length > 0) {
                outStatus = Status;
            }
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            // The INSERT lists no columns, so the values must follow sProtocol's column order: ID,
            // Action, Module, UserName, Date, Status.
            sql.Append("INSERT INTO sProtocol VALUES(@ID,@Action,@Module,@UserName,@Date,@Status)");
            SqlCommand cmd = new SqlCommand(sql.ToString(), this.m_Connection);
            // Each protocol record gets a new GUID, sent as an uppercase string.
            cmd.Parameters.AddWithValue("@ID", Guid.NewGuid().ToString().ToUpper());
            cmd.Parameters.AddWithValue("@Action", Action ?? string.Empty);
            cmd.Parameters.AddWithValue("@Module", Module ?? string.Empty);
            cmd.Parameters.AddWithValue("@UserName", UserName ?? string.Empty);
            // The local time is sent as text with a 24-hour clock rather than as a DateTime
            // parameter. The format runs under the current culture.
            cmd.Parameters.AddWithValue("@Date", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            cmd.Parameters.AddWithValue("@Status", outStatus);
            if (this.m_Transaction != null) {
                cmd.Transaction = this.m_Transaction;
            }
            // Failures to write the record are ignored, so logging a protocol entry never
            // interrupts the caller. The command is still disposed.
            try {
                cmd.ExecuteNonQuery();
            } catch (SqlException) {
                //nevadi
            } catch (Exception) {
                //nevadi
            } finally {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Begins transaction.
        /// </summary>
        public void BeginTransaction() {
            // There is no nesting: a second call while a transaction is open does nothing, and an
            // uninitialized instance never starts one.
            if (m_Transaction == null && this.IsValid) {
                m_Transaction = m_Connection.BeginTransaction();
            }
        }

        /// <summary>
        /// Comits transaction.
        /// </summary>
        public void CommitTransaction() {
            // The field is cleared only after Commit returns. If Commit throws, the transaction
            // stays referenced and InTransaction stays true.
            if (m_Transaction != null && this.IsValid) {
                m_Transaction.Commit();
                m_Transaction = null;
            }
        }

        /// <summary>
        /// Rollbacks transaction.
        /// </summary>
        public void RollbackTransaction() {
            // Like CommitTransaction, the reference is dropped only after Rollback succeeds.
            // Calling it with no transaction open does nothing.
            if (m_Transaction != null && this.IsValid) {
                m_Transaction.Rollback();
                m_Transaction = null;
            }
        }

        /// <summary>
        /// Answers if transaction is running.
        /// </summary>
        public bool InTransaction {
            get {
                // Needs both a stored transaction and a stored connection, so CreateCommand and
                // the identity helpers skip the transaction when either is missing.
                return (this.m_Transaction != null && this.IsValid);
            }
        }

        /// <summary>
        /// Disposes connection.
        /// </summary>
        public void Dispose() {
            // The transaction is disposed without a commit, which makes SqlTransaction roll back
            // pending work. The connection is then closed and disposed, including a connection
            // that was handed to Init from outside.
            if (m_Transaction != null) {
                m_Transaction.Dispose();
                m_Transaction = null;
            }
            if (m_Connection != null) {
                m_Connection.Close();
                m_Connection.Dispose();
                m_Connection = null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Wraps a SqlDataAdapter behind IDataAdapterProxy and the ADO.NET adapter interfaces. Most
    /// members delegate straight to the wrapped adapter, and UnderlyingObject exposes it so
    /// GetCommandBuilder can attach a builder.
    /// </summary>
    internal class SqlDataAdapterProxy : IDataAdapterProxy, IDbDataAdapter, IDataAdapter, IDisposable {

        private SqlDataAdapter m_Adapter;
        
        public SqlDataAdapterProxy(string selectCommand, SqlConnection connect, SqlTransaction transaction) {
            // The select command is bound to the owning connection and to the transaction passed
            // in, which may be null.
            SqlCommand command = new SqlCommand(selectCommand, connect, transaction);
            m_Adapter = new SqlDataAdapter(command);            
        }

        public void Fill(DataSet data, string tableName) {
            m_Adapter.Fill(data, tableName);
        }

        public void Fill(System.Data.DataTable data) {
            m_Adapter.Fill(data);
        }

        public bool AcceptChangesDuringFill {
            get {
                return m_Adapter.AcceptChangesDuringFill;
            }
            set {
                m_Adapter.AcceptChangesDuringFill = value;
            }
        }

        public int Update(DataSet data, string tableName) {
            return m_Adapter.Update(data, tableName);
        }

        /// <summary>
        /// Duplicate-key error 2627 is turned into a return value of 0 with the flag set, and every
        /// other SqlException propagates. The 0 does not count rows the adapter may have written
        /// before the error.
        /// </summary>
        public int Update(DataSet data, string tableName, out bool wasUniqueConstraintExThrown) {
            wasUniqueConstraintExThrown = false;
            try {
                return this.Update(data, tableName);
            } catch (SqlException sqlEx) {
                if (sqlEx.Number == 2627) { //Cannot insert duplicate key
                    wasUniqueConstraintExThrown = true;
                    return 0;
                } else {
                    throw sqlEx;
                }
            }
        }

        public object UnderlyingObject {
            get { return m_Adapter; }
        }

        
        /// <summary>
        /// Each key whose value is the type name "System.Byte[]" has its insert parameter switched
        /// to SqlDbType.Image. InsertCommand must already be set, for example by a command builder,
        /// and hold a parameter named by each such key; keys and values must be strings.
        /// </summary>
        public void SetParameterTypes(Hashtable paramTypes) {
            foreach (string key in paramTypes.Keys) {
                if ((string)paramTypes[key] == "System.Byte[]") {
                    ((SqlCommand)InsertCommand).Parameters[key].SqlDbType = SqlDbType.Image;
                }
            }
        }

        /// <summary>
        /// Together with TrailingFieldDelimiter, gives callers SQL Server's bracket quoting for
        /// column and table names, e.g. [Name].
        /// </summary>
        public string LeadingFieldDelimiter {
            get {
                return "[";
            }
        }

        public string TrailingFieldDelimiter {
            get {
                return "]";
            }
        }

        /// <summary>
        /// The setter assigns through the IDbDataAdapter interface because SqlDataAdapter's own
        /// property is typed SqlCommand, so an IDbCommand can be passed without a cast here. The
        /// other command properties follow the same pattern.
        /// </summary>
        public IDbCommand UpdateCommand {
            get {
                return m_Adapter.UpdateCommand;
            }
            set {
                ((IDbDataAdapter)m_Adapter).UpdateCommand = value;
            }
        }

        public IDbCommand SelectCommand {
            get {
                return m_Adapter.SelectCommand;
            }
            set {
                ((IDbDataAdapter)m_Adapter).SelectCommand = value;
            }
        }

        public IDbCommand DeleteCommand {
            get {
                return m_Adapter.DeleteCommand;
            }
            set {
                ((IDbDataAdapter)m_Adapter).DeleteCommand = value;
            }
        }

        public IDbCommand InsertCommand {
            get {
                return m_Adapter.InsertCommand;
            }
            set {
                ((IDbDataAdapter)m_Adapter).InsertCommand = value;
            }
        }

        /// <summary>
        /// Explicit interface implementation that fills every table the adapter returns and passes
        /// back the row count.
        /// </summary>
        int System.Data.IDataAdapter.Fill(System.Data.DataSet dataSet) {
            return m_Adapter.Fill(dataSet);
        }

        public ITableMappingCollection TableMappings {
            get {
                return m_Adapter.TableMappings;
            }
        }

        public MissingSchemaAction MissingSchemaAction {
            get {
                return m_Adapter.MissingSchemaAction;
            }
            set {
                m_Adapter.MissingSchemaAction = value;
            }
        }

        public MissingMappingAction MissingMappingAction {
            get {
                return m_Adapter.MissingMappingAction;
            }
            set {
                m_Adapter.MissingMappingAction = value;
            }
        }

        public IDataParameter[] GetFillParameters() {
            return m_Adapter.GetFillParameters();
        }

        public System.Data.DataTable[] FillSchema(System.Data.DataSet dataSet, System.Data.SchemaType schemaType) {
            return m_Adapter.FillSchema(dataSet, schemaType);
        }

        /// <summary>
        /// Explicit interface implementation that saves changes from the whole DataSet, not just
        /// one named table.
        /// </summary>
        int System.Data.IDataAdapter.Update(System.Data.DataSet dataSet) {
            return m_Adapter.Update(dataSet);
        }


		/// <summary>
		/// Disposes only the adapter; the connection it uses stays owned by SqlReplicationConnect.
		/// </summary>
		public void Dispose() {
			m_Adapter.Dispose();
		}
    }//class

    /// <summary>
    /// Holds a SqlCommandBuilder tied to one adapter, which generates that adapter's insert, update
    /// and delete commands from its select. RefreshSchema makes the builder regenerate them after
    /// the select changes.
    /// </summary>
    internal class SqlCommandBuilderProxy : ICommandBuilderProxy, IDisposable {
        private SqlCommandBuilder m_CommandBuilder;     

        public SqlCommandBuilderProxy(SqlDataAdapter adapter){
            m_CommandBuilder = new SqlCommandBuilder(adapter);
        }

        public void RefreshSchema() {
            m_CommandBuilder.RefreshSchema();
        }

		public void Dispose() {
			m_CommandBuilder.Dispose();
		}
    }
}
