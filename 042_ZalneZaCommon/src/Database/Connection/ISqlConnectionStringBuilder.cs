/*
 * SQL Server connection string builder adding catalog, encryption, failover and intent settings
 * from System.Data.SqlClient, plus provider and cluster switches.
 */
using System;
using System.Data.SqlClient;

namespace ZalneZa.Common.Database.Connection
{
	public interface ISqlConnectionStringBuilder : IConnectionStringBuilder
	{
		String InitialCatalog { get; set; }
		Boolean Encrypt { get; set; }
		Boolean ConnectionReset { get; set; }
		Boolean IntegratedSecurity { get; set; }
		Boolean MultiSubnetFailover { get; set; }
		ApplicationIntent ApplicationIntent { get; set; }
		Boolean PersistSecurityInfo { get; set; }

		new SqlServerDataSourceDescription DataSource { get; }

		Boolean UseNativeProvider { get; set; }

		Boolean IsClusterEnabled { get; set; }

		/// <summary>
		/// Hides the base DeepCopy so callers get the SQL Server builder type without a cast.
		/// </summary>
		new ISqlConnectionStringBuilder DeepCopy();
	}
}
