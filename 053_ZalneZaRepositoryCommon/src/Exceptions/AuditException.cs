using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Represents audit exception.
    /// </summary>
    [Serializable]
    public class AuditException : CommonException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="message">Exception message.</param>
        public AuditException(Type type, string message) : base(type, 300, message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="args">Arguments for the exception format.</param>
        /// <param name="message">Exception message.</param>
        public AuditException(Type type, string message, params object[] args) : base(type, 300, message, args) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditException"/> class.
        /// </summary>
        /// <param name="type">Type of the class that throws the exception.</param>
        /// <param name="inner">Inner exception.</param>
        /// <param name="message">Exception message.</param>
        public AuditException(Type type, Exception inner, string message) : base(type, 300, inner, message) { }

        #endregion

        #region Constructors for exception serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditException"/> class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        private AuditException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }
}
