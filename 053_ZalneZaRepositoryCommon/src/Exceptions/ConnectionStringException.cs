using System;
using System.Runtime.Serialization;

using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Provides information about an exception with a connection string.
    /// </summary>
    [Serializable]
    public class ConnectionStringException : RepositoryException
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ConnectionStringException"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="message">The error message.</param>
        /// <param name="parameters">The parameters for the error message.</param>
        public ConnectionStringException(Type type, string message, params object[] parameters)
            : base(type, (int)RepExceptionNumber.ConnectionStringException, message, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ConnectionStringException"/>.
        /// </summary>
        /// <param name="type">The component where this exception was throwing</param>
        /// <param name="inner">The inner exception.</param>
        /// <param name="message">The error message.</param>
        /// <param name="parameters">The parameters for the error message.</param>
        public ConnectionStringException(Type type, Exception inner, string message, params object[] parameters)
            : base(type, (int)RepExceptionNumber.ConnectionStringException, inner, message, parameters)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStringException"/> class. Used internally
        /// for deserialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        protected ConnectionStringException( SerializationInfo info, StreamingContext context ) :
            base( info, context )
        {
        }
    }
}
