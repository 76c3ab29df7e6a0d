/*
 * Lists repositories, then projects in a repository, then report catalogs in a project; each level
 * needs the names from the one above.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;

namespace EvroLix.WebServices.Services
{
	internal interface ISimpleCosObjectBuilder
	{
		List<SimpleProject> GetProjects(ICredentials credentials, string repositoryName);
		List<SimpleReportCatalog> GetReportCatalogs(ICredentials credentials, string repositoryName, string projectName);
		List<string> GetRepositories();
	}
}
