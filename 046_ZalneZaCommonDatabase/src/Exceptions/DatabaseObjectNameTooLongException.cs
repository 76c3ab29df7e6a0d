using System.Runtime.Serialization;
namespace ZalneZa.Common.Database.Exceptions
{
    using System;

    using ZalneZa.Common.Database.Internal;
    using ZalneZa.Common.Exceptions;

    /// <summary>
    /// The exception that is thrown in case a database object name is exceeding the length of the supported length.
    /// </summary>
    [Serializable]
    public sealed class DatabaseObjectNameTooLongException : CommonException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseObjectNameTooLongException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="name">The actual database object (table, column) name.</param>
        /// <param name="providerType">The <see cref="ProviderType"/> of the database.</param>
        public DatabaseObjectNameTooLongException(Type type, string name, ProviderType providerType)
            : base(type, TraceEventType.DatabaseObjectNameTooLong, "The specified database object name '{0}' is too long for provider {1}. ", name, providerType)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseObjectNameTooLongException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        private DatabaseObjectNameTooLongException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
