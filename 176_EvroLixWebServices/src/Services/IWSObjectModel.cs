/*
 * Object model over repositories, projects, report catalogs and reports, with Login and Logout for
 * a repository, project and catalog triple.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace EvroLix.WebServices.Services
{
	internal interface IWSObjectModel
	{
	   /// <summary>
	   /// Unlike ISimpleCosObjectBuilder.GetProjects, this takes no ICredentials parameter, so
	   /// identity is not passed with each call.
	   /// </summary>
	   List<SimpleProject> GetProjects(string repositoryName);
		List<SimpleReportCatalog> GetReportCatalogs(string repositoryName, string projectName);
		SimpleReport GetReportNode(string repositoryName, string projectName, 
			string reportCatalogName, string reportId);
		List<SimpleReport> GetReportRoot(string repositoryName, string projectName,
			string reportCatalogName);
		List<SimpleReport> GetReportRootRecursive(string repositoryName, string projectName,
			string reportCatalogName);

		List<string> GetRepositories();
		void Login(string repositoryName, string projectName, string reportCatalogName);
		void Logout(string repositoryName, string projectName, string reportCatalogName);
	}
}
