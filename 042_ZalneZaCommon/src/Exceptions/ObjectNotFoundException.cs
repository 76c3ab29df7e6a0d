/*
 * Signals that a requested object was not found. Unlike its sibling exceptions, the overloads
 * without an event id call the CommonException constructors that take none, so this class fixes no
 * event id of its own. Overloads with an id forward it unchanged, and each form optionally takes
 * an inner exception and format arguments.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
    [Serializable]
    public class ObjectNotFoundException : CommonException
    {
        /// <summary>
        /// Chains to the (type, message) overload, which passes no event id to the base.
        /// </summary>
        public ObjectNotFoundException(Type type)
            : this(type, "Object not found.")
        { } // Constructor

        public ObjectNotFoundException(Type type, int eventId, string message)
            : base(type, eventId, message)
        { } // Constructor

        public ObjectNotFoundException(Type type, int eventId, string message, params object[] args)
            : base(type, eventId, message, args)
        { } // Constructor

        public ObjectNotFoundException(Type type, int eventId, Exception innerException, string message)
            : base(type, eventId, innerException, message)
        { } // Constructor

        public ObjectNotFoundException(Type type, int eventId, Exception innerException, string message, params object[] args)
            : base(type, eventId, innerException, message, args)
        { } // Constructor

        /// <summary>
        /// The message goes straight to the base with no event id, leaving that choice to
        /// CommonException.
        /// </summary>
        public ObjectNotFoundException(Type type, string message)
            : base(type, message)
        { } // Constructor

        public ObjectNotFoundException(Type type, string message, params object[] args)
            : base(type, message, args)
        { } // Constructor

        public ObjectNotFoundException(Type type, Exception innerException, string message)
            : base(type, innerException, message)
        { } // Constructor

        public ObjectNotFoundException(Type type, Exception innerException, string message, params object[] args)
            : base(type, innerException, message, args)
        { } // Constructor

        /// <summary>
        /// Runtime deserialization constructor; the class adds no fields, so CommonException
        /// restores all of its state.
        /// </summary>
        protected ObjectNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { } // Constructor
    } // Class
} // Namespace
