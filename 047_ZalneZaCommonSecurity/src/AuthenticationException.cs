/*
 * Exception for a failed sign-in whose event id is fixed by its constructors, so callers supply
 * only the source type, the message and optionally an inner exception or format arguments. The
 * protected constructor lets serialization rebuild it.
 */
namespace ZalneZa.Common.Security
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A failed authentication (event id LogId.Authentication).
    /// </summary>
    [Serializable]
    public class AuthenticationException : SecurityException
    {
        public AuthenticationException(Type type, Exception innerException, string message)
            : base(type, LogId.Authentication, innerException, message)
        {
        }

        public AuthenticationException(Type type, string message, params object[] args)
            : base(type, LogId.Authentication, message, args)
        {
        }

        protected AuthenticationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
