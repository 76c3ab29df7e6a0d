using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ZalneZa.Common.Database
{
	/// <summary>
	/// Exposes SQL-specific operations.
	/// </summary>
	public interface ISqlServerManager : IDatabaseManager
	{
		/// <summary>
		/// Host name.
		/// </summary>
		string HostName { get; }

		/// <summary>
		/// Status indicating whether it's a local server
		/// </summary>
		bool IsLocalServer { get; }

		/// <summary>
		/// Get databases.
		/// </summary>
		IEnumerable<string> GetDatabases(Func<string, DatabaseConnector, bool> filter = null);

		/// <summary>
		/// Get database names containing the tables.
		/// </summary>
		IEnumerable<string> GetDatabasesByTableNames(params string[] tableNames);

		/// <summary>
		/// System databases
		/// </summary>
		IEnumerable<string> SystemDatabases { get; }

		/// <summary>
		/// Check if a database name is valid.
		/// </summary>
		bool IsDatabaseNameValid(string databaseName);

		/// <summary>
		/// Check if a database name is valid.
		/// </summary>
		bool IsDatabaseNameValid(string databaseName, out string errorMessage);

		/// <summary>
		/// Check if a database exists.
		/// </summary>
		bool DoesDatabaseExist(string databaseName);

		/// <summary>
		/// Detach a database so the file can be compressed, encrypted, or moved without altering the database.
		/// </summary>
		/// <returns>Data file name.</returns>
		string DetachDatabaseFile(string databaseName);

		/// <summary>
		/// Attach a database file to the server.
		/// </summary>
		/// <param name="dataFileName">If omitted, log file will be used to regenerate transaction log.</param>		
		void AttachDatabaseFile(string databaseName, string dataFileName);

		/// <summary>
		/// Stop connections, detach database, and delete files.
		/// </summary>
		void DropDatabase(string databaseName);
	}
}
