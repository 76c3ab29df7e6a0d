using System;
using System.Data;
using System.Data.Common;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Querying;
using System.Collections.Generic;
using ZalneZa.Common.Database.Exceptions;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Provides tools for accessing the specific database provider.
    /// </summary>
    public interface IDatabaseAccessFactory
    {
        /// <summary>
        /// Gets the database provider type.
        /// </summary>
        ProviderType ProviderType { get; }

        /// <summary>
        /// Creates the new database connector.
        /// </summary>
        DatabaseConnector CreateConnector(string connectionString, bool handleExceptions = true);

        /// <summary>
        /// Creates the new database command.
        /// </summary>
        DatabaseCommand CreateCommand(string connectionString, string statement, CommandType commandType = CommandType.Text);

        /// <summary>
        /// Creates the new database command.
        /// </summary>
        DatabaseCommand CreateCommand(DatabaseConnector connector, string statement, CommandType commandType = CommandType.Text);

        /// <summary>
        /// Creates a provider-specific parameter. When conversionOptions is null, the value is
        /// presumably converted with the provider's DefaultConversionOptions from DatabaseGlobals,
        /// so callers only pass options to override that default.
        /// </summary>
        DbParameter CreateCommandParameter(string name, object value, ParameterDirection direction = ParameterDirection.Input, ConversionOptions? conversionOptions = null);

        /// <summary>
        /// Creates the new select command.
        /// </summary>
        SelectCommand CreateSelectCommand(string sourceTable);

        /// <summary>
        /// Creates the new insert command.
        /// </summary>
        InsertCommand CreateInsertCommand();

        /// <summary>
        /// Creates the new update command.
        /// </summary>
        UpdateCommand CreateUpdateCommand(Query where);

        /// <summary>
        /// Creates the new delete command.
        /// </summary>
        DeleteCommand CreateDeleteCommand(string tableName);

        /// <summary>
        /// Creates the new stored procedure command.
        /// </summary>
        StoredProcedureCommand CreateStoredProcedureCommand(string name);

        /// <summary>
        /// Creates the new stored procedure command.
        /// </summary>
        StoredProcedureCommand CreateStoredProcedureCommand(string name, IDictionary<ColumnName, object> parameters);

        /// <summary>
        /// Creates a parameterized command from a statement definition. The definition is kept as
        /// text; parameters are bound to it through the returned command, not formatted into the
        /// text.
        /// </summary>
        SimpleParameterizedCommand CreateSimpleCommand(string definition);

        /// <summary>
        /// Gets the database information.
        /// </summary>
        DatabaseInfo GetDatabaseInfo(string connectionString);

        /// <summary>
        /// Gets the database information.
        /// </summary>
        DatabaseInfo GetDatabaseInfo(DatabaseConnector connector);

        /// <summary>
        /// Gets the manager of specified database.
        /// </summary>
        IDatabaseManager GetDatabaseManager(string connectionString);

        /// <summary>
        /// Gets the utilities specific for this database provider.
        /// </summary>
        IDatabaseGlobals DatabaseGlobals { get; }

        /// <summary>
        /// Gets the exception factory of specified database.
        /// </summary>
        IDatabaseExceptionFactory DatabaseExceptionFactory { get; }

        /// <summary>
        /// Checks the database behind the connection string against the required version and the
        /// application it should belong to. It is the connection-string counterpart of
        /// IDatabaseManager.VerifyDatabaseInfo.
        /// </summary>
        void VerifyDatabaseInfo(string connectionString, Version requiredVersion, ApplicationDescriptor application);

        /// <summary>
        /// Formats the name of the column.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="full">if set to <c>true</c> the full column name will be returned in format "Table Name"."Column Name"; otherwise still table name will be returned.</param>
        string FormatColumnName(ColumnName column, bool full = true);
    }
}
