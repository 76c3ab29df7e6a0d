using System;

namespace EltaNor.Common.Exceptions
{
    // This interface is an internal contract for exception builders.
    // Each throws an exception of the defined type only
    // with the message specified and, if needed, the inner exception
    // object.
    // The provider for the reporting exception builder can be THE
    // object model, accessible via its Service() method
    public interface IReportingExceptionBuilder
    {
        /// <summary>
        /// Throw raises the exception, whereas Create only returns it for the caller to throw.
        /// </summary>
        void Throw(string description);
        void Throw(string description, Exception e);

        Exception Create(string description);
        Exception Create(string description, Exception e);
    }
}
