namespace ZalneZa.Common.Database.Schema.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    using ZalneZa.Common.Database.Internal;

    /// <summary>
    /// The exception that is thrown when an error occurs that returns error detail information that less expressive then it should be.
    /// </summary>
    /// <remarks>
    /// Originally used with some Firebird error messages that do not provide appropriate error detail information.
    /// </remarks>
    [Serializable]
    public class DatabaseActionServerException : DatabaseActionException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionServerException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="message">The message.</param>
        /// <remarks>The <see cref="TraceEventType"/> is set to <see cref="TraceEventType.DatabaseAction"/>.</remarks>
        public DatabaseActionServerException(Type type, string message)
            : base(type, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionServerException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The format arguments.</param>
        /// <remarks>The <see cref="TraceEventType"/> is set to <see cref="TraceEventType.DatabaseAction"/>.</remarks>
        public DatabaseActionServerException(Type type, string message, params object[] args)
            : base(type, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionServerException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="message">The message.</param>
        /// <remarks>The <see cref="TraceEventType"/> is set to <see cref="TraceEventType.DatabaseAction"/>.</remarks>
        public DatabaseActionServerException(Type type, Exception innerException, string message)
            : base(type, innerException, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionServerException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The format arguments.</param>
        /// <remarks>The <see cref="TraceEventType"/> is set to <see cref="TraceEventType.DatabaseAction"/>.</remarks>
        public DatabaseActionServerException(Type type, Exception innerException, string message, params object[] args)
            : base(type, innerException, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseActionServerException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected DatabaseActionServerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
