using System;

namespace ZalneZa.Common.Database.Exceptions
{
    using System.Runtime.Serialization;

    using ZalneZa.Common.Database.Internal;
    using ZalneZa.Common.Exceptions;

    /// <summary>
    /// The exception that is thrown if the connection to the communication partner got lost.
    /// </summary>
    /// <remarks>
    /// This exception is thrown for example if the user ejects the USB device that was used as storage medium.
    /// </remarks>
    [Serializable]
    public class ConnectionLostException : CommonException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionLostException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="innerException">The inner exception that explains why we lost the connection.</param>
        public ConnectionLostException(Type type, Exception innerException)
            : base(type, TraceEventType.ConnectionLost, innerException, "Connection already lost!")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionLostException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected ConnectionLostException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
