/*
 * Declares one repository configuration of a given scope: its name, description and source path,
 * its registrations, log, log service and links, administration credentials, and operations to
 * save, refresh or merge it.
 */
using System;

namespace ZalneZa.Repository.OldClient.Configuration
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
		void SetAdministrationAccess(String user, String password);
		void ChangeAdministrationCredentials(string oldPassword, string newPassword);

		void Save();
		void Refresh();
		IRepositoryConfiguration Merge();
	}
}
