using System.Data.SqlClient;
using System.Security.Permissions;

namespace ZalneZa.Common.Database
{
	/// <summary>
	/// Represents the type-specific member of the ConnectionStringBuilder for a SQL server provider.
	/// </summary>
	public interface ISqlConnectionStringBuilder : IConnectionStringBuilder
	{
		/// <summary>
		/// Gets or sets the name of the database associated with the connection.
		/// </summary>
		string InitialCatalog { get; set; }

		/// <summary>
		/// Note that it returns the full connection string without the InitialCatalog.
		/// </summary>
		string GetWithoutInitialCatalog();

		/// <summary>
		/// Gets or sets a Boolean value that indicates whether SQL Server uses SSL encryption for all data sent between the client and server if the server has a certificate installed.
		/// </summary>
		bool Encrypt { get; set; }

		/// <summary>
		/// Gets or sets a Boolean value that specifies whether the connection will be reset when taken from the connection pool.
		/// </summary>
		bool ConnectionReset { get; set; }

		/// <summary>
		/// Gets or sets a Boolean value that indicates whether User ID and Password are specified in the connection (when false) or whether the current Windows account credentials are used for authentication (when true).
		/// </summary>
		bool IntegratedSecurity { get; set; }

	}
}
