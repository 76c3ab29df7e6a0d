/*
 * Database behind a registration: its name, provider type and connection string, plus flags and
 * version strings that record schema state and update choice.
 */
using System;
namespace AlnoLix.Tools.Configuration
{
	public interface IRepositoryDatabase
	{
		string Name { get; set; }
		string Description { get; set; }
		DatabaseProviderType Type { get; set; }
		string ConnectionString { get; set; }
		bool IsOutOfDate { get; set; }
		bool IsDBSchemaNewer { get; set; }
		bool IsOutOfDateAndBadLogin { get; set; }
		bool UpdateDB { get; set; }
		string OldDBVersion { get; set; }
		string OldDBShemaVersion { get; set; }
		string ServerVersion { get; set; }
		/// <summary>
		/// Returns whether the server version check passed.
		/// </summary>
		bool CheckServerVersion();
	}
}
