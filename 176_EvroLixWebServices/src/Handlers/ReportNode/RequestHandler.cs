/*
 * Serves a metadata request for a single report node, and only for a logged-on user. Deserialize
 * parses the JSON request text into a ReportNodeRequestDefinition. Execute loads the requested
 * report from the report tree kept in the session. GetResponseCreator hands back the writer that
 * Execute built, so Execute must run first.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;

using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers;
using EvroLix.WebServices.Handlers.ReportTree;
using RequestDefinition = ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.ReportNode.ReportNodeRequestDefinition;

namespace EvroLix.WebServices.Handlers.ReportNode
{
  internal class RequestHandler : RequestHandlerBase
  {
    public const string METADATAREQUEST_PARAM_NAME = "MetaDataRequest.ReportNode";
    private IMetaDataResponseWriter _responseWriter;

    public RequestHandler()
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportNode.RequestHandler.ctor");
    }

    public override string RequestParameterName
    {
      get { return METADATAREQUEST_PARAM_NAME; }
    }

    protected override RequestDefinitionBase Deserialize()
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportNode.RequestHandler.Deserialize");

      JavaScriptSerializer jss = new JavaScriptSerializer();
      string metaDataRequest = GetMetaDataRequest();
      return jss.Deserialize<RequestDefinition>(metaDataRequest);
    }

    public override void Execute()
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportNode.RequestHandler.Execute");
      var requestDef = this.RequestDefinition as RequestDefinition;

      // An invalid or wrongly typed request leaves _responseWriter null, and GetResponseCreator
      // then returns null.
      if (requestDef != null && requestDef.IsValid)
      {
        ReportTreeHandler handler = new ReportTreeHandler(TORVODEXSessionVariables.Instance.LodReportTree);
        SimpleReport report = handler.Load(requestDef.ReportId);
        // The single report is wrapped in a one-item list so the response writer used for report
        // trees can render it.
        _responseWriter = new Handlers.ReportTree.ReportTreeResponseWriter(new List<SimpleReport>() { report });
      }
    }

    public override IMetaDataResponseWriter GetResponseCreator()
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportNode.RequestHandler.Deserialize");
      return _responseWriter;
    }

    public override bool RequiresLogon
    {
      get { return true; }
    }
  }
}
