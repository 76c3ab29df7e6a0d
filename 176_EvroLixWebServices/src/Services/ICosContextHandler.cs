/*
 * Resolves Cos projects and report catalogs by name within a repository; only repository listing
 * and the project-based catalog lookup skip credentials.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;

namespace EvroLix.WebServices.Services
{
	internal interface ICosContextHandler
	{
	   List<string> GetRepositories();
		CosProject GetCosProject(ICredentials credentials, string repositoryName, string projectName);
		List<CosProject> GetCosProjects(ICredentials credentials, string repositoryName);
		CosReportCatalog GetCosReportCatalog(CosProject project, string reportCatalogName);
	   /// <summary>
	   /// Name-based overload for callers that do not already hold a CosProject.
	   /// </summary>
	   CosReportCatalog GetCosReportCatalog(ICredentials credentials, string repositoryName, string projectName, string reportCatalogName);
	}
}
