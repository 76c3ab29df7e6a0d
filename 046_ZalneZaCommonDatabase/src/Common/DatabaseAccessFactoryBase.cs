/*
 * Holds the parts of an access factory that are the same for every provider. Connectors, commands,
 * parameters, statements and the database manager are abstract, so each provider supplies its own.
 * CreateSimpleCommand and GetDatabaseInfo pass this factory into the objects they create, so those
 * objects use the provider's members. VerifyDatabaseInfo reads the database information through
 * GetDatabaseInfo and checks the schema version and the owner. FormatColumnName writes identifiers
 * using the provider's quoting choice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Database.Querying;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Base of the provider plug-ins' access factories: a provider creates its own connectors,
    /// commands and statements; the simple command, the database information and the column
    /// formatting are the same for all providers.
    /// </summary>
    public abstract class DatabaseAccessFactoryBase : IDatabaseAccessFactory
    {
        public abstract ProviderType ProviderType { get; }

        /// <summary>
        /// Only derived factories can set this. SimpleParameterizedCommand reads it from the
        /// factory in its constructor, so it must be set before CreateSimpleCommand is called.
        /// </summary>
        public IDatabaseGlobals DatabaseGlobals { get; protected set; }

        public abstract IDatabaseExceptionFactory DatabaseExceptionFactory { get; }

        /// <summary>
        /// Whether the provider writes identifiers in double quotes, which keeps their case.
        /// </summary>
        protected abstract bool UseQuotesInColumnName { get; }

        public abstract DatabaseConnector CreateConnector(string connectionString, bool handleExceptions = true);

        public abstract DatabaseCommand CreateCommand(string connectionString, string statement, CommandType commandType = CommandType.Text);

        public abstract DatabaseCommand CreateCommand(DatabaseConnector connector, string statement, CommandType commandType = CommandType.Text);

        public abstract DbParameter CreateCommandParameter(string name, object value, ParameterDirection direction = ParameterDirection.Input, ConversionOptions? conversionOptions = null);

        public abstract SelectCommand CreateSelectCommand(string sourceTable);

        public abstract InsertCommand CreateInsertCommand();

        public abstract UpdateCommand CreateUpdateCommand(Query where);

        public abstract DeleteCommand CreateDeleteCommand(string tableName);

        public abstract StoredProcedureCommand CreateStoredProcedureCommand(string name);

        public abstract StoredProcedureCommand CreateStoredProcedureCommand(string name, IDictionary<ColumnName, object> parameters);

        public abstract IDatabaseManager GetDatabaseManager(string connectionString);

        public SimpleParameterizedCommand CreateSimpleCommand(string definition)
        {
            // The command receives this factory, and this factory's DatabaseGlobals becomes the
            // command's globals.
            return new SimpleParameterizedCommand(definition, this);
        }

        public DatabaseInfo GetDatabaseInfo(string connectionString)
        {
            // Creates a new DatabaseInfo on every call. Nothing is cached here, so each
            // verification starts from a fresh object.
            return new DatabaseInfo(this, connectionString);
        }

        public DatabaseInfo GetDatabaseInfo(DatabaseConnector connector)
        {
            return new DatabaseInfo(this, connector);
        }

        /// <summary>
        /// The schema must have at least the required version, and a database that names its
        /// owner must belong to the application.
        /// </summary>
        public void VerifyDatabaseInfo(string connectionString, Version requiredVersion, ApplicationDescriptor application)
        {
            var info = GetDatabaseInfo(connectionString);
            // Uses a strict less-than, so a schema version equal to the required one passes. For
            // example, 2.1 against a required 2.1 is accepted, while 2.0 against 2.1 throws.
            if (info.SchemaVersion < requiredVersion)
                throw new UnsupportedDatabaseSchemaVersion(GetType(), application, info.SchemaVersion, requiredVersion, ProviderType);

            // A null or empty owner skips the owner check entirely. Otherwise the owner must equal
            // the application's name or its Id as text, ignoring case, so an owner of "SALES"
            // matches an application named "Sales".
            if (!string.IsNullOrEmpty(info.Owner) &&
                !string.Equals(info.Owner, application.Name, StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(info.Owner, application.Id.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                throw new CommonException(GetType(), LogId.UnsupportedDatabaseSchema, "The database belongs to '{0}', not to {1}.", info.Owner, application.Name);
            }
        }

        public string FormatColumnName(ColumnName column, bool full = true)
        {
            // The column and the table are quoted separately. With quoting on, a full name becomes
            // "T"."C" and is never one quoted string "T.C".
            string name = Quote(column.Column);
            // The table prefix is added only when full is true and the table is not empty. For
            // column Name of table Dash this gives Dash.Name, or just Name when full is false.
            return (full && !string.IsNullOrEmpty(column.Table)) ? Quote(column.Table) + "." + name : name;
        }

        private string Quote(string identifier)
        {
            // The identifier is otherwise unchanged. With quoting off it comes back exactly as
            // given.
            return UseQuotesInColumnName ? "\"" + identifier + "\"" : identifier;
        }
    }
}
