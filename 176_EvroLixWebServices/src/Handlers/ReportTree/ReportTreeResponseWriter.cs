using System.Collections.Generic;

using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace EvroLix.WebServices.Handlers.ReportTree
{
  /// <summary>
  /// Implements ResponseWriterBase for the report tree.
  /// </summary>
  public class ReportTreeResponseWriter : ResponseWriterBase
  {
    /// <summary>
    /// The client looks up the tree response under this name, so both sides must use the same
    /// value.
    /// </summary>
    public const string METADATARESPONSE_PARAM_NAME = "MetaDataResponse.ReportTree";

    List<SimpleReport> _simpleReports;

    /// <summary>
    /// Initializing constructor.
    /// </summary>
    /// <param name="reports">List of SimpleReports to send to client.</param>
    public ReportTreeResponseWriter(List<SimpleReport> reports)
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportTreeResponseWriter.ctor");

      _simpleReports = reports;
    }

    /// <summary>
    /// ResponseParameterName implementation.
    /// </summary>
    public override string ResponseParameterName
    {
      get
      {
        return METADATARESPONSE_PARAM_NAME;
      }
    }

    /// <summary>
    /// Write implementation.
    /// </summary>
    public override void Write()
    {
      Log.WriteDebug(LogIDs.HttpHandler, "Entered ReportTreeResponseWriter.Write");

      WriteResultsToResponse(_simpleReports);
    }
  }
}
