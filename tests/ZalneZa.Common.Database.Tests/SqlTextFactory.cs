/*
 * A provider factory for tests that only builds SQL text. Its globals mark parameters with ":",
 * write "now()" for timestamps and leave identifiers bare. The command factory methods return thin
 * nested subclasses that only forward their constructors. Every member that would need a
 * connection, a server or exception handling throws NotSupportedException, so a test that reaches
 * a database fails at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Querying;

namespace ZalneZa.Common.Database.Tests
{
    /// <summary>
    /// Test double of a provider plug-in that only builds SQL text: parameters are marked with
    /// ':' and identifiers are written bare, as the PostgreSQL provider does. Nothing reaches a
    /// server.
    /// </summary>
    internal sealed class SqlTextFactory : DatabaseAccessFactoryBase
    {
        public SqlTextFactory()
        {
            // DatabaseGlobals must be set here, before any command is built, because Insert and
            // Update read it in their constructors.
            DatabaseGlobals = new Globals();
        }

        public override ProviderType ProviderType => ProviderType.PostgreSql;

        /// <summary>
        /// False means columns are written bare, for example users.id rather than quoted names.
        /// </summary>
        protected override bool UseQuotesInColumnName => false;

        public override DbParameter CreateCommandParameter(string name, object value, ParameterDirection direction = ParameterDirection.Input, ConversionOptions? conversionOptions = null)
        {
            // The value is first converted through the globals; OdbcParameter only serves as a
            // concrete DbParameter to hold the name, value and direction.
            return new OdbcParameter(name, DatabaseGlobals.ConvertValue(value, conversionOptions)) { Direction = direction };
        }

        public override SelectCommand CreateSelectCommand(string sourceTable) => new Select(sourceTable, this);
        public override InsertCommand CreateInsertCommand() => new Insert(this);
        public override UpdateCommand CreateUpdateCommand(Query where) => new Update(where, this);
        public override DeleteCommand CreateDeleteCommand(string tableName) => new Delete(tableName, this);

        /// <summary>
        /// Everything below needs a live connection or provider services and always throws
        /// NotSupportedException.
        /// </summary>
        public override IDatabaseExceptionFactory DatabaseExceptionFactory => throw new NotSupportedException();
        public override DatabaseConnector CreateConnector(string connectionString, bool handleExceptions = true) => throw new NotSupportedException();
        public override DatabaseCommand CreateCommand(string connectionString, string statement, CommandType commandType = CommandType.Text) => throw new NotSupportedException();
        public override DatabaseCommand CreateCommand(DatabaseConnector connector, string statement, CommandType commandType = CommandType.Text) => throw new NotSupportedException();
        public override StoredProcedureCommand CreateStoredProcedureCommand(string name) => throw new NotSupportedException();
        public override StoredProcedureCommand CreateStoredProcedureCommand(string name, IDictionary<ColumnName, object> parameters) => throw new NotSupportedException();
        public override IDatabaseManager GetDatabaseManager(string connectionString) => throw new NotSupportedException();

        private sealed class Globals : DatabaseGlobals
        {
            public override string TimestampCommand() => "now()";
            /// <summary>
            /// A parameter named BI_id is written into the SQL as ":BI_id".
            /// </summary>
            public override string AddParameterMark(string parameterName) => ":" + parameterName;
            public override string ConvertDateTime(DateTime value) => value.ToString("'yyyy-MM-dd HH:mm:ss'");
        }

        /// <summary>
        /// The nested commands only forward their constructors; Insert and Update also pass the
        /// factory's DatabaseGlobals, which must already be set.
        /// </summary>
        private sealed class Select : SelectCommand
        {
            public Select(string table, IDatabaseAccessFactory factory) : base(table, factory) { }
        }

        private sealed class Insert : InsertCommand
        {
            public Insert(IDatabaseAccessFactory factory) : base(factory, factory.DatabaseGlobals) { }
        }

        private sealed class Update : UpdateCommand
        {
            public Update(Query where, IDatabaseAccessFactory factory) : base(where, factory, factory.DatabaseGlobals) { }
        }

        private sealed class Delete : DeleteCommand
        {
            public Delete(string table, IDatabaseAccessFactory factory) : base(table, factory) { }
        }
    }
}
