namespace ZalneZa.Repository.Connector
{
  using System;
  using System.Collections;
  using System.Data;

  using ZalneZa.Common;
  using ZalneZa.Common.Database;
  using ZalneZa.Common.Database.Commands;
  using ZalneZa.Common.Database.Connection;
  using ZalneZa.Common.Database.Schema;
  using ZalneZa.Repository.Common;

  /// <summary>
  /// Interface for the repository creation handling.
  /// </summary>
  public interface IRepositorySchemaAdministration : IDisposable
  {
    /// <summary>
    /// The provider that this administration object creates or changes schemas for.
    /// </summary>
    ProviderType Provider { get; }

    void CreateRepository(CreateDatabaseDescriptor descriptor);

    /// <summary>
    /// Moves the schema from currentSchemaVersion up to requiredSchemaVersion.
    /// </summary>
    void UpdateRepository(IConnectionStringBuilder repositoryConnection, DatabaseVersion currentSchemaVersion, DatabaseVersion requiredSchemaVersion);

    void DeleteRepository(DropDatabaseDescriptor descriptor);
  }

  /// <summary>
  /// Lets other components join the transaction that a connector has already opened.
  /// </summary>
  public interface ITransactionProvider
  {
    /// <summary>
    /// Returns null when no transaction is open.
    /// </summary>
    IDbTransaction CurrentTransaction { get; }
  }

  /// <summary>
  /// Needed for internal purpose to pass information about the quantity of data etc. because the calls are not to the repository itself.
  /// Calls managed by connection: replication, bulk load, svr check...
  /// </summary>
  public interface IDatabaseProtocol
  {
    /// <summary>
    /// Calling <see cref="BiConnector.InsertRepositoryProtocol" text="InsertRepositoryProtocol"/> in derived class.
    /// </summary>
    /// <param name="userId">The user that is performing the action.</param>
    /// <param name="actionGroup">AdministartiveAction, Export, Import, Search, InsertHistory</param>
    /// <param name="module">BI module</param>
    /// <param name="actionDescription">Description of the action.</param>
    void ProtocolAdministrationAction(ObjectId userId, string actionGroup, string module, string actionDescription);
  }

  /// <summary>
  /// Replication connection with its own transaction; only one transaction can be open at a time,
  /// as InTransaction shows.
  /// </summary>
  public interface IReplicationConnect : IDatabaseProtocol, IDisposable
  {
    void BeginTransaction();

    void CommitTransaction();

    void RollbackTransaction();

    bool InTransaction { get; }

    DatabaseCommand CreateCommand(string statement, CommandType commandType = CommandType.Text);

    ProviderType Type { get; }

    IDataAdapterProxy GetDataAdapter(string selectCommand);

    ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter);

    /// <summary>
    /// Must be paired with DisallowIdentityInsert on the same table once the rows with explicit
    /// identity values have been written.
    /// </summary>
    void AllowIdentityInsert(string tableName);

    void DisallowIdentityInsert(string tableName);

    /// <summary>
    /// Call this after inserting explicit ids, so that later generated ids do not collide with the
    /// copied ones.
    /// </summary>
    void UpdateSequences();

    /// <summary>
    /// Starts an audit import and returns the first row id; the returned ids are passed to
    /// GetNextAuditExRowId and finally to EndAuditExImport.
    /// </summary>
    long StartAuditExStartImport();

    long GetNextAuditExRowId(long lastId);

    void EndAuditExImport(long lastId);

    long GetPostRowId(string tableName);

    /// <summary>
    /// Takes the id by reference; the return value tells whether the id was changed.
    /// </summary>
    bool GetPastRowId(ref long id);

    /// <summary>
    /// Returns the default value used for a column of the given type when it has no value;
    /// isNullable controls whether null is allowed.
    /// </summary>
    object GetDefaultValue(Type dataType, bool isNullable);

    /// <summary>
    /// Performes changes after migration on relational level. Meant to be used for changing column types (e.g. from INT to SMALLINT) after migration
    /// plus other required actions like creating criterias or rebuilding pk. To be used from REPLICATION and SR_QL/BR_MIGRATION only.
    /// </summary>
    /// <param name="originalVersion"></param>
    void PerformSemanticChanges(string originalVersion, ObjectId projectId = null);
  }

  /// <summary>
  /// Wraps a provider-specific data adapter, so that replication code can fill and update data
  /// through one common interface.
  /// </summary>
  public interface IDataAdapterProxy : IDbDataAdapter, IDisposable
  {
    void Fill(DataTable data);
    void Fill(DataSet data, string tableName);
    void FillSchema(DataSet data, SchemaType schemaType, string tableName);
    int Update(DataSet data, string tableName);
    /// <summary>
    /// Update function that throws an UniqueConstraintException for SQL server. Oracle odbc driver sucks!
    /// </summary>
    int Update(DataSet data, string tableName, out bool wasUniqueConstraintExThrown);

    bool AcceptChangesDuringFill { get; set; }
    object UnderlyingObject { get; }
    void SetParameterTypes(Hashtable paramTypes);
    /// <summary>
    /// The characters that enclose identifiers for this provider, used when SQL statements are
    /// built.
    /// </summary>
    string LeadingFieldDelimiter { get; }
    string TrailingFieldDelimiter { get; }
  }

  /// <summary>
  /// Builds commands for an adapter; RefreshSchema must be called after the adapter's select
  /// command changes.
  /// </summary>
  public interface ICommandBuilderProxy : IDisposable
  {
    void RefreshSchema();
  }
}
