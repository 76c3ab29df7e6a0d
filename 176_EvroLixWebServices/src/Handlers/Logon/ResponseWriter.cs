/*
 * Answers a logon request under the parameter name "MetaDataResponse.LogOn". Write logs its entry
 * and then hands a bare new object to the base WriteResultsToResponse as the payload.
 */
using System.Web;

using EvroLix.WebServices;
using AlnoLix.ServerAPI;
namespace EvroLix.WebServices.Handlers.Logon
{
    /// <summary>
    /// This will broadcast the LogOn Info as XML
    /// </summary>
    internal class ResponseWriter : ResponseWriterBase
    {

        /// <summary>
        /// The MetaDataResponse tag is prepended with the "MetaDataResponse." Using Microsoft.XmlSerializer (used in WSDataProvider) to 
        /// serialize and deserialize should use a "flattened" name indicating the element hierarchy
        /// </summary>
        public const string METADATARESPONSE_PARAM_NAME = "MetaDataResponse.LogOn";
        public ResponseWriter()
            : base()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered Logon.ResponseWriter.ctor");

        }

        public override string ResponseParameterName
        {
            get { return METADATARESPONSE_PARAM_NAME; }
        }

        public override void Write()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered Logon.ResponseWriter.Write");

            // A new empty object is the payload, so the response carries no logon fields from this
            // class.
            WriteResultsToResponse(new object());
        }
    }
}
