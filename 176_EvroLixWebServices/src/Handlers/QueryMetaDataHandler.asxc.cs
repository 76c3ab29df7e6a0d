/*
 * Entry handler for metadata requests coming from a query report service. It picks a request
 * handler by which MetaDataRequest parameter is present, then runs Initialize and Validate. Only
 * when validation passes does it ensure a logon, if the request needs one, and Execute. Finally it
 * asks the request for a response writer. Any exception along the way, including an unknown
 * request type, is answered through an ExceptionResponseWriter instead of propagating. The handler
 * uses session state, which the logon check depends on.
 */
using System;
using System.Web;
using EvroLix.WebServices.Services;
using EvroLix.WebServices.Handlers.Logon;
using EvroLix.WebServices.Handlers.RepositoryInfo;


namespace EvroLix.WebServices.Handlers
{
    /// <summary>
    /// Generic Filter to handle certain requests if they came from the
    /// QueryReportService
    /// </summary>
    public class QueryMetaDataHandler : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        /// <summary>
        /// Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"></see> instance.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.Web.IHttpHandler"></see> instance is reusable; otherwise, false.
        /// </returns>
        public bool IsReusable
        {
            // Returning false makes ASP.NET create a new handler instance for every request.
            get { return false; }
        }

        /// <summary>
        /// Processes a web request
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                Log.WriteDebug(LogIDs.HttpHandler, "Entered QueryMetaDataHandler.ProcessRequest");
                // GetRequest throws when no known parameter is present, and that exception lands
                // in the catch below.
                IMetaDataRequest request = GetRequest(context.Request);
                Log.WriteDebug(LogIDs.HttpHandler, "Entered QueryMetaDataHandler.ProcessRequest: Initialize request");
                request.Initialize();
                Log.WriteDebug(LogIDs.HttpHandler, "Entered QueryMetaDataHandler.ProcessRequest: Validate request");
                // When validation fails, Execute and logon are skipped, but the request's response
                // writer is still used, so the request reports its own validation outcome.
                if (request.Validate())
                {
                    Log.WriteDebug(LogIDs.HttpHandler, "Entered QueryMetaDataHandler.ProcessRequest: Requires Logon");
                    // Logon happens after validation and before Execute, so Execute can rely on an
                    // active session for the requested repository.
                    if (request.RequiresLogon)
                    {
                        EnsureLogOn(request);
                    }
                    Log.WriteDebug(LogIDs.HttpHandler, "Entered QueryMetaDataHandler.ProcessRequest: Execute Request");
                    request.Execute();
                }
                Log.WriteDebug(LogIDs.HttpHandler, "Entered QueryMetaDataHandler.ProcessRequest: Get ResponseCreator");
                IMetaDataResponseWriter response = request.GetResponseCreator();
                response.Write();
            }
            catch (Exception exc)
            {
                Log.WriteDebug(LogIDs.HttpHandler, "Entered QueryMetaDataHandler.ProcessRequest: Get Exception ResponseCreator");
                // A failure in any step, including writing the normal response, is reported by
                // this writer in place of the regular response.
                IMetaDataResponseWriter response = new ExceptionResponseWriter(exc);
                response.Write();
            }
        }

        /// <summary>
        /// Returns a filter appropriate for the current request
        /// </summary>
        /// <returns></returns>
        private IMetaDataRequest GetRequest(HttpRequest request)
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered QueryMetaDataHandler.GetRequest");
            IRequestHelper helper = ServiceLocator.Instance.GetService<IRequestHelper>();
            // The checks run in a fixed order and the first match wins: a request carrying both
            // FilterReports and Logon parameters is treated as FilterReports.
            if (helper.ContainsParam(request, "MetaDataRequest.FilterReports"))
            {
                return new FilterReports.RequestHandler();
            }
            if (helper.ContainsParam(request, "MetaDataRequest.Logon"))
            {
                return new Logon.RequestHandler();
            }
            if (helper.ContainsParam(request, "MetaDataRequest.Logout"))
            {
                return new Logout.RequestHandler();
            }
            if (helper.ContainsParam(request, "MetaDataRequest.RepositoryInfo"))
            {
                return new RepositoryInfo.RequestHandler();
            }
            if (helper.ContainsParam(request, "MetaDataRequest.ReportRoot"))
            {
                return new ReportRoot.RequestHandler();
            }
            if (helper.ContainsParam(request, "MetaDataRequest.ReportNode"))
            {
                return new ReportNode.RequestHandler();
            }
            if (helper.ContainsParam(request, "MetaDataRequest.ReportTree"))
            {
                return new ReportTree.RequestHandler();
            }
            throw new Exception("No appropriate filter handler found");
        }

        /// <summary>
        /// ensures logon at the onVision service.
        /// if there are problems regarding identical information 
        /// an exception will be thrown.
        /// additionally a direct performs a logout which refreshes the session context appropriate
        /// eg. a web report opened by double click sets certain session variables TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.DirectLinkWebReportName
        /// etc. so that a logout resets these varibales
        /// </summary>
        /// <param name="request"></param>
        /// <exception cref="EvroLix.WebServices.DirectLinkSingleReportCatalogException">
        /// thrown if already logged on and connection information of request 
        /// is not identical to the connection information of the WebHost instance.
        /// </exception>
        private void EnsureLogOn(IMetaDataRequest request)
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered QueryMetaDataHandler.EnsureLogOn");
            ILoginFromService login = ServiceLocator.Instance.GetService<ILoginFromService>();
            // When a login already exists, the repository, project and report catalog must all
            // match it; otherwise DirectLinkSingleReportCatalogException is thrown.
            if (login.IsLoggedIn &&
                !login.HasIdenticalInformation(
                request.Parameters.RepositoryName,
                request.Parameters.ProjectName,
                request.Parameters.ReportCatalogName))
            {
                throw new DirectLinkSingleReportCatalogException();
            }

            // A new login is attempted only when none exists; a matching existing login is reused
            // without logging in again.
            if (!login.IsLoggedIn)
            {
                login.Login(
                    request.Parameters.RepositoryName,
                    request.Parameters.ProjectName,
                    request.Parameters.ReportCatalogName,
                    request.Parameters.Credentials);
            }
        }
    }
}
