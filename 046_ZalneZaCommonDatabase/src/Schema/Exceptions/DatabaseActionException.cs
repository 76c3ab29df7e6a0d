namespace ZalneZa.Common.Database.Schema.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    using ZalneZa.Common.Database.Internal;

    /// <summary>
    /// The exception that is thrown when an error occurs while accessing the database.
    /// </summary>
    [Serializable]
    public class DatabaseActionException : DatabaseSchemaException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="message">The message.</param>
        /// <remarks>The <see cref="TraceEventType"/> is set to <see cref="TraceEventType.DatabaseAction"/>.</remarks>
        public DatabaseActionException(Type type, string message)
            : base(type, TraceEventType.DatabaseAction, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The format arguments.</param>
        /// <remarks>The <see cref="TraceEventType"/> is set to <see cref="TraceEventType.DatabaseAction"/>.</remarks>
        public DatabaseActionException(Type type, string message, params object[] args)
            : base(type, TraceEventType.DatabaseAction, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="message">The message.</param>
        /// <remarks>The <see cref="TraceEventType"/> is set to <see cref="TraceEventType.DatabaseAction"/>.</remarks>
        public DatabaseActionException(Type type, Exception innerException, string message)
            : base(type, TraceEventType.DatabaseAction, innerException, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The format arguments.</param>
        /// <remarks>The <see cref="TraceEventType"/> is set to <see cref="TraceEventType.DatabaseAction"/>.</remarks>
        public DatabaseActionException(Type type, Exception innerException, string message, params object[] args)
            : base(type, TraceEventType.DatabaseAction, innerException, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected DatabaseActionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
