/*
 * Handles the report-tree metadata request. Deserialize reads the JSON request into a
 * ReportNodeRequestDefinition, Execute loads the report tree from the session using its Recursive
 * flag, and GetResponseCreator returns the writer that Execute built. The calls must happen in
 * that order, because the writer is only set by Execute. Because logon is required, the handler
 * works only in a logged-on session.
 */
using EvroLix.WebServices.Services;

using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.ReportNode;

namespace EvroLix.WebServices.Handlers.ReportTree
{
    internal class RequestHandler : RequestHandlerBase
    {
        /// <summary>
        /// The request parameter name returned by RequestParameterName.
        /// </summary>
        public const string METADATAREQUEST_PARAM_NAME = "MetaDataRequest.ReportTree";

        /// <summary>
        /// Null until Execute has run.
        /// </summary>
        private IMetaDataResponseWriter _responseWriter;

        public RequestHandler()
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.HttpHandler, "Entered ReportTree.RequestHandler.ctor");       
        }

        public override string RequestParameterName
        {
            get { return METADATAREQUEST_PARAM_NAME; }
        }

        public override void Execute()
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.HttpHandler, "Entered ReportTree.RequestHandler.Execute");

            var reportNodeRequestDefinition = RequestDefinition as ReportNodeRequestDefinition;

            // A missing definition, or one of another type, means a non-recursive load.
            bool recursive = (reportNodeRequestDefinition != null) ? reportNodeRequestDefinition.Recursive : false;

            // The tree comes from the session, so each user sees their own report tree.
            ReportTreeHandler treeHandler = new ReportTreeHandler(TORVODEXSessionVariables.Instance.LodReportTree);
            var reportNodes = treeHandler.LoadRoot(recursive);

            // Kept in a field so that the later call to GetResponseCreator can hand it out.
            _responseWriter = new ReportTreeResponseWriter(reportNodes);
        }

        protected override ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.RequestDefinitionBase Deserialize()
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.HttpHandler, "Entered ReportTree.RequestHandler.Deserialize");

            // The serializer reads from a stream, so the JSON string is converted to UTF-16 bytes
            // and wrapped in a MemoryStream.
            string requestJson = GetMetaDataRequest();
            // Deserialize the request from the POST data
            using (var stream = new System.IO.MemoryStream(System.Text.Encoding.Unicode.GetBytes(requestJson)))
            {
                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ReportNodeRequestDefinition));
                // The as-cast gives null if the object read is not a ReportNodeRequestDefinition.
                return ser.ReadObject(stream) as ReportNodeRequestDefinition;
            }
        }

        /// <summary>
        /// Get the writer that has to be passed on.
        /// </summary>
        /// <returns>
        /// The <see cref="IMetaDataResponseWriter"/>.
        /// </returns>
        public override IMetaDataResponseWriter GetResponseCreator()
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.HttpHandler, "Entered ReportTree.RequestHandler.GetResponseCreator");

            // Returns null if Execute has not run yet.
            return _responseWriter;
        }

        /// <summary>
        /// Is this tree handler is client session related
        /// </summary>
        public override bool RequiresLogon
        {
            // Always true: the tree is read from session state tied to a logged-on user.
            get { return true; }
        }
    }
}
