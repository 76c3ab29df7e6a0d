/*
 * Answers the report-root request. It deserializes the JSON request definition, loads the top of
 * the report tree through ReportTreeHandler, and keeps the result in a ReportTreeResponseWriter.
 * Execute must run before GetResponseCreator, because the writer is only created in Execute.
 */
using System.Web.Script.Serialization;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers;
using EvroLix.WebServices.Handlers.ReportTree;
using RequestDefinition = ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.ReportRoot.ReportRootRequestDefinition;

namespace EvroLix.WebServices.Handlers.ReportRoot
{
    /// <summary>The top level of the report tree (all of it when the request is recursive).</summary>
    internal class RequestHandler : RequestHandlerBase
    {
        public const string METADATAREQUEST_PARAM_NAME = "MetaDataRequest.ReportRoot";
        /// <summary>
        /// Null until Execute runs; GetResponseCreator returns this field as it is.
        /// </summary>
        private IMetaDataResponseWriter _responseWriter;

        public RequestHandler()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportRoot.RequestHandler.ctor");
        }

        public override string RequestParameterName
        {
            get { return METADATAREQUEST_PARAM_NAME; }
        }

        public override bool RequiresLogon
        {
            get { return true; }
        }

        protected override RequestDefinitionBase Deserialize()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportRoot.RequestHandler.Deserialize");
            // The JSON text from GetMetaDataRequest is parsed into a ReportRootRequestDefinition
            // with JavaScriptSerializer.
            return new JavaScriptSerializer().Deserialize<RequestDefinition>(GetMetaDataRequest());
        }

        public override void Execute()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportRoot.RequestHandler.Execute");
            // The as-cast yields null when the stored definition has another type. The load then
            // treats the request as not recursive.
            var requestDef = this.RequestDefinition as RequestDefinition;
            // The handler works on the session's LodReportTree from
            // TORVODEXSessionVariables.Instance, and LoadRoot gets true only for a recursive
            // request.
            ReportTreeHandler handler = new ReportTreeHandler(TORVODEXSessionVariables.Instance.LodReportTree);
            _responseWriter = new ReportTreeResponseWriter(handler.LoadRoot(requestDef != null && requestDef.Recursive));
        }

        public override IMetaDataResponseWriter GetResponseCreator()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportRoot.RequestHandler.GetResponseCreator");
            return _responseWriter;
        }
    }
}
