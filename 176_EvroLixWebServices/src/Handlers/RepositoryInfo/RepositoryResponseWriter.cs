/*
 * Writes the list of repository names as the response to a repository-info metadata request. The
 * constructor only keeps the list it is given. Write logs its entry and passes that same list to
 * the inherited WriteResultsToResponse. ResponseParameterName reports the constant name.
 */
using System.Collections.Generic;
using System.Web.Services;
using AlnoLix.ServerAPI;
using EvroLix.WebServices.Commands;

namespace EvroLix.WebServices.Handlers.RepositoryInfo
{
    class RepositoryResponseWriter : ResponseWriterBase
    {
        public const string METADATARESPONSE_PARAM_NAME = "MetaDataResponse.RepositoryInfo";
        private List<string> _repositories;

        public RepositoryResponseWriter(List<string> repositories)
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.RepositoryResponseWriter.ctor");
            _repositories = repositories;
        }

        public override string ResponseParameterName
        {
            get { return METADATARESPONSE_PARAM_NAME; }
        }

        public override void Write()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.RepositoryResponseWriter.Write");
            WriteResultsToResponse(_repositories);
        }
    }
}
