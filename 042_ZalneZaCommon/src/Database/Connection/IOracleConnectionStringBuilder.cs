/*
 * Oracle connection string builder adding pool growth and shrink steps, DBA privilege and security
 * persistence, with an Oracle-typed data source and copy.
 */
namespace ZalneZa.Common.Database.Connection
{
	using System;

	using ZalneZa.Common.Database.Oracle;

	public interface IOracleConnectionStringBuilder : IConnectionStringBuilder
	{
		Int32 DecrPoolSize { get; set; }
		Int32 IncrPoolSize { get; set; }
		OracleDbaPrivilege DbaPrivilege { get; set; }
		Boolean PersistSecurityInfo { get; set; }

		new OracleDataSourceDescription DataSource { get; }

		new IOracleConnectionStringBuilder DeepCopy();
	}
}
