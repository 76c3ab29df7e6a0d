/*
 * PostgreSQL connection string builder adding database, security, timeout, application name and
 * SSL mode; DataSource and DeepCopy return PostgreSQL-specific types.
 */
using System;


using ZalneZa.Common.Database.PostgreSql;


namespace ZalneZa.Common.Database.Connection
{
	public interface IPostgreConnectionStringBuilder : IConnectionStringBuilder
	{
		String Database { get; set; }
		Boolean IntegratedSecurity { get; set; }
		Int32 CommandTimeout { get; set; }
		String ApplicationName { get; set; }		
		PostgreSqlSslMode SslMode { get; set; }

		new PostgreSqlDataSourceDescription DataSource { get; }

		new IPostgreConnectionStringBuilder DeepCopy();
	}
}
