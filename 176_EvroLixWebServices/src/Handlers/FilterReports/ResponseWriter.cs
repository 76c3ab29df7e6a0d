/*
 * Writes the list of reports that passed the filter to the response under
 * MetaDataResponse.FilterReports, using the base writer's WriteResultsToResponse.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;

namespace EvroLix.WebServices.Handlers.FilterReports
{
    /// <summary>Writes the reports that passed the filter.</summary>
    internal class ResponseWriter : ResponseWriterBase
    {
        public const string METADATARESPONSE_PARAM_NAME = "MetaDataResponse.FilterReports";

        private readonly List<Report> _reports;

        public ResponseWriter(List<Report> reports, UrlParameters parameters)
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered FilterReports.ResponseWriter.ctor");
            _reports = reports;
        }

        public override string ResponseParameterName
        {
            get { return METADATARESPONSE_PARAM_NAME; }
        }

        public override void Write()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered FilterReports.ResponseWriter.Write");
            // The list is written exactly as the constructor received it; nothing here filters or
            // sorts it again.
            WriteResultsToResponse(_reports);
        }
    }
}
