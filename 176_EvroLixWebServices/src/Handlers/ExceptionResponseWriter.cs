/*
 * Turns an exception into a JsonException holding its message, source and full type name. The base
 * writer then writes it under the MetaDataResponse.Exception parameter.
 */
using System;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions;

namespace EvroLix.WebServices.Handlers
{
    /// <summary>
    /// Writes a failed request's exception as the JSON the clients read under "MetaDataResponse.Exception".
    /// </summary>
    internal class ExceptionResponseWriter : ResponseWriterBase
    {
        public const string METADATARESPONSE_PARAM_NAME = "MetaDataResponse.Exception";

        private readonly Exception _exception;

        public ExceptionResponseWriter(Exception exception)
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered ExceptionResponseWriter.ctor");
            _exception = exception;
        }

        public override string ResponseParameterName
        {
            get { return METADATARESPONSE_PARAM_NAME; }
        }

        public override void Write()
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered ExceptionResponseWriter.Write");
            // Only these three values are sent, so inner exceptions and the stack trace never
            // appear in the response. Type is the full name, such as
            // System.InvalidOperationException.
            WriteResultsToResponse(new JsonException
            {
                Message = _exception.Message,
                Source = _exception.Source,
                Type = _exception.GetType().FullName
            });
        }
    }
}
