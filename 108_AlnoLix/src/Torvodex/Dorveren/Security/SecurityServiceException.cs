/*
 * Exception type for security service errors, built from a plain message or a format string with
 * arguments, with an optional inner exception.
 */
using System;

namespace Torvodex.Dorveren.Security
{
    /// <summary>
    /// Exception raised by the security service.
    /// </summary>
    public sealed class SecurityServiceException : Exception
    {
        public SecurityServiceException(string error)
            : base(error)
        {
        }
        /// <summary>
        /// The message is built by string.Format, which throws a FormatException if the format
        /// refers to an argument that isn't supplied.
        /// </summary>
        public SecurityServiceException(string format, params object[] parameters)
            : base(string.Format(format, parameters))
        {
        }
        public SecurityServiceException(Exception inner, string error)
            : base(error, inner)
        {
        }
        /// <summary>
        /// The inner exception comes first here, the reverse of the base Exception constructor's
        /// order.
        /// </summary>
        public SecurityServiceException(Exception inner, string format, params object[] parameters)
            : base(string.Format(format, parameters), inner)
        {
        }
    }
}
