/*
 * Builds drop-database descriptors that mirror the create factory. After each base hook fills the
 * descriptor, the target name is taken from DbDatabaseNameArg, with "BIRepository" as the default.
 * For SQL Server and PostgreSQL that value is the database name; for Oracle it is the tablespace.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Common.Database;
using ZalneZa.Common.Database.Schema.Oracle;
using ZalneZa.Common.Database.Schema.PostgreSql;
using ZalneZa.Common.Database.Schema.SqlServer;

namespace SolviTix.Repository.AdminTools.Common
{
    internal sealed class RepositoryDropDatabaseDescriptorFactory : DropDatabaseDescriptorFactory
    {
        public RepositoryDropDatabaseDescriptorFactory(IArgumentProvider arguments)
          : base(arguments, null)
        {
        }

        protected override void Oracle(OracleDropDatabaseDescriptor descriptor)
        {
            // The base hook runs first, and the tablespace set next overrides any tablespace it
            // chose.
            base.Oracle(descriptor);
            descriptor.Tablespace = base.Arguments.GetValue(DbDatabaseNameArg.ID, "BIRepository");
        }

        protected override void PostgreSql(PostgreSqlDropDatabaseDescriptor descriptor)
        {
            base.PostgreSql(descriptor);
            descriptor.DatabaseName = base.Arguments.GetValue(DbDatabaseNameArg.ID, "BIRepository");
        }

        protected override void SqlServer(SqlServerDropDatabaseDescriptor descriptor)
        {
            base.SqlServer(descriptor);
            descriptor.DatabaseName = base.Arguments.GetValue(DbDatabaseNameArg.ID, "BIRepository");
        }
    }
}
