/*
 * Internal descriptors for schema actions: system and schema user credentials plus a target
 * connection, with Oracle adding a tablespace and PostgreSQL a database name.
 */
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Schema.Internal
{
	internal interface IDatabaseActionsDescriptor
	{
		DatabaseAuthentication SystemUser { get; set; }

		DatabaseAuthentication SchemaUser { get; set; }

		IConnectionStringBuilder ConnectionString { get; }
	}

	internal interface IOracleActionsDescriptor : IDatabaseActionsDescriptor
	{
		string Tablespace { get; set; }
	}

	internal interface IPostgreSqlActionsDescriptor : IDatabaseActionsDescriptor
	{
		string DatabaseName { get; set; }
	}
}
