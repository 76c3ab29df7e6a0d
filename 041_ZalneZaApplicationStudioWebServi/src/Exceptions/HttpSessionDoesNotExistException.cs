/*
 * Declares a message-only exception type that adds nothing to Exception beyond its two
 * pass-through constructors.
 */
using System;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions
{
    public class HttpSessionDoesNotExistException : Exception
    {
        public HttpSessionDoesNotExistException(string message) : base(message) {}

        public HttpSessionDoesNotExistException(string message, Exception innerException) : base(message, innerException) { }
    }
}
