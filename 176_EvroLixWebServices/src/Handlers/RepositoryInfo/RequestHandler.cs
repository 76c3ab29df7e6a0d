/*
 * Answers metadata requests that browse repository content one level at a time, and needs no
 * logon. The JSON request text is deserialized into a RepositoryInfoRequestDefinition. Execute
 * then chooses the level to list from the parts the request names and stores a matching response
 * writer. GetResponseCreator returns that writer afterwards.
 */
using System.Web.Script.Serialization;

using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;
using RequestDefinition = ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.RepositoryInfo.RepositoryInfoRequestDefinition;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services.Credentials;
using EvroLix.WebServices.Services;
using EvroLix.WebServices.Services.Credentials;
using ICredentialsFactory = EvroLix.WebServices.Services.Credentials.ICredentialsFactory;

namespace EvroLix.WebServices.Handlers.RepositoryInfo
{
  internal class RequestHandler : RequestHandlerBase
  {
    public const string METADATAREQUEST_PARAM_NAME = "MetaDataRequest.RepositoryInfo";
    private IMetaDataResponseWriter _responseWriter;

    public RequestHandler()
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.RequestHandler.ctor");
    }

    public override string RequestParameterName
    {
      get { return METADATAREQUEST_PARAM_NAME; }
    }

    protected override RequestDefinitionBase Deserialize()
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.RequestHandler.Deserialize");

      JavaScriptSerializer jss = new JavaScriptSerializer();

      string metaDataRequest = GetMetaDataRequest();
      return jss.Deserialize<RequestDefinition>(metaDataRequest);
    }

    public override void Execute()
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.RequestHandler.Execute");  
      var builder = ServiceLocator.Instance.GetService<ISimpleCosObjectBuilder>();
      ServiceLocator.Instance.GetService<ICredentialsFactory>();
      var credentials = Parameters.Credentials;

      // With no repository named, all repositories are listed and no credentials are used.
      if (!RequestDefinition.HasRepository)
      {
        var repositories = builder.GetRepositories();
        _responseWriter = new RepositoryResponseWriter(repositories);
        return;
      }

      // A repository without a project or report catalog lists that repository's projects for the
      // caller's credentials.
      if (RequestDefinition.HasRepository &&
        !RequestDefinition.HasProject
        && !RequestDefinition.HasReportCatalog)
      {
        var projects = builder.GetProjects(credentials, RequestDefinition.Repository);
        _responseWriter = new ProjectResponseWriter(projects);
        return;
      }

      // A repository and project without a catalog list the project's report catalogs. Any other
      // combination, such as one that names a report catalog, sets no writer, so
      // GetResponseCreator returns null.
      if (RequestDefinition.HasRepository &&
        RequestDefinition.HasProject &&
        !RequestDefinition.HasReportCatalog)
      {
        var reportCatalogs = builder.GetReportCatalogs(credentials, RequestDefinition.Repository, RequestDefinition.Project);
        _responseWriter = new ReportCatalogResponseWriter(reportCatalogs);
      }
    }

    public override IMetaDataResponseWriter GetResponseCreator()
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.RequestHandler.GetResponseCreator");  
      return _responseWriter;
    }

    public override bool RequiresLogon
    {
      get { return false; }
    }
  }
}
