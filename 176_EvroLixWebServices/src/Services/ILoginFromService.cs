/*
 * Tracks login state for a repository, project and report catalog with credentials, and compares
 * stored values against new ones.
 */
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;

namespace EvroLix.WebServices.Services
{
	internal interface ILoginFromService
	{
		bool IsLoggedIn { get; }
		bool HasCredentials { get; }
		void Login(string repositoryName, string projectName, string reportCatalogName, ICredentials credentials);
		bool HasIdenticalInformation(string repositoryName, string projectName, string reportCatalogName);
		bool HasIdenticalInformation(ICredentials credentials);
	}
}
