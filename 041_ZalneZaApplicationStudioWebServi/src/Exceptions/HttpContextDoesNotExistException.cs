/*
 * Defines an exception type carrying only a message and an optional inner exception, with no added
 * state or behavior.
 */
using System;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions
{
    public class HttpContextDoesNotExistException : Exception
    {
        public HttpContextDoesNotExistException(string message) : base(message) {}

        public HttpContextDoesNotExistException(string message, Exception innerException) : base(message, innerException) { }
    }
}
