/*
 * Gives the SQL Server plug-in its own sealed types for the shared select, insert, update, delete
 * and stored procedure commands. Each constructor only passes its arguments to the base class, so
 * all statement building comes from the shared commands.
 */
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Querying;

namespace ZalneZa.Database.SqlServer
{
    /// <summary>
    /// SQL Server statements use the shared commands as they are; the globals supply the "@" marks.
    /// </summary>
    sealed class SqlSelectStatement : SelectCommand
    {
        public SqlSelectStatement(string sourceTable, IDatabaseAccessFactory databaseAccessFactory) : base(sourceTable, databaseAccessFactory) { }
    }

    sealed class SqlInsertStatement : InsertCommand
    {
        /// <summary>
        /// Insert and update receive the globals explicitly. Select, delete and stored procedure
        /// receive only the factory.
        /// </summary>
        public SqlInsertStatement(IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals) : base(databaseAccessFactory, databaseGlobals) { }
    }

    sealed class SqlUpdateStatement : UpdateCommand
    {
        public SqlUpdateStatement(Query where, IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals) : base(where, databaseAccessFactory, databaseGlobals) { }
    }

    sealed class SqlDeleteStatement : DeleteCommand
    {
        public SqlDeleteStatement(string tableName, IDatabaseAccessFactory databaseAccessFactory) : base(tableName, databaseAccessFactory) { }
    }

    sealed class SqlStoredProcedureCommand : StoredProcedureCommand
    {
        public SqlStoredProcedureCommand(string name, IDatabaseAccessFactory databaseAccessFactory) : base(name, databaseAccessFactory) { }
    }
}
