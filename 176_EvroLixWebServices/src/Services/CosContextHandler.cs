/*
 * Answers session-scoped queries for repository names, projects and report catalogs through the
 * current connector and COS wrapper taken from the session variables. Lookups narrow step by step:
 * all projects of a repository are fetched, one is picked by name, then a catalog is picked by
 * name within it. A name that is not found yields null. Fetching projects first sets the wrapper's
 * repository name and, when credentials are given, its user name, password and provider GUID.
 */
using System;
using System.Collections.Generic;

using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;

namespace EvroLix.WebServices.Services
{
  /// <summary>
  /// CosContextHandler provides the repositories, projects and
  /// report catalogs of the current session.
  /// </summary>
  public class CosContextHandler : ICosContextHandler
  {
    #region ICosContextHandler Members

    /// <summary>
    /// Read from the session variables on every use rather than cached, so each call works with the
    /// session's current connector.
    /// </summary>
    private TORVODEXConnector Connector
    {
      get
      {
        return TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
      }
    }

    private COSWrapper COSWrapper
    {
      get
      {
        return TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
      }
    }

    public List<String> GetRepositories()
    {
      Log.WriteDebug(LogIDs.Services, "Entered CosContextHandler.GetRepositories");

      List<String> repositories = new List<String>();

      // With ShowOnlyOneCOS set, only the connector's current repository is listed; otherwise all
      // repository names come through the COS wrapper.
      if (WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS)
      {
        string repositoryName = Connector.getRepository();

        repositories.Add(repositoryName);
      }
      else
      {
        repositories = Connector.getRepositoryNames(this.COSWrapper, String.Empty);
      }

      return repositories;
    }

    public List<CosProject> GetCosProjects(ICredentials credentials, string repositoryName)
    {
      Log.WriteDebug(LogIDs.Services, "Entered CosContextHandler.GetCosProjects");

      // Before we start design work we need to set the repository
      this.COSWrapper.COSName = repositoryName;

      //populate from the credentials as necessary
      if (credentials != null)
      {
        // Null credentials leave the wrapper's existing user name, password and provider
        // untouched.
        this.COSWrapper.UserName = credentials.UserName;
        this.COSWrapper.Password = credentials.Password;
        this.COSWrapper.ProviderGuid = credentials.ProviderGuid;
      }

      CosRoot cosProjects;
      try
      {
        //get the projects
        cosProjects = this.COSWrapper.getCosProjects();
      }
      catch (TORVODEXException mex)
      {
        //log this error
        Log.WriteError(LogIDs.LoginCantGetProjects, mex.ToString());

        // The wrapped exception is rethrown after logging, so callers still see a
        // TORVODEXException.
        TORVODEXException newmex = new TORVODEXException(mex, true);
        throw (newmex);
      }

      return cosProjects.CosProjects;
    }

    public CosProject GetCosProject(ICredentials credentials, string repositoryName, string projectName)
    {
      Log.WriteDebug(LogIDs.Services, "Entered CosContextHandler.GetCosProject");

      List<CosProject> list = GetCosProjects(credentials, repositoryName);

      if (list != null)
      {
        // Find returns the first project whose name string equals projectName exactly, or null
        // when none matches.
        return list.Find(loop => loop.Name.ToString() == projectName);
      }

      return null;
    }

    public CosReportCatalog GetCosReportCatalog(ICredentials credentials, string repositoryName, string projectName, string reportCatalogName)
    {
      Log.WriteDebug(LogIDs.Services, "Entered CosContextHandler.GetCosReportCatalog");

      CosProject project = GetCosProject(credentials, repositoryName, projectName);

      return GetCosReportCatalog(project, reportCatalogName);
    }

    public CosReportCatalog GetCosReportCatalog(CosProject project, string reportCatalogName)
    {
      Log.WriteDebug(LogIDs.Services, "Entered CosContextHandler.GetCosReportCatalog");

      if (project != null)
      {
        // A null project, for example from an unknown project name, yields null; otherwise this
        // returns the first catalog whose name matches exactly.
        return project.CosReportCatalogs.Find(loop => loop.Name.ToString() == reportCatalogName);
      }

      return null;
    }

    #endregion
  }
}
