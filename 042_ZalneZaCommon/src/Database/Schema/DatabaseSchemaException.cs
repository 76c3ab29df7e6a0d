using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Database schema exception.
    /// </summary>
    [Serializable]
    public class DatabaseSchemaException : CommonException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaException" /> class.
        /// </summary>
        /// <param name="type">The type which raise this exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public DatabaseSchemaException(Type type, string message)
            : base(type, 55, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaException"/> class.
        /// </summary>
        /// <param name="type">The type which raise this exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">The arguments.</param>
        public DatabaseSchemaException(Type type, string message, params object[] args)
            : base(type, 55, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaException" /> class.
        /// </summary>
        /// <param name="type">The type which raise this exception.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public DatabaseSchemaException(Type type, Exception innerException, string message)
            : base(type, 55, innerException, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaException" /> class.
        /// </summary>
        /// <param name="type">The type which raise this exception.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">The arguments.</param>
        public DatabaseSchemaException(Type type, Exception innerException, string message, params object[] args)
            : base(type, 55, innerException, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaException" /> class.
        /// </summary>
        /// <param name="type">The type which raise this exception.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="message">The message that describes the error.</param>
        public DatabaseSchemaException(Type type, int eventId, string message)
            : base(type, eventId, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaException" /> class.
        /// </summary>
        /// <param name="type">The type which raise this exception.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">The arguments.</param>
        public DatabaseSchemaException(Type type, int eventId, string message, params object[] args) 
            : base(type, eventId, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaException" /> class.
        /// </summary>
        /// <param name="type">The type which raise this exception.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public DatabaseSchemaException(Type type, int eventId, Exception innerException, string message)
            : base(type, eventId, innerException, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaException" /> class.
        /// </summary>
        /// <param name="type">The type which raise this exception.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="args">The arguments.</param>
        public DatabaseSchemaException(Type type, int eventId, Exception innerException, string message, params object[] args)
            : base(type, eventId, innerException, message, args)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseSchemaException" /> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected DatabaseSchemaException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
        }
    }
}
