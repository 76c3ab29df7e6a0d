/*
 * Writes the list of SimpleProject objects given to the constructor into the response under the
 * parameter name MetaDataResponse.ProjectInfo. The constructor only stores the list. Write passes
 * it unchanged to the base WriteResultsToResponse, so the response holds the list as it stands
 * when Write runs.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace EvroLix.WebServices.Handlers.RepositoryInfo
{
    using LogIDs = EvroLix.WebServices.LogIDs;

    /// <summary>
    /// Project Response Writer class
    /// </summary>
    internal class ProjectResponseWriter : ResponseWriterBase
    {
        #region constants
        /// <summary>
        /// METADATARESPONSE_PARAM_NAME constant
        /// </summary>
        public const string METADATARESPONSE_PARAM_NAME = "MetaDataResponse.ProjectInfo";
        #endregion

        /// <summary>
        /// The projects
        /// </summary>
        private List<SimpleProject> _projects;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectResponseWriter(List<SimpleProject> projects)
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.ProjectResponseWriter.ctor");

            // The caller's list reference is kept, not a copy, so changes made to that list before
            // Write appear in the response; a null list is stored as it is.
            _projects = projects;
        }

        /// <summary>
        /// Response parameter name
        /// </summary>
        public override string ResponseParameterName
        {
            get { return METADATARESPONSE_PARAM_NAME; }
        }

        /// <summary>
        /// Write
        /// </summary>
        public override void Write()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered RepositoryInfo.ProjectResponseWriter.Write");

            WriteResultsToResponse(this._projects);
        }
    }
}
