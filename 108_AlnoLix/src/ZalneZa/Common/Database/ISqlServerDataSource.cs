using System;
using System.Data.SqlClient;

namespace ZalneZa.Common.Database
{
	/// <summary>
	/// Exposes the sql server data source.
	/// </summary>
	public interface ISqlServerDataSource
	{
		/// <summary>
		/// Gets SQL server name.
		/// </summary>
		string ServerName { get; }

		/// <summary>
		/// Gets instance server name.
		/// </summary>
		string InstanceName { get; }

		/// <summary>
		/// Gets full address used for connection.
		/// </summary>
		string FullAddress { get; }

		/// <summary>
		/// Gets the version of the SQL server.
		/// </summary>
		Version Version { get; }

		/// <summary>
		/// Status indicating whether it's a local server
		/// </summary>
		bool IsLocal { get; }

		/// <summary>
		/// Gets sql connection string builder.
		/// </summary>
		ISqlConnectionStringBuilder GetConnectionStringBuilder();
	}
}
