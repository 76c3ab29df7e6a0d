/*
 * One repository configuration and its scope. It holds the registrations, log settings and links,
 * controls admin access, and can be saved, refreshed or merged.
 */
using System;

namespace AlnoLix.Tools.Configuration
{
	public interface IRepositoryConfiguration
	{
		ConfigurationScope Type { get; }
		string Name { get; set; }
		string Description { get; set; }
		string Source { get; set; }
		string FullSourcePath { get; }

		IRepositoryRegistrations Registrations { get; }
		Log Log { get; }
		LogService LogService { get; }
		Links Links { get; }

		bool HasAdministrationAccess { get; }
		string AdminUserName { get; }

		/// <summary>
		/// Sets admin credentials. ChangeAdministrationCredentials needs the old password instead.
		/// </summary>
		void SetAdministrationAccess(string user, string password);
		void ChangeAdministrationCredentials(string oldPassword, string newPassword);
		void Save();
		void Refresh();
		/// <summary>
		/// Returns a merged configuration as a new IRepositoryConfiguration.
		/// </summary>
		IRepositoryConfiguration Merge();
	}

}
