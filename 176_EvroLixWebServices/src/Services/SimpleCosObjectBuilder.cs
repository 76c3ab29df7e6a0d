/*
 * Returns simple lists of repositories, projects and report catalogs for callers by querying the
 * COS context handler from the service locator. Project and catalog queries first check that the
 * repository name is in the list from GetRepositories. GUIDs are turned into strings for the
 * simple objects.
 */
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;
using System.Collections.Generic;
using System;


namespace EvroLix.WebServices.Services
{
    public class SimpleCosObjectBuilder : ISimpleCosObjectBuilder
    {
        /// <summary>
        /// Returns the handler's list as is, with no filtering or copying here.
        /// </summary>
        public List<string> GetRepositories()
        {
            Log.WriteDebug(LogIDs.Services, "Entered SimpleCosObjectBuilder.GetRepositories");

            ICosContextHandler cosHandler = ServiceLocator.Instance.GetService<ICosContextHandler>();

            return cosHandler.GetRepositories();
        }

        public List<SimpleProject> GetProjects(ICredentials credentials, string repositoryName)
        {
            Log.WriteDebug(LogIDs.Services, "Entered SimpleCosObjectBuilder.GetProjects");
            ICosContextHandler cosHandler = ServiceLocator.Instance.GetService<ICosContextHandler>();

            List<string> repositories = GetRepositories();
            // List.Contains uses exact, case-sensitive string matching, so a name that differs
            // only in case throws UnknownCosException.
            if (!repositories.Contains(repositoryName))
            {
                throw new UnknownCosException(repositoryName);
            }

            List<SimpleProject> projects = new List<SimpleProject>();
            // A null project list gives an empty result rather than an exception.
            List<CosProject> cosProjects = cosHandler.GetCosProjects(credentials, repositoryName);
            if (cosProjects != null)
            {
                foreach (CosProject prj in cosProjects)
                {
                    List<SimpleReportCatalog> list = new List<SimpleReportCatalog>();
                    // Each project is returned with all of its report catalogs, as id string and
                    // name pairs in the order the project lists them.
                    foreach (CosReportCatalog cat in prj.CosReportCatalogs)
                    {
                        Guid cat_guid = cat.ID;
                        SimpleReportCatalog src = new SimpleReportCatalog(cat_guid.ToString(), cat.Name);
                        list.Add(src);
                    }
                    SimpleProject spt = new SimpleProject(prj.Guid.ToString(), prj.Name.ToString(), list);
                    projects.Add(spt);
                }
            }
            return projects;
        }

        public List<SimpleReportCatalog> GetReportCatalogs(ICredentials credentials, string repositoryName, string projectName)
        {
            Log.WriteDebug(LogIDs.Services, "Entered SimpleCosObjectBuilder.GetReportCatalogs");

            ICosContextHandler cosHandler = ServiceLocator.Instance.GetService<ICosContextHandler>();

            List<string> repositories = GetRepositories();
            if (!repositories.Contains(repositoryName))
            {
                throw new UnknownCosException(repositoryName);
            }

            List<SimpleReportCatalog> reportCatalogs = new List<SimpleReportCatalog>();
            // Unlike GetProjects, a missing project throws instead of returning an empty list.
            CosProject cosProject = cosHandler.GetCosProject(credentials, repositoryName, projectName);
            if (cosProject == null)
            {
                throw new COSGetReportCatalogsException(repositoryName, projectName);
            }

            foreach (CosReportCatalog cosReportCatalog in cosProject.CosReportCatalogs)
            {
                SimpleReportCatalog simpleCatalog = new SimpleReportCatalog(cosReportCatalog.ID.ToString(), cosReportCatalog.Name);
                reportCatalogs.Add(simpleCatalog);
            }

            return reportCatalogs;
        }
    }
}
