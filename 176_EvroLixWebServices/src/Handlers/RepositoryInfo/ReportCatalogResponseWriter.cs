/*
 * Answers a report-catalog request under the name "MetaDataResponse.ReportCatalogInfo". The
 * constructor keeps the given list by reference, and Write later passes that same list to
 * WriteResultsToResponse. Any change made to the list between construction and Write therefore
 * shows up in the response.
 */
using System.Collections.Generic;
using System.Web;

using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace EvroLix.WebServices.Handlers.RepositoryInfo
{
    internal class ReportCatalogResponseWriter : ResponseWriterBase
    {
        public const string METADATARESPONSE_PARAM_NAME = "MetaDataResponse.ReportCatalogInfo";
        private List<SimpleReportCatalog> _reportCatalogs;
        public ReportCatalogResponseWriter(List<SimpleReportCatalog> reportCatalogs)
            : base()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.ReportCatalogResponseWriter.ctor");
            _reportCatalogs = reportCatalogs;
        }


        public override string ResponseParameterName
        {
            get { return METADATARESPONSE_PARAM_NAME; }
        }

        public override void Write()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.ReportCatalogResponseWriter.Write");

            WriteResultsToResponse(_reportCatalogs);
        }
    }
}
