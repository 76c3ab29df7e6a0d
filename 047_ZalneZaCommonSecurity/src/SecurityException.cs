/*
 * Base exception for security failures. Each constructor hands the source type, the event id, the
 * message and any inner exception or format arguments straight to CommonException, and adds no
 * state of its own.
 */
namespace ZalneZa.Common.Security
{
    using System;
    using System.Runtime.Serialization;
    using ZalneZa.Common.Exceptions;

    /// <summary>
    /// A security failure, with the event id of its kind.
    /// </summary>
    [Serializable]
    public class SecurityException : CommonException
    {
        public SecurityException(Type type, int eventId, string message)
            : base(type, eventId, message)
        {
        }

        /// <summary>
        /// C# prefers the plain overload above when no extra values are given. Any call with one or
        /// more values after the message binds here.
        /// </summary>
        public SecurityException(Type type, int eventId, string message, params object[] args)
            : base(type, eventId, message, args)
        {
        }

        public SecurityException(Type type, int eventId, Exception innerException, string message)
            : base(type, eventId, innerException, message)
        {
        }

        public SecurityException(Type type, int eventId, Exception innerException, string message, params object[] args)
            : base(type, eventId, innerException, message, args)
        {
        }

        protected SecurityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
