/*
 * Connection used for replication: it is opened from a string or an existing connection and
 * exposes transactions, commands, adapters, identity insert control and row id lookup.
 */
using System;
using System.Data;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools;



namespace AlnoLix.ServerAPI.Provider
{
  public interface IReplicationConnect  : IDatabaseProtocol, IDatabaseCreateExtended, IDisposable
  {
    /// <summary>
    /// Either Init overload sets up the connection, from a connection string here or from an open
    /// IDbConnection in the next overload.
    /// </summary>
    void Init(string connectString);
    void Init(IDbConnection conn);
    bool IsValid { get; }
    void BeginTransaction();
    void CommitTransaction();
    void RollbackTransaction();
    bool InTransaction { get; }
    IDbConnection Connection { get; }
    IDbCommand CreateCommand();
    DatabaseProviderType Type { get; }
    IDataAdapterProxy GetDataAdapter(string selectCommand);
    /// <summary>
    /// The command builder is bound to the adapter passed in, so both must come from this
    /// connection.
    /// </summary>
    ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter);
  
    /// <summary>
    /// Pairs with DisallowIdentityInsert for the same table name.
    /// </summary>
    void AllowIdentityInsert(string tableName);
    void DisallowIdentityInsert(string tableName);
    void UpdateSequences();
    /// <summary>
    /// Returns whether an id was found, and writes it through the ref parameter.
    /// </summary>
    bool GetPostRowId(string tableName, ref Int64 id);
    bool GetPastRowId(ref Int64 id);
    int GetCommandTimeout();
 }
}
