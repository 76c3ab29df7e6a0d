/*
 * Singleton factory that produces the PostgreSQL connectors, commands, statement builders,
 * parameters and managers used by the shared data layer. Its constructor installs
 * PostgreDatabaseGlobals, whose value conversion is then used by CreateCommandParameter and by the
 * insert and update builders. The exception factory it exposes is the shared
 * PostgreExceptionFactory instance.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Querying;
using Npgsql;
using NpgsqlTypes;

namespace ZalneZa.Database.PostgreSql
{
    internal sealed class PostgreServerAccessFactory : DatabaseAccessFactoryBase
    {
        public static readonly PostgreServerAccessFactory Instance = new PostgreServerAccessFactory();

        private PostgreServerAccessFactory()
        {
            DatabaseGlobals = new PostgreDatabaseGlobals();
        }

        public override ProviderType ProviderType => ProviderType.PostgreSql;

        public override DatabaseConnector CreateConnector(string connectionString, bool handleExceptions = true)
        {
            return new PostgreServerConnector(connectionString, handleExceptions);
        }

        public override DatabaseCommand CreateCommand(string connectionString, string statement, CommandType commandType = CommandType.Text)
        {
            return new PostgreServerCommand(connectionString, statement, commandType);
        }

        public override DatabaseCommand CreateCommand(DatabaseConnector connector, string statement, CommandType commandType = CommandType.Text)
        {
            return new PostgreServerCommand(connector, statement, commandType);
        }

        public override DbParameter CreateCommandParameter(string name, object value, ParameterDirection direction = ParameterDirection.Input, ConversionOptions? conversionOptions = null)
        {
            // When no conversion options are given, the globals' defaults are used.
            if (conversionOptions == null)
            {
                conversionOptions = DatabaseGlobals.DefaultConversionOptions;
            }

            // A DataTable value becomes a Refcursor parameter rather than a converted value; for
            // output direction its value is left null, and otherwise the table object itself is
            // assigned.
            var tableValue = value as DataTable;
            if (tableValue != null)
            {
                return new NpgsqlParameter(name, NpgsqlDbType.Refcursor)
                {
                    Value = (direction == ParameterDirection.Output) ? null : value,
                    Direction = direction
                };
            }

            // Every other value is converted by DatabaseGlobals.ConvertValue before it is wrapped,
            // so the parameter holds the converted value, not the original.
            return new NpgsqlParameter(name, DatabaseGlobals.ConvertValue(value, conversionOptions.Value))
            {
                Direction = direction
            };
        }

        public override SelectCommand CreateSelectCommand(string sourceTable)
        {
            return new PostgreSelectStatement(sourceTable, this);
        }

        public override InsertCommand CreateInsertCommand()
        {
            return new PostgreInsertStatement(this, DatabaseGlobals);
        }

        public override UpdateCommand CreateUpdateCommand(Query where)
        {
            return new PostgreUpdateStatement(where, this, DatabaseGlobals);
        }

        public override DeleteCommand CreateDeleteCommand(string tableName)
        {
            return new PostgreDeleteStatement(tableName, this);
        }

        public override StoredProcedureCommand CreateStoredProcedureCommand(string name)
        {
            // The name is lower-cased because PostgreSQL folds unquoted identifiers to lower case,
            // so "GetUsers" is called as getusers.
            return new PostgreStoredProcedureCommand(name.ToLower(), this);
        }

        public override StoredProcedureCommand CreateStoredProcedureCommand(string name, IDictionary<ColumnName, object> parameters)
        {
            var command = new PostgreStoredProcedureCommand(name.ToLower(), this);

            // Every entry is added as an input parameter named by its ColumnName.Column, in
            // dictionary enumeration order; a null dictionary throws when enumerated.
            foreach (var item in parameters)
            {
                command.AddParameter(item.Key.Column, item.Value, ParameterDirection.Input);
            }

            return command;
        }

        public override IDatabaseManager GetDatabaseManager(string connectionString)
        {
            // Each call returns a new Manager for the given connection string; nothing is cached.
            return new Manager(connectionString);
        }

        public override IDatabaseExceptionFactory DatabaseExceptionFactory => PostgreExceptionFactory.Instance;

        /// <summary>
        /// Returns false to the base class's column-name handling.
        /// </summary>
        protected override bool UseQuotesInColumnName
        {
            get { return false; }
        }
    }
}
