namespace ZalneZa.Common.Exceptions {
    #region Namespaces

    using System;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// The service proxy exception.
    /// </summary>
    [Serializable]
    public class ServiceProxyException : CommonException {
        #region Constructors and Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        public ServiceProxyException(Type type, string message)
            : base(type, 60, message) {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        public ServiceProxyException(Type type, string message, params object[] args)
            : base(type, 60, message, args) {
        }

        /// <summary>
        /// The inner exception with message.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="inner">
        /// The inner.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        public ServiceProxyException(Type type, Exception inner, string message)
            : base(type, 60, inner, message) {
        }

        /// <summary>
        /// The inner exception with message and arguments.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="inner">
        /// The inner.
        /// </param>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        public ServiceProxyException(Type type, Exception inner, string message, params object[] args)
            : base(type, 60, inner, message, args) {
        }

        /// <summary>
        /// The service proxy exception.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        private ServiceProxyException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion
    }
}
