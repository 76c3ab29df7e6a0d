/*
 * Writes the response to a logout request under the parameter name MetaDataResponse.LogOut. Logout
 * returns no data, so Write passes an empty object to the base WriteResultsToResponse.
 */
namespace EvroLix.WebServices.Handlers.Logout
{
    using LogIDs = EvroLix.WebServices.LogIDs;

    /// <summary>
    /// Response Writer class
    /// </summary>
    internal class ResponseWriter : ResponseWriterBase
    {
        #region constants
        /// <summary>
        /// METADATARESPONSE_PARAM_NAME constant
        /// </summary>
        public const string METADATARESPONSE_PARAM_NAME = "MetaDataResponse.LogOut";
        #endregion
        
        /// <summary>
        /// Constructor
        /// </summary>
        public ResponseWriter()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered Logout.ResponseWriter.ctor");
        }

        /// <summary>
        /// Response parameter name
        /// </summary>
        public override string ResponseParameterName
        {
            get { return ResponseWriter.METADATARESPONSE_PARAM_NAME; }
        }

        /// <summary>
        /// Write
        /// </summary>
        public override void Write()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered Logout.ResponseWriter.Write");

            // A new plain object with no members is passed, and the base class decides how it is
            // serialized into the response.
            WriteResultsToResponse(new object());
        }
    }
}
