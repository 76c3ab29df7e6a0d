/*
 * Declares an exception type with message and inner-exception constructors only, adding no state
 * of its own.
 */
using System;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions
{
    public class UserIsNotLoggedInException : Exception
    {
        public UserIsNotLoggedInException(string message) : base(message) {}

        public UserIsNotLoggedInException(string message, Exception innerException) : base(message, innerException) { }
    }
}
