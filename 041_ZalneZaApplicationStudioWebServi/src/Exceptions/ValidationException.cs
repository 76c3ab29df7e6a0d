/*
 * Declares a plain exception type whose two constructors forward the message and inner exception
 * to Exception.
 */
using System;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions
{
    public class ValidationException : System.Exception
    {
        public ValidationException(string message) : base(message) {}

        public ValidationException(string message, Exception innerException) : base(message, innerException) { }
    }
}
