using System;
using System.Data;
using System.Data.SqlClient;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Connector;

namespace ZalneZa.Repository.SqlServer
{
    /// <summary>
    /// SQL Server database connect object for Replication Operations.
    /// </summary>
    internal sealed class SqlReplicationConnect : ReplicationConnectionBase, IReplicationConnect
    {
        /// <summary>
        /// Create SQL Server Connect object.
        /// </summary>
        /// <param name="databaseConnector">Passed connector.</param>
        /// <param name="connectionLock">Connection lock.</param>
        public SqlReplicationConnect(DatabaseConnector databaseConnector, IDisposable connectionLock)
            : base(databaseConnector, connectionLock)
        {
        }

        /// <summary>
        /// Allow adding new identities.
        /// </summary>
        /// <param name="tableName">Table Name to allow.</param>
        public void AllowIdentityInsert(string tableName)
        {
            // Tables whose names end in X or Y are skipped and never get IDENTITY_INSERT switched
            // on; the name is put into the SQL as given.
            if (!tableName.EndsWith("X") && !tableName.EndsWith("Y"))
            {
                using (DatabaseCommand command = CreateCommand(string.Concat("SET IDENTITY_INSERT ", tableName, " ON"), CommandType.Text))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Disallow new identity adding.
        /// </summary>
        /// <param name="tableName">Table Name to disallow.</param>
        public void DisallowIdentityInsert(string tableName)
        {
            // Must skip the same names as AllowIdentityInsert so every ON is paired with an OFF;
            // SQL Server lets only one table per session have IDENTITY_INSERT on.
            if (!tableName.EndsWith("X") && !tableName.EndsWith("Y"))
            {
                using (DatabaseCommand command = CreateCommand(string.Concat("SET IDENTITY_INSERT ", tableName, " OFF"), CommandType.Text))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates a new DataAdapter type class dependet on database. 
        /// This class is the basis for CommandBuilder and makes DataAdapter with new commands.
        /// In SQLServer CommandBuilder and DataAdapter are already depended, so there is no need for CommandBuilder.
        /// </summary>
        /// <param name="handledAdapter">DataAdapterProxy</param>
        /// <returns>Proper CommandBuilder type class.</returns>
        public ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter)
        {
            // An exact type check, so a subclass of SqlDataAdapter is rejected as well.
            if (handledAdapter.UnderlyingObject.GetType() != typeof(SqlDataAdapter))
            {
                throw new ReplicationInvalidDataAdapterTypeException(GetType());
            }

            return new SqlCommandBuilderProxy((SqlDataAdapter)handledAdapter.UnderlyingObject);
        }

        /// <summary>
        /// Returns a Database Protocol for this Replication.
        /// </summary>
        public ProviderType Type
        {
            get { return ProviderType.SqlServer; }
        }

        /// <summary>
        /// Returns proxy of SqlDataAdapter.
        /// </summary>
        /// <param name="selectCommand">Command to select.</param>
        /// <returns>Proxy of SqlDataAdapter.</returns>
        public IDataAdapterProxy GetDataAdapter(string selectCommand)
        {
            // When the connector's connection or transaction is not the SqlClient type, the as
            // cast passes null instead of failing.
            return new SqlDataAdapterProxy(selectCommand, Connector.Connection as SqlConnection, Connector.Transaction as SqlTransaction, GetCommandTimeout());
        }

        /// <summary>
        /// Begins a transaction on database.
        /// </summary>
        void IReplicationConnect.BeginTransaction()
        {
            BeginTransaction();
        }

        /// <summary>
        /// Updates all sequences.
        /// </summary>
        public void UpdateSequences()
        {
        }

        /// <summary>
        /// Commits the previously begun transaction on database.
        /// </summary>
        void IReplicationConnect.CommitTransaction()
        {
            CommitTransaction();
        }

        /// <summary>
        /// Rollback the previously begun transaction on database.
        /// </summary>
        void IReplicationConnect.RollbackTransaction()
        {
            RollbackTransaction();
        }

        /// <summary>
        /// Start SAuditEx audit import.
        /// </summary>
        /// <returns>Last used id number.</returns>
        public long StartAuditExStartImport()
        {
            long maxId;
            // COALESCE turns an empty table into 0, so the reseed below still gets a number.
            using (DatabaseCommand command = CreateCommand("SELECT COALESCE(MAX(IDAuditEx), 0) FROM sAuditEx", CommandType.Text))
            {
                maxId = Convert.ToInt64(command.ExecuteScalar());
            }
            // Reseeding to the current maximum makes the next identity follow the highest existing
            // row; for example, max 120 with increment 1 gives 121.
            using (DatabaseCommand command = CreateCommand(string.Format("DBCC CHECKIDENT ('sAuditEx', RESEED, {0})", maxId), CommandType.Text))
            {
                command.ExecuteNonQuery();
                return maxId;
            }
        }

        /// <summary>
        /// End SAuditEx audit import.
        /// </summary>
        /// <param name="lastId">Last used id number.</param>
        public void EndAuditExImport(long lastId)
        {
            // Moves the identity seed to the given id, so later inserts continue after the
            // imported rows.
            using (DatabaseCommand command = CreateCommand(string.Format("DBCC CHECKIDENT ('sAuditEx', RESEED, {0})", lastId), CommandType.Text))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Get next auditEx row id value.
        /// </summary>
        /// <param name="lastId">Last used id number.</param>
        public long GetNextAuditExRowId(long lastId)
        {
            using (DatabaseCommand command = CreateCommand("SELECT IDENT_INCR('sAuditEx')", CommandType.Text))
            {
                // Example: lastId 120 and increment 1 give 121; an increment of 10 gives 130.
                return lastId + Convert.ToInt64(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Get row id before row post.
        /// </summary>
        /// <param name="tableName">The table name.</param>
        /// <returns>Id numer.</returns>
        public long GetPostRowId(string tableName)
        {
            // Single quotes are doubled because the name sits in a SQL string literal; for
            // example, O'Data becomes O''Data.
            var quotedName = tableName == null ? null : tableName.Replace("'", "''");
            // IDENT_CURRENT returns NULL for an unknown table, which makes Convert throw on
            // DBNull.
            using (DatabaseCommand command = CreateCommand(string.Format("SELECT IDENT_CURRENT('{0}') + IDENT_INCR('{0}')", quotedName), CommandType.Text))
            {
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Get row id after row post.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <returns>True if operation is a success.</returns>
        public bool GetPastRowId(ref long id)
        {
            // @@IDENTITY is scoped to the session, so it sees the earlier insert made in another
            // batch; NULL means no identity was generated and is reported as false.
            using (DatabaseCommand command = CreateCommand("select @@IDENTITY", CommandType.Text))
            {
                var value = command.ExecuteScalar();
                if (value is DBNull)
                {
                    return false;
                }

                try
                {
                    id = Convert.ToInt64(value);
                }
                catch (Exception)
                {
                    // id is left unchanged whenever false is returned.
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Create non null value with data type.
        /// </summary>
        /// <param name="dataType">Data type.</param>
        /// <param name="isNullable">Is nullable.</param>
        /// <returns>Not null value.</returns>
        public object GetDefaultValue(Type dataType, bool isNullable)
        {
            if (isNullable)
            {
                // Any nullable column gets DBNull, whatever its type.
                return DBNull.Value;
            }

            if (dataType == typeof(Guid))
            {
                return Guid.NewGuid();
            }
            if (dataType == typeof(bool))
            {
                return false;
            }
            if (dataType == typeof(string))
            {
                return string.Empty;
            }
            if (dataType == typeof(short) || dataType == typeof(int) || dataType == typeof(long))
            {
                // A boxed Int32 is returned for short and long too, and for decimal below; callers
                // that need the exact column type have to convert it.
                return 0;
            }
            if (dataType == typeof(decimal))
            {
                return 0;
            }
            if (dataType == typeof(float) || dataType == typeof(double))
            {
                // A boxed double is returned for float as well.
                return 0.0;
            }
            if (dataType == typeof(DateTime))
            {
                // Local time, not UTC.
                return DateTime.Now;
            }

            // Types not listed here, such as byte arrays, are rejected.
            throw new RepositoryException(GetType(), "Cannot get default value for '{0}' data type.", dataType);
        }

        /// <summary>
        /// Creates a command.
        /// </summary>
        /// <returns>Database command.</returns>
        DatabaseCommand IReplicationConnect.CreateCommand(string command, CommandType type)
        {
            return CreateCommand(command, type);
        }

        /// <summary>
        /// Gets if is there a transaction pending.
        /// </summary>
        bool IReplicationConnect.InTransaction
        {
            get { return InTransaction; }
        }

        #region IDatabaseStructure

        /// <summary>
        /// Store a new event in protocol.
        /// </summary>
        /// <param name="userId">User id of user who executed this action.</param>
        /// <param name="actionGroup">Protocol Action group.</param>
        /// <param name="module">Module where action was executed.</param>
        /// <param name="actionDescription">Protocol Action description.</param>
        public void ProtocolAdministrationAction(ObjectId userId, string actionGroup, string module, string actionDescription)
        {
            //SqlServer does not require any module to be loaded, so we do not have to do anything in this method.
        }

        /// <summary>
        /// Check if database model is no longer current and executes changes in module model.
        /// 
        /// Performs all semantic updates in the database.
        /// When a schema version has been established in the database, call this method to perform any
        /// required semantic changes in the database. This is only applicable to newer databases.
        /// (Versions 11 or later.)
        /// </summary>
        /// <param name="originalVersion">Version in the database.</param>
        /// <param name="projectId">Project Id, because this model is not only global.</param>
        public void PerformSemanticChanges(string originalVersion, ObjectId projectId = null)
        {
            using (var command = CreateCommand("sfSemanticUpdate", CommandType.StoredProcedure))
            {
                command.Parameters.Add(new SqlParameter("@OriginalVersion", SqlDbType.NVarChar, 50) { Direction = ParameterDirection.Input, Value = originalVersion });
                // An empty or null project id is sent as SQL NULL, meaning a global update.
                command.Parameters.Add(new SqlParameter("@Params", SqlDbType.NVarChar, 200) { Direction = ParameterDirection.Input, Value = ObjectId.IsNullOrEmpty(projectId) ? DBNull.Value : projectId.ToString() });
                command.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
