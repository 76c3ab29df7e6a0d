/*
 * Factory contract bound to one ProviderType. It creates connectors, commands, parameters and
 * typed select, insert, update, delete and stored-procedure builders. It also hands out database
 * info, a manager and shared globals. Commands can be built from a connection string or from an
 * existing connector.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace ZalneZa.Common.Database
{
  public interface IDatabaseAccessFactory
  {
    ProviderType ProviderType { get; }

    DatabaseConnector CreateConnector(string connectionString);

    /// <summary>
    /// Optional parameter defaults such as CommandType.Text are compiled into each caller, so
    /// changing a default needs the callers rebuilt.
    /// </summary>
    DatabaseCommand CreateCommand(string connectionString, string statement,
      CommandType commandType = CommandType.Text);
    DatabaseCommand CreateCommand(DatabaseConnector connector, string statement,
      CommandType commandType = CommandType.Text);

    /// <summary>
    /// A null conversionOptions is distinct from ConversionOptions.None (0), so a caller can omit
    /// options rather than turn them all off.
    /// </summary>
    DbParameter CreateCommandParameter(string name, object value, ParameterDirection direction = ParameterDirection.Input,
      ConversionOptions? conversionOptions = null);

    SelectCommand CreateSelectCommand(string sourceTable);

    InsertCommand CreateInsertCommand();

    UpdateCommand CreateUpdateCommand(Query where);

    DeleteCommand CreateDeleteCommand(string tableName);

    StoredProcedureCommand CreateStoredProcedureCommand(string name);
    StoredProcedureCommand CreateStoredProcedureCommand(string name, IDictionary<ColumnName, object> parameters);

    DatabaseInfo GetDatabaseInfo(string connectionString);
    DatabaseInfo GetDatabaseInfo(DatabaseConnector connector);

    IDatabaseManager GetDatabaseManager(string connectionString);

    IDatabaseGlobals DatabaseGlobals { get; }

    void VerifyDatabaseInfo(string connectionString, System.Version requiredVersion, ApplicationDescriptor application);
  }
}
