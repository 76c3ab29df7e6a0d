/*
 * Signals that an object being added is already present. The overloads come in two groups: those
 * taking an explicit event id forward it unchanged to CommonException, and those without one fix
 * it at 34. Each group accepts an optional inner exception and optional format arguments.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions
{
    [Serializable]
    public class ObjectAlreadyExistException : CommonException
    {
        public ObjectAlreadyExistException(Type type, int eventId, string message)
            : base(type, eventId, message)
        { } // Constructor

        public ObjectAlreadyExistException(Type type, int eventId, string message, params object[] args)
            : base(type, eventId, message, args)
        { } // Constructor

        public ObjectAlreadyExistException(Type type, int eventId, Exception innerException, string message)
            : base(type, eventId, innerException, message)
        { } // Constructor

        public ObjectAlreadyExistException(Type type, int eventId, Exception innerException, string message, params object[] args)
            : base(type, eventId, innerException, message, args)
        { } // Constructor

        /// <summary>
        /// Chains to the (type, message) overload, so the default message is raised with event id
        /// 34.
        /// </summary>
        public ObjectAlreadyExistException(Type type)
            : this(type, "Object already exist.")
        { } // Constructor

        public ObjectAlreadyExistException(Type type, string message)
            : base(type, 34, message)
        { } // Constructor

        public ObjectAlreadyExistException(Type type, string message, params object[] args)
            : base(type, 34, message, args)
        { } // Constructor

        /// <summary>
        /// Keeps the causing exception as the inner exception while still using event id 34.
        /// </summary>
        public ObjectAlreadyExistException(Type type, Exception innerException, string message)
            : base(type, 34, innerException, message)
        { } // Constructor

        public ObjectAlreadyExistException(Type type, Exception innerException, string message, params object[] args)
            : base(type, 34, innerException, message, args)
        { } // Constructor

        /// <summary>
        /// Needed for runtime deserialization; the class adds no fields, so CommonException
        /// restores all of its state.
        /// </summary>
        protected ObjectAlreadyExistException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { } // Constructor
    } // Class
} // Namespace
