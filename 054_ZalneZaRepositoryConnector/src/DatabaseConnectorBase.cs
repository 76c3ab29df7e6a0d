/*
 * Holds the provider-independent half of a repository connector: one lazily created shared
 * DatabaseConnector guarded by _sync, plus a fresh connector for each transaction. Every query
 * helper ends in Execute, which gets the command timeout (read once from the system settings and
 * cached), logs the statement, runs it on the transaction's or the shared connector and maps
 * provider errors through HandleDbException. Translate applies the same mapping to connection and
 * transaction calls. Subclasses supply query formatting, error mapping and the stored-procedure
 * commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using LogId = ZalneZa.Repository.Common.LogId;

namespace ZalneZa.Repository.Connector
{
    /// <summary>
    /// The provider-neutral part of a repository connector: connection and transaction handling,
    /// command execution with the stored command timeout, the generic stored-procedure calls and
    /// the system settings. A provider supplies its commands and maps its errors.
    /// </summary>
    /// <remarks>
    /// Calls without a transaction share one connection; with keepSingleConnection false it is
    /// closed after each call. Every transaction runs on a connection of its own, so several users
    /// may hold transactions at the same time.
    /// </remarks>
    public abstract class DatabaseConnectorBase : EasyDispose
    {
        /// <summary>
        /// Used only when the stored timeout cannot be read and HandleCommandTimeoutException
        /// supplies neither a value nor an exception.
        /// </summary>
        private const int DefaultCommandTimeout = 30;

        /// <summary>
        /// Guards _connector and the first read of the command timeout. Monitor locks are
        /// reentrant, so Close and ReleaseSharedConnector may lock again inside an already locked
        /// call.
        /// </summary>
        private readonly object _sync = new object();
        private readonly IDatabaseAccessFactory _factory;
        private readonly bool _keepSingleConnection;
        /// <summary>
        /// Created on first use by SharedConnector and set back to null by Close.
        /// </summary>
        private DatabaseConnector _connector;
        /// <summary>
        /// The transaction begun last. It counts as current only when no TransactionProvider is
        /// set, and it is cleared when it ends.
        /// </summary>
        private ConnectorTransaction _transaction;
        /// <summary>
        /// -1 marks the value as not yet read. A successful read stores 0 or more, which is then
        /// reused; the fallback paths in GetCommandTimeout leave -1, so the next command reads
        /// again.
        /// </summary>
        private int _commandTimeout = -1;

        protected DatabaseConnectorBase(string connectionString, ProviderType providerType, bool keepSingleConnection, ITransactionProvider transactionProvider)
        {
            ConnectionString = connectionString;
            ProviderType = providerType;
            TransactionProvider = transactionProvider;
            _keepSingleConnection = keepSingleConnection;
            _factory = DatabaseAccessFactory.GetByProviderType(providerType);
            // GetType() gives the concrete connector type, so log entries name the subclass.
            Log = new ConnectorLog(GetType());
        }

        /// <summary>
        /// Raised by EndTransaction on the ending thread after the transaction's connection has
        /// been disposed. TransactionFailed is raised before the exception is rethrown.
        /// </summary>
        public event EventHandler<TransactionEventArgs> TransactionCommited;
        public event EventHandler<TransactionEventArgs> TransactionRollbacked;
        public event EventHandler<TransactionFailedEventArgs> TransactionFailed;

        #region Connection

        public ProviderType ProviderType { get; private set; }

        /// <summary>
        /// A change affects only connectors created afterwards: the shared one after the next
        /// Close, and every new transaction.
        /// </summary>
        public string ConnectionString { get; set; }

        public ITransactionProvider TransactionProvider { get; set; }

        public bool IsConnected
        {
            // Reflects only the shared connection; transaction connections are not counted.
            get { return _connector != null && _connector.IsConnected; }
        }

        public abstract string NoLocking { get; }

        public abstract DateTime DbDate { get; }

        public abstract string DbName { get; }

        public abstract string ServerName { get; }

        /// <summary>
        /// Opens the shared connection; a failure leaves as the provider raised it, for the
        /// provider's connector to map (wrong login, unknown database, server down).
        /// </summary>
        public virtual void Init()
        {
            lock (_sync)
            {
                // The value is discarded; reading the property is what creates the shared
                // connector. It stays open until Close even with keepSingleConnection false, since
                // nothing here releases it.
                var connector = SharedConnector;
            }
        }

        public bool ReConnect()
        {
            lock (_sync)
            {
                // Drops the current shared connector so that a fresh one is created. Errors then
                // pass through HandleDbException, and the result reports whether the new
                // connection is up.
                Close();
                Translate(() => SharedConnector);
                return IsConnected;
            }
        }

        /// <summary>
        /// Closes the shared connection; open transactions keep their own connections.
        /// </summary>
        public void Close()
        {
            lock (_sync)
            {
                if (_connector != null)
                {
                    _connector.Dispose();
                    _connector = null;
                }
            }
        }

        /// <summary>
        /// Opens a separate connection, which is closed when the replication connection is disposed.
        /// </summary>
        public IReplicationConnect CreateReplicationConnection()
        {
            // Creates a connector of its own, outside _sync. It is passed both as the connection
            // and as the lock object that the replication connection disposes.
            var connector = Translate(() => _factory.CreateConnector(ConnectionString));
            return CreateReplicationConnection(connector, connector);
        }

        protected override void DestroyManagedResources()
        {
            // Only the shared connection is closed; connectors of transactions still open are
            // disposed when those transactions end.
            Close();
            base.DestroyManagedResources();
        }

        #endregion

        #region Transactions

        public IDbTransaction BeginTransaction()
        {
            // Each transaction gets a new connector and never takes _sync, so transactions of
            // different callers do not block each other or the shared connection.
            var connector = Translate(() => _factory.CreateConnector(ConnectionString));
            // The lambda returns the connector only because Translate needs a result.
            Translate(() => { connector.BeginTransaction(); return connector; });
            // Replaces any earlier _transaction. That one keeps working through its own object but
            // is no longer current when no TransactionProvider is set.
            _transaction = new ConnectorTransaction(this, connector);
            return _transaction;
        }

        /// <summary>
        /// The transaction the transaction provider names for the current caller, or without a
        /// provider the one begun last; null runs a command outside any transaction.
        /// </summary>
        protected IDbTransaction CurrentTransaction
        {
            // With a provider set, _transaction is ignored even though BeginTransaction still
            // assigns it.
            get { return TransactionProvider != null ? TransactionProvider.CurrentTransaction : _transaction; }
        }

        private void EndTransaction(ConnectorTransaction transaction, bool commit)
        {
            try
            {
                // Commit or rollback errors leave as HandleDbException mapped them.
                Translate(() =>
                {
                    if (commit)
                        transaction.Connector.CommitTransaction();
                    else
                        transaction.Connector.RollbackTransaction();
                    return transaction;
                });
            }
            catch (Exception ex)
            {
                // The handler is copied first, so a subscriber removed on another thread cannot
                // null the field between the check and the call.
                var failed = TransactionFailed;
                if (failed != null)
                    failed(this, new TransactionFailedEventArgs(transaction, ex));
                // throw keeps the mapped exception and its stack.
                throw;
            }
            finally
            {
                // Runs on success and failure, so the transaction's connector is always disposed.
                // _transaction is cleared only when it is this transaction, so ending an older one
                // leaves a newer one current.
                transaction.Connector.Dispose();
                if (_transaction == transaction)
                    _transaction = null;
            }

            // Reached only on success, since a failure was rethrown above.
            var ended = commit ? TransactionCommited : TransactionRollbacked;
            if (ended != null)
                ended(this, new TransactionEventArgs(transaction));
        }

        #endregion

        #region Repository information and settings

        public DatabaseVersion DatabaseSchemaVersion
        {
            get
            {
                var version = RunSqlScalar(CurrentTransaction, "select Version from sObjStore #NOLOCKHINT# where Name = 'Schema Version'");
                // Null when sObjStore has no such row or the value is NULL, because RunSqlScalar
                // then returns its default.
                return version == null ? null : new DatabaseVersion(version.ToString());
            }
        }

        /// <summary>
        /// The identifier the repository database keeps in its oSetting record.
        /// </summary>
        public ObjectId RepositoryId
        {
            get { return DataConversion.ToObjectId(RunSqlScalar(CurrentTransaction, "select SSOGuid from oSetting #NOLOCKHINT#")); }
        }

        /// <summary>
        /// Fails with UnknownDatabaseStructureException when the database holds no repository
        /// schema version.
        /// </summary>
        public void VerifyRepository()
        {
            DatabaseVersion version;
            try
            {
                // Any error while reading, for example when the table is missing, is logged and
                // replaced by the same exception as a missing version.
                version = DatabaseSchemaVersion;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Repository schema version cannot be read.");
                throw new UnknownDatabaseStructureException(GetType());
            }

            if (version == null)
                throw new UnknownDatabaseStructureException(GetType());
        }

        /// <summary>
        /// Reads the stored command timeout once; while it cannot be read the provider decides.
        /// </summary>
        public int GetCommandTimeout()
        {
            // Read without the lock. After the first successful read no query runs, and an int is
            // written atomically.
            if (_commandTimeout >= 0)
                return _commandTimeout;

            lock (_sync)
            {
                try
                {
                    // Runs directly on the shared connector instead of through Execute, because
                    // Execute calls this method first and would recurse. It also runs outside any
                    // current transaction.
                    var sql = FormatQuery(string.Format(ConnectorConstants.SystemSettingSelectCommand, ConnectorConstants.NoLocking, ConnectorConstants.CommandTimeoutSetting));
                    // The timeout is not yet known here, so this command keeps the provider's own
                    // timeout.
                    using (var command = SharedConnector.CreateCommand(sql))
                    {
                        var value = command.ExecuteScalar();
                        // NULL or no row gives 0, and a negative value is raised to 0: a stored -5
                        // becomes 0, a stored 120 stays 120. A value Convert.ToInt32 cannot read
                        // throws, and the catch below does not take it.
                        _commandTimeout = value == null || value is DBNull ? 0 : Math.Max(0, Convert.ToInt32(value));
                    }
                    return _commandTimeout;
                }
                catch (DatabaseException ex) when (ex.InnerException is DbException)
                {
                    Exception toThrow;
                    // The provider gets the default and decides. A returned value, say 60, serves
                    // this call only, since _commandTimeout is not set on this path.
                    var timeout = HandleCommandTimeoutException(DefaultCommandTimeout, (DbException)ex.InnerException, out toThrow);
                    if (timeout.HasValue)
                        return timeout.Value;
                    if (toThrow != null)
                        throw toThrow;
                    return DefaultCommandTimeout;
                }
                finally
                {
                    // Also runs after a successful read, so with keepSingleConnection false the
                    // shared connection opened for this read is closed again.
                    ReleaseSharedConnector();
                }
            }
        }

        public void SetCommandTimeout(int commandTimeout)
        {
            // Goes through Execute within the current transaction. The cache is updated only when
            // the update did not throw, and a negative value is stored as 0.
            RetrieveNoValue(CurrentTransaction, string.Format(ConnectorConstants.SystemSettingUpdateCommand, commandTimeout, ConnectorConstants.CommandTimeoutSetting));
            _commandTimeout = Math.Max(0, commandTimeout);
        }

        public bool GetAuditActive()
        {
            var sql = string.Format(ConnectorConstants.SystemSettingSelectCommand, ConnectorConstants.NoLocking, ConnectorConstants.AuditSetting);
            return DataConversion.ToBoolean(RunSqlScalar(CurrentTransaction, sql));
        }

        public void SetAuditActive(bool active)
        {
            // The setting is written as the text 1 or 0.
            RetrieveNoValue(CurrentTransaction, string.Format(ConnectorConstants.SystemSettingUpdateCommand, active ? "1" : "0", ConnectorConstants.AuditSetting));
        }

        public int GetAuditEntryCount()
        {
            // NULL or no row becomes 0 through the default value.
            return Convert.ToInt32(RunSqlScalar(CurrentTransaction, "select count(*) from " + ConnectorConstants.AuditTable + " #NOLOCKHINT#", 0));
        }

        #endregion

        #region Plain SQL

        public DataTable RunSql(string sql)
        {
            return RunSql(CurrentTransaction, sql);
        }

        public object RunSqlScalar(string sql)
        {
            return RunSqlScalar(CurrentTransaction, sql);
        }

        public void RunSqlVoid(string sql)
        {
            // Logs the statement and applies FormatQuery.
            RunSqlVoid(sql, true, true);
        }

        public void RunSqlVoid(string sql, bool protocolQuery, bool formatSql)
        {
            RetrieveNoValue(CurrentTransaction, sql, protocolQuery, formatSql);
        }

        /// <summary>
        /// With no values the call binds to RunSqlScalar(string), which skips string.Format. With
        /// values, the placeholders in the SQL become parameters.
        /// </summary>
        public object RunSqlScalar(string sql, params object[] values)
        {
            return RetrieveScalar(CurrentTransaction, CreateParametrizedCommand(sql, values));
        }

        public void RunSqlVoid(string sql, params object[] values)
        {
            RetrieveNoValue(CurrentTransaction, CreateParametrizedCommand(sql, values));
        }

        /// <summary>
        /// A text command whose {0}, {1}, ... become parameter marks bound to the values in order.
        /// </summary>
        private SimpleParameterizedCommand CreateParametrizedCommand(string sql, object[] values)
        {
            // Example: "where Name = {0} and Id = {1}" with two values gets the marks for p0 and
            // p1, then p0 is bound to values[0] and p1 to values[1]. Because string.Format is
            // used, literal braces must be doubled, and a placeholder without a matching value
            // throws FormatException.
            var marks = values.Select((value, i) => (object)_factory.DatabaseGlobals.AddParameterMark("p" + i)).ToArray();
            // FormatQuery runs after the marks are in place, on the finished text.
            var command = CreateParametrizedCommand(string.Format(sql, marks), true);
            for (var i = 0; i < values.Length; i++)
                command.AddParameter("p" + i, values[i]);
            return command;
        }

        protected void RunSqlVoid(IDbTransaction transaction, string sql)
        {
            RetrieveNoValue(transaction, sql);
        }

        protected DataTable RunSql(IDbTransaction transaction, string sql)
        {
            return RetrieveDataTable(transaction, CreateParametrizedCommand(sql, true));
        }

        /// <summary>
        /// The first column of the first row, or defaultValue when the result is empty or NULL.
        /// </summary>
        protected object RunSqlScalar(IDbTransaction transaction, string sql, object defaultValue = null)
        {
            // RetrieveScalar already turns DBNull into null, so no row and a NULL value both give
            // defaultValue.
            return RetrieveScalar(transaction, CreateParametrizedCommand(sql, true)) ?? defaultValue;
        }

        #endregion

        #region Generic stored-procedure calls

        /// <summary>
        /// The first column of every row (ids become ObjectIds); null when no row is returned.
        /// </summary>
        public ArrayList CallSpToScalars(string storProcName, ObjectId userId, ref SpParameter parameter, Func<DataTable, bool> decrypter = null)
        {
            // parameter is passed by ref but not changed here. The decrypter edits the table in
            // place before conversion, and its result is ignored.
            var table = RetrieveDecrypted(GetComplexProcedureCommand(storProcName, userId, parameter), decrypter);
            return DataTableConvertor.ColumnToArrayList(table, 0);
        }

        public List<ArrayList> CallSpToRows(string storProcName, ObjectId userId, ref SpParameter parameter, Func<DataTable, bool> decrypter = null, Func<DataRow, ArrayList> rowConverter = null)
        {
            var table = RetrieveDecrypted(GetComplexProcedureCommand(storProcName, userId, parameter), decrypter);
            // Without a converter, each row becomes an ArrayList through
            // DataTableConvertor.DefaultConvertor.
            return DataTableConvertor.RowsToList(table, rowConverter ?? DataTableConvertor.DefaultConvertor);
        }

        /// <summary>
        /// As CallSpToRows; the total row count is read back into parameter.ObjectTotalCount from the
        /// output parameter, or result column, the provider named in ObjectCountParameterName.
        /// </summary>
        public List<ArrayList> SelectObjectsPage(string storProcName, ObjectId userId, ref SpParameter parameter, Func<DataTable, bool> decrypter = null, Func<DataRow, ArrayList> rowConverter = null)
        {
            object count = null;
            var command = GetComplexProcedureCommand(storProcName, userId, parameter);
            var countName = parameter.ObjectCountParameterName;
            // The output parameter has to be read inside the action, because Run disposes the
            // command right after the action returns.
            var table = Execute(CurrentTransaction, command, true, cmd =>
            {
                var result = cmd.RetrieveTable();
                var output = cmd.Parameters.FirstOrDefault(p => p.ParameterName == countName);
                count = output != null ? output.Value : null;
                return result;
            });

            // As a fallback, when no output value arrived, the first row's column of that name is
            // used. For example, a first row with 250 in that column sets ObjectTotalCount to 250.
            if (count == null && countName != null && table.Columns.Contains(countName) && table.Rows.Count > 0)
                count = table.Rows[0][countName];
            // Without any count, or with NULL, ObjectTotalCount keeps its earlier value.
            if (count != null && !(count is DBNull))
                parameter.ObjectTotalCount = Convert.ToInt32(count);

            // Decrypting comes after the count is read, so the count column is read as the
            // procedure returned it.
            if (decrypter != null)
                decrypter(table);
            return DataTableConvertor.RowsToList(table, rowConverter ?? DataTableConvertor.DefaultConvertor);
        }

        /// <summary>
        /// One dictionary a row, from column name to the value's text.
        /// </summary>
        public List<Dictionary<string, string>> SelectExtendedProperties(string storProcName, ObjectId userId, ref SpParameter parameter)
        {
            var table = RetrieveDataTable(CurrentTransaction, GetComplexProcedureCommand(storProcName, userId, parameter));
            // NULL becomes null. Other values are turned to text by ToString, so numbers and dates
            // follow the current culture.
            return DataTableConvertor.RowsToList(table, row => table.Columns.Cast<DataColumn>()
                .ToDictionary(column => column.ColumnName, column => row[column] is DBNull ? null : row[column].ToString()));
        }

        /// <summary>
        /// The columns of the procedure's blanco select, without rows.
        /// </summary>
        public DataTable RetrieveBlancoTable(string storProcName, ObjectId userId)
        {
            var table = RetrieveDataTable(CurrentTransaction, GetComplexProcedureCommand(storProcName, userId, new SpParameter(StoredProcedureType.SelectBlanco)));
            // Clone copies the columns and constraints but no rows, so the result is empty even if
            // the procedure returned rows.
            return table.Clone();
        }

        public bool IsExtendedPropertyDefined(ObjectId objectTypeId, string propertyName)
        {
            var globals = _factory.DatabaseGlobals;
            var command = CreateParametrizedCommand(string.Format("select count(*) from sObjProp #NOLOCKHINT# where IDObjType = {0} and Name = {1}",
                globals.AddParameterMark("objectType"), globals.AddParameterMark("propertyName")), true);
            command.AddParameter("objectType", objectTypeId.ToString());
            command.AddParameter("propertyName", propertyName);
            // The object type id is compared as text. A NULL or missing count reads as 0, so the
            // result is false.
            return Convert.ToInt32(RetrieveScalar(CurrentTransaction, command) ?? 0) > 0;
        }

        #endregion

        #region Variables and settings

        public List<ArrayList> GetProjectVariableValues(bool userValues, ObjectId projectOrVariableId, ObjectId idAuthObj, ObjectId reportingId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null)
        {
            // Each of these methods builds the provider's command and reads it with RetrieveRows:
            // the decrypter runs first, then the row converter or the default one.
            return RetrieveRows(RetrieveProjectVariableValuesCommand(userValues, projectOrVariableId, idAuthObj, reportingId), rowConverter, decrypter);
        }

        public List<ArrayList> GetReportVariableValues(ObjectId reportOrVariableId, ObjectId idAuthObj, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null)
        {
            return RetrieveRows(RetrieveReportVariableValuesCommand(reportOrVariableId, idAuthObj), rowConverter, decrypter);
        }

        public List<ArrayList> GetModelSettings(bool roleSettings, ObjectId modelId, ObjectId idAuthObj, ObjectId settingId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null)
        {
            return RetrieveRows(RetrieveModelSettingsCommand(roleSettings, modelId, idAuthObj, settingId), rowConverter, decrypter);
        }

        public List<ArrayList> GetDataSourceSettings(ObjectId projectOrDataSourceId, ObjectId idAuthObj, ObjectId modelId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null)
        {
            return RetrieveRows(RetrieveDataSourceSettingsCommand(projectOrDataSourceId, idAuthObj, modelId), rowConverter, decrypter);
        }

        public List<ArrayList> GetContentConnectionSettings(ObjectId projectOrConnectionId, ObjectId idAuthObj, ObjectId modelId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null)
        {
            return RetrieveRows(RetrieveContentConnectionSettingsCommand(projectOrConnectionId, idAuthObj, modelId), rowConverter, decrypter);
        }

        public List<ArrayList> GetStorageAliasSettings(ObjectId projectOrStorageAliasId, ObjectId idAuthObj, ObjectId projectId, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter = null)
        {
            return RetrieveRows(RetrieveStorageAliasSettingsCommand(projectOrStorageAliasId, idAuthObj, projectId), rowConverter, decrypter);
        }

        #endregion

        #region Bulk load

        /// <summary>
        /// Creates the bulk container and adds the main object type, then each joined type in
        /// order; the n-th added type is table Tn of the join conditions.
        /// </summary>
        public ObjectId PrepareBulkLoad(ObjectId userId, string interfaceVersion, string whereClause, BulkLoadSettings bulkLoadSettings)
        {
            var bulkId = CreateBulk(userId, interfaceVersion, whereClause);

            var objectType = bulkLoadSettings.ObjectTypePacket.Unwrap();
            // The main type goes first, with join type Unknown and no condition; with no
            // JoinDefinitions the container holds that type alone.
            AddJoinDefinition(bulkId, objectType.DatabaseId, objectType.MetadataType, bulkLoadSettings.LoadingType, bulkLoadSettings.ReturnType, BulkLoadJoinType.Unknown, null);

            foreach (var join in bulkLoadSettings.JoinDefinitions)
            {
                var joinType = join.ObjectTypePacket.Unwrap();
                AddJoinDefinition(bulkId, joinType.DatabaseId, joinType.MetadataType, join.LoadingType, join.ReturnType, join.JoinType,
                    join.JoinCondition == null ? null : join.JoinCondition.ToString());
            }

            return bulkId;
        }

        #endregion

        #region Command execution for the providers

        protected ConnectorLog Log { get; private set; }

        protected StoredProcedureCommand CreateStoredProcedureCommand(string procedure)
        {
            return _factory.CreateStoredProcedureCommand(procedure);
        }

        /// <summary>
        /// A text command whose values the caller binds with AddParameter.
        /// </summary>
        protected SimpleParameterizedCommand CreateParametrizedCommand(string sql, bool formatSql)
        {
            // With formatSql false, the text reaches the provider exactly as given.
            return _factory.CreateSimpleCommand(formatSql ? FormatQuery(sql) : sql);
        }

        /// <summary>
        /// protocolQuery writes the statement, and its failure, to the log; formatSql applies
        /// FormatQuery to SQL given as text (a command object holds its text already).
        /// </summary>
        protected void RetrieveNoValue(IDbTransaction transaction, string sql, bool protocolQuery = true, bool formatSql = true)
        {
            RetrieveNoValue(transaction, CreateParametrizedCommand(sql, formatSql), protocolQuery);
        }

        protected void RetrieveNoValue(IDbTransaction transaction, CommandBase command, bool protocolQuery = true, bool formatSql = true)
        {
            // The 0 exists only because Execute needs a result type.
            Execute(transaction, command, protocolQuery, cmd => { cmd.ExecuteNonQuery(); return 0; });
        }

        /// <summary>
        /// The first column of the first row; null for no row or NULL.
        /// </summary>
        protected object RetrieveScalar(IDbTransaction transaction, CommandBase command, bool protocolQuery = true, bool formatSql = true)
        {
            var value = Execute(transaction, command, protocolQuery, cmd => cmd.ExecuteScalar());
            // DBNull becomes null here, so callers see a single null for both no row and a NULL
            // value.
            return value is DBNull ? null : value;
        }

        protected object RetrieveScalar(IDbTransaction transaction, string sql, bool protocolQuery = true, bool formatSql = true)
        {
            return RetrieveScalar(transaction, CreateParametrizedCommand(sql, formatSql), protocolQuery);
        }

        protected DataTable RetrieveDataTable(IDbTransaction transaction, CommandBase command, bool protocolQuery = true, bool formatSql = true)
        {
            return Execute(transaction, command, protocolQuery, cmd => cmd.RetrieveTable());
        }

        protected List<T> Retrieve<T>(IDbTransaction transaction, CommandBase command, Func<DataRow, T> converter, bool protocolQuery = true, bool formatSql = true)
        {
            // The whole result is loaded into a DataTable before the converter runs over its rows.
            return DataTableConvertor.RowsToList(RetrieveDataTable(transaction, command, protocolQuery), converter);
        }

        /// <summary>
        /// One table a result set, in the order the command returns them.
        /// </summary>
        protected DataSet RetrieveDataSet(IDbTransaction transaction, CommandBase command)
        {
            return Execute(transaction, command, true, cmd =>
            {
                var result = new DataSet();
                // Reads result sets one by one; the do-while adds a table for the first result set
                // before GotoNextResult is consulted.
                cmd.BeginRead();
                do
                {
                    var table = result.Tables.Add();
                    object[] values;
                    while (cmd.ReadNext(record =>
                    {
                        // Columns come from the first record of each result set, so a result set
                        // without rows yields a table without columns.
                        if (table.Columns.Count == 0)
                            for (var i = 0; i < record.FieldCount; i++)
                                table.Columns.Add(record.GetName(i), record.GetFieldType(i));
                        var row = new object[record.FieldCount];
                        record.GetValues(row);
                        return row;
                    }, out values))
                    {
                        // values holds the array the callback built for this record; a row is
                        // added for each record while ReadNext keeps returning true.
                        table.Rows.Add(values);
                    }
                }
                while (cmd.GotoNextResult());
                cmd.EndRead();
                return result;
            });
        }

        #endregion

        #region Provider part

        /// <summary>
        /// Applied to every text statement built with formatSql true, including those that carry
        /// #NOLOCKHINT#.
        /// </summary>
        protected abstract string FormatQuery(string sql);

        /// <summary>
        /// Maps a provider error to the exception the caller gets.
        /// </summary>
        protected abstract Exception HandleDbException(DbException exception);

        /// <summary>
        /// Decides on an error while the command timeout is read: a value is used as the timeout,
        /// otherwise totThrow is thrown, or without it the default timeout is used.
        /// </summary>
        protected abstract int? HandleCommandTimeoutException(int commandTimeout, DbException exception, out Exception totThrow);

        /// <summary>
        /// Used by all generic procedure calls. SelectObjectsPage then looks for
        /// parameter.ObjectCountParameterName among the command's parameters or the result columns.
        /// </summary>
        protected abstract StoredProcedureCommand GetComplexProcedureCommand(string storedProcedureName, ObjectId userId, SpParameter parameter);

        protected abstract StoredProcedureCommand RetrieveProjectVariableValuesCommand(bool userValues, ObjectId projectOrVariableId, ObjectId idAuthObj, ObjectId reportingId);

        protected abstract StoredProcedureCommand RetrieveReportVariableValuesCommand(ObjectId reportOrVariableId, ObjectId idAuthObj);

        protected abstract StoredProcedureCommand RetrieveModelSettingsCommand(bool roleSettings, ObjectId modelId, ObjectId idAuthObj, ObjectId settingId);

        protected abstract StoredProcedureCommand RetrieveDataSourceSettingsCommand(ObjectId projectOrDataSourceId, ObjectId idAuthObj, ObjectId modelId);

        protected abstract StoredProcedureCommand RetrieveContentConnectionSettingsCommand(ObjectId projectOrConnectionId, ObjectId idAuthObj, ObjectId modelId);

        protected abstract StoredProcedureCommand RetrieveStorageAliasSettingsCommand(ObjectId projectOrStorageAliasId, ObjectId idAuthObj, ObjectId projectId);

        /// <summary>
        /// The public overload passes the same new connector for both arguments.
        /// </summary>
        protected abstract IReplicationConnect CreateReplicationConnection(DatabaseConnector databaseConnector, IDisposable connectionLock);

        protected abstract ObjectId CreateBulk(ObjectId userId, string interfaceVersion, string whereClause);

        protected abstract void AddJoinDefinition(ObjectId bulkId, ObjectId objectTypeId, string objectName, DataLoadingType loadingType, DataReturnType returnType, BulkLoadJoinType joinType, string joinDefinition);

        #endregion

        #region Private helpers

        private DatabaseConnector SharedConnector
        {
            // Created again on first use after each Close; every caller of this property holds
            // _sync.
            get { return _connector ?? (_connector = _factory.CreateConnector(ConnectionString)); }
        }

        private void ReleaseSharedConnector()
        {
            // With keepSingleConnection false, the connection lives for one call only and the next
            // call reconnects.
            if (!_keepSingleConnection)
                Close();
        }

        private List<ArrayList> RetrieveRows(CommandBase command, Func<DataRow, ArrayList> rowConverter, Func<DataTable, bool> decrypter)
        {
            return DataTableConvertor.RowsToList(RetrieveDecrypted(command, decrypter), rowConverter ?? DataTableConvertor.DefaultConvertor);
        }

        private DataTable RetrieveDecrypted(CommandBase command, Func<DataTable, bool> decrypter)
        {
            var table = RetrieveDataTable(CurrentTransaction, command);
            // Edits the table in place; its boolean result is ignored.
            if (decrypter != null)
                decrypter(table);
            return table;
        }

        /// <summary>
        /// Runs the command on the connection of the given transaction, or without one on the
        /// shared connection; provider errors leave through HandleDbException.
        /// </summary>
        private T Execute<T>(IDbTransaction transaction, CommandBase command, bool protocolQuery, Func<DatabaseCommand, T> action)
        {
            // Read before the lock and before a connection is chosen. So the first command of a
            // connector may open the shared connection for the timeout query even when it then
            // runs in a transaction.
            var timeout = GetCommandTimeout();
            var connectorTransaction = transaction as ConnectorTransaction;
            // The statement is logged before it runs, through the command's ToString.
            if (protocolQuery)
                Log.Debug(LogId.SqlCommand, "SQL: {0}", command);

            try
            {
                // Only a ConnectorTransaction brings its own connector; null or any other
                // IDbTransaction runs on the shared connection. Transaction commands take no lock.
                if (connectorTransaction != null)
                    return Run(connectorTransaction.Connector, command, timeout, action);

                // The lock spans the run and the release, so no other thread can close or replace
                // the shared connector in the middle of a command.
                lock (_sync)
                {
                    try
                    {
                        return Run(SharedConnector, command, timeout, action);
                    }
                    finally
                    {
                        ReleaseSharedConnector();
                    }
                }
            }
            catch (DatabaseException ex) when (ex.InnerException is DbException)
            {
                // Only a DatabaseException wrapping a DbException is logged and mapped; any other
                // exception passes through unchanged.
                if (protocolQuery)
                    Log.Error(LogId.DatabaseSqlError, "SQLERROR: {0} in {1}", ex.InnerException.Message, command);
                throw HandleDbException((DbException)ex.InnerException);
            }
        }

        private static T Run<T>(DatabaseConnector connector, CommandBase command, int timeout, Func<DatabaseCommand, T> action)
        {
            // The command kind follows the runtime type: a StoredProcedureCommand runs as a
            // procedure, anything else as text.
            var type = command is StoredProcedureCommand ? CommandType.StoredProcedure : CommandType.Text;
            // The converted command is disposed when the action returns, so the action must read
            // everything it needs, such as output parameters, before returning.
            using (var cmd = command.ConvertToDbCommand(connector, null, type))
            {
                cmd.Timeout = timeout;
                return action(cmd);
            }
        }

        private T Translate<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (DatabaseException ex) when (ex.InnerException is DbException)
            {
                // Also catches a bare DbException, since connector creation and transaction calls
                // may raise one directly rather than wrapped.
                throw HandleDbException((DbException)ex.InnerException);
            }
            catch (DbException ex)
            {
                throw HandleDbException(ex);
            }
        }

        /// <summary>
        /// Writes to the application's log under the connector's type; without an application
        /// context nothing is written.
        /// </summary>
        protected sealed class ConnectorLog
        {
            private readonly Type _type;

            internal ConnectorLog(Type type)
            {
                _type = type;
            }

            private static ZalneZa.Log.ILog Target
            {
                // Looked up on every call, so logging starts as soon as an application context
                // becomes valid. Until then the null-conditional calls do nothing.
                get { return ApplicationContext.IsValid ? ApplicationContext.Log : null; }
            }

            public void Error(Exception exception)
            {
                Target?.Error(_type, exception);
            }

            public void Error(Exception exception, string message)
            {
                Target?.Error(_type, exception, message);
            }

            internal void Debug(int id, string format, params object[] values)
            {
                Target?.Debug(_type, id, format, values);
            }

            internal void Error(int id, string format, params object[] values)
            {
                Target?.Error(_type, id, format, values);
            }
        }

        /// <summary>
        /// A transaction with its own connection; commit or rollback ends it and closes the
        /// connection.
        /// </summary>
        private sealed class ConnectorTransaction : IDbTransaction
        {
            /// <summary>
            /// Back reference, so that commit and rollback go through EndTransaction, which
            /// disposes the connector and raises the events.
            /// </summary>
            private readonly DatabaseConnectorBase _owner;

            public ConnectorTransaction(DatabaseConnectorBase owner, DatabaseConnector connector)
            {
                _owner = owner;
                Connector = connector;
            }

            public DatabaseConnector Connector { get; private set; }

            /// <summary>
            /// Commit and rollback both end the transaction and dispose its connector.
            /// </summary>
            public void CommitTransaction()
            {
                _owner.EndTransaction(this, true);
            }

            public void RollbackTransaction()
            {
                _owner.EndTransaction(this, false);
            }
        }

        #endregion
    }
}
