using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Exceptions
{
    using System.Data.Common;

    using ZalneZa.Common.Exceptions;

    /// <summary>
    /// The <see cref="CommonException"/> thrown when database errors occur.
    /// </summary>
    [Serializable]
    public class DatabaseException : CommonException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="message">The message.</param>
        public DatabaseException(Type type, int eventId, string message)
           : base(type, eventId, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The format arguments.</param>
        public DatabaseException(Type type, int eventId, string message, params object[] args)
           : base(type, eventId, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="ex">The inner exception.</param>
        /// <param name="message">The message.</param>
        public DatabaseException(Type type, int eventId, DbException ex, string message)
           : base(type, eventId, ex, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="ex">The inner exception.</param>
        /// <param name="message">The message.</param>
        public DatabaseException(Type type, int eventId, Exception ex, string message)
            : base(type, eventId, ex, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="ex">The inner exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The format arguments.</param>
        public DatabaseException(Type type, int eventId, DbException ex, string message, params object[] args)
            : base(type, eventId, ex, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="ex">The inner exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The format arguments.</param>
        public DatabaseException(Type type, int eventId, Exception ex, string message, params object[] args)
           : base(type, eventId, ex, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected DatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
