/*
 * Handles the logout request. It does not ask for a logon, calls the registered ILogoutFromService
 * to log out, and answers through a new ResponseWriter.
 */
using EvroLix.WebServices.Services;

namespace EvroLix.WebServices.Handlers.Logout
{
    using LogIDs = EvroLix.WebServices.LogIDs;

    class RequestHandler : RequestHandlerBase
    {
        public const string METADATAREQUEST_PARAM_NAME = "MetaDataRequest.Logout";

        public RequestHandler()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered Logout.RequestHandler.ctor");
        }

        public override string RequestParameterName
        {
            get { return METADATAREQUEST_PARAM_NAME; }
        }

        /// <summary>
        /// Returns false, so this handler does not ask for a logon, unlike handlers whose
        /// RequiresLogon returns true.
        /// </summary>
        public override bool RequiresLogon
        {
            get { return false; }
        }

        public override void Execute()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered Logout.RequestHandler.Execute");
            // The service is resolved at call time from ServiceLocator.Instance, so whichever
            // ILogoutFromService is registered at that moment performs the logout.
            ServiceLocator.Instance.GetService<ILogoutFromService>().Logout();
        }

        public override IMetaDataResponseWriter GetResponseCreator()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered Logout.RequestHandler.GetResponseCreator");
            return new ResponseWriter();
        }
    }
}
