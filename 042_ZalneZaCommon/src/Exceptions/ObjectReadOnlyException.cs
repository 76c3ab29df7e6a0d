/*
 * Signals an attempt to change an object marked read only. Overloads taking an event id forward it
 * to CommonException unchanged, and the rest fix it at 35. Every form optionally adds an inner
 * exception and format arguments, so callers pick the overload by which of those they have.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
    [Serializable]
    public class ObjectReadOnlyException : CommonException
    {
        public ObjectReadOnlyException(Type type, int eventId, string message)
            : base(type, eventId, message)
        {
        }

        public ObjectReadOnlyException(Type type, int eventId, string message, params object[] args)
            : base(type, eventId, message, args)
        {
        }

        public ObjectReadOnlyException(Type type, int eventId, Exception innerException, string message)
            : base(type, eventId, innerException, message)
        {
        }

        public ObjectReadOnlyException(Type type, int eventId, Exception innerException, string message, params object[] args)
            : base(type, eventId, innerException, message, args)
        {
        }

        /// <summary>
        /// Chains to the explicit event id overload with 35 and a default message, giving the same
        /// result the (type, message) overload would.
        /// </summary>
        public ObjectReadOnlyException(Type type)
            : this(type, 35, "Object is marked as read only.")
        { } // Constructor

        public ObjectReadOnlyException(Type type, string message)
            : base(type, 35, message)
        { } // Constructor

        public ObjectReadOnlyException(Type type, string message, params object[] args)
            : base(type, 35, message, args)
        { } // Constructor

        /// <summary>
        /// Keeps the cause as the inner exception, still with event id 35.
        /// </summary>
        public ObjectReadOnlyException(Type type, Exception innerException, string message)
            : base(type, 35, innerException, message)
        { } // Constructor

        public ObjectReadOnlyException(Type type, Exception innerException, string message, params object[] args)
            : base(type, 35, innerException, message, args)
        { } // Constructor

        /// <summary>
        /// Deserialization constructor; there are no fields of its own to restore.
        /// </summary>
        protected ObjectReadOnlyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { } // Constructor
    } // Class

} // Namespace
