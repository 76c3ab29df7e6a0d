/*
 * Builds create-database descriptors for the repository. Each provider hook first lets the base
 * factory fill the descriptor. It then replaces the database name, or the tablespace for Oracle,
 * with the DbDatabaseNameArg value, falling back to "BIRepository" when that argument is absent.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Common.Database;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Schema.Oracle;
using ZalneZa.Common.Database.Schema.PostgreSql;
using ZalneZa.Common.Database.Schema.SqlServer;

namespace SolviTix.Repository.AdminTools.Common
{
   internal sealed class RepositoryCreateDatabaseDescriptorFactory : CreateDatabaseDescriptorFactory
	{
      public RepositoryCreateDatabaseDescriptorFactory(IArgumentProvider arguments)
		   : base(arguments, null)
		{
		}

		protected override void SqlServer(SqlServerCreateDatabaseDescriptor descriptor)
		{
			// The base call comes first so that the name assigned below overwrites whatever the
			// base set.
			base.SqlServer(descriptor);
         descriptor.DatabaseName = base.Arguments.GetValue(DbDatabaseNameArg.ID, "BIRepository");
		}

      protected override void Oracle(OracleCreateDatabaseDescriptor descriptor)
      {
         base.Oracle(descriptor);
         // Oracle has no database name here; the same argument value becomes the tablespace name.
         descriptor.Tablespace = base.Arguments.GetValue(DbDatabaseNameArg.ID, "BIRepository");
      }

      protected override void PostgreSql(PostgreSqlCreateDatabaseDescriptor descriptor)
      {
         base.PostgreSql(descriptor);
         descriptor.DatabaseName = base.Arguments.GetValue(DbDatabaseNameArg.ID, "BIRepository");
      }
   }
}
