/*
 * Creates the SQL Server form of each object the shared base asks for: connectors, commands,
 * parameters, select, insert, update and delete builders, stored procedure commands and a manager.
 * The statement builders receive the factory itself, and the insert and update builders also
 * receive its SqlDatabaseGlobals, so they create through this factory and convert values with the
 * same globals. A static Instance is offered, but the constructor is public, so other instances
 * can exist, each with its own globals object.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Querying;

namespace ZalneZa.Database.SqlServer
{
    sealed class SqlServerAccessFactory : DatabaseAccessFactoryBase
    {
        public static readonly SqlServerAccessFactory Instance = new SqlServerAccessFactory();

        public SqlServerAccessFactory()
        {
            // Each instance gets its own globals object; CreateCommandParameter and the insert and
            // update builders read it, so it must exist before they are called.
            DatabaseGlobals = new SqlDatabaseGlobals();
        }

        public override ProviderType ProviderType
        {
            get { return ProviderType.SqlServer; }
        }

        public override DatabaseConnector CreateConnector(string connectionString, bool handleExceptions = true)
        {
            return new SqlServerConnector(connectionString, handleExceptions);
        }

        public override DatabaseCommand CreateCommand(string connectionString, string statement, CommandType commandType = CommandType.Text)
        {
            return new SqlServerCommand(connectionString, statement, commandType);
        }

        public override DatabaseCommand CreateCommand(DatabaseConnector connector, string statement, CommandType commandType = CommandType.Text)
        {
            return new SqlServerCommand(connector, statement, commandType);
        }

        public override DbParameter CreateCommandParameter(string name, object value, ParameterDirection direction, ConversionOptions? conversionOptions = null)
        {
            // A null conversionOptions falls back to the globals' defaults, so the value is always
            // converted before it is wrapped in a SqlParameter.
            if (conversionOptions == null)
                conversionOptions = DatabaseGlobals.DefaultConversionOptions;
            return new SqlParameter(name, DatabaseGlobals.ConvertValue(value, conversionOptions)) { Direction = direction };
        }

        public override SelectCommand CreateSelectCommand(string sourceTable)
        {
            return new SqlSelectStatement(sourceTable, this);
        }

        public override InsertCommand CreateInsertCommand()
        {
            return new SqlInsertStatement(this, DatabaseGlobals);
        }

        public override UpdateCommand CreateUpdateCommand(Query where)
        {
            return new SqlUpdateStatement(where, this, DatabaseGlobals);
        }

        public override DeleteCommand CreateDeleteCommand(string tableName)
        {
            return new SqlDeleteStatement(tableName, this);
        }

        public override StoredProcedureCommand CreateStoredProcedureCommand(string name)
        {
            return new SqlStoredProcedureCommand(name, this);
        }

        public override StoredProcedureCommand CreateStoredProcedureCommand(string name, System.Collections.Generic.IDictionary<ColumnName, object> parameters)
        {
            StoredProcedureCommand result = new SqlStoredProcedureCommand(name, this);
            // Each dictionary entry becomes an input parameter named by its ColumnName's Column;
            // an empty dictionary yields a command with no parameters.
            foreach (var parameter in parameters)
                result.AddParameter(parameter.Key.Column, parameter.Value, ParameterDirection.Input);

            return result;
        }

        public override IDatabaseManager GetDatabaseManager(string connectionString)
        {
            // Each call builds a new Manager for the given connection string; nothing is cached.
            return new Manager(connectionString);
        }

        public override IDatabaseExceptionFactory DatabaseExceptionFactory
        {
            get { return SqlServerExceptionFactory.Instance; }
        }

        protected override bool UseQuotesInColumnName { get { return true; } }
    }
}
