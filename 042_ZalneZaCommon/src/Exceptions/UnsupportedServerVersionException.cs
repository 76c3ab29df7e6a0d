namespace ZalneZa.Common.Exceptions {
    #region Namespaces

    using System;
    using System.Runtime.Serialization;

    using ZalneZa.Common.Database;

    #endregion

    /// <summary>
    /// The unsupported server version exception.
    /// </summary>
    [Serializable]
    public class UnsupportedServerVersionException : CommonException {
        #region Constructors and Destructors

        /// <summary>
        /// The unsupported server version exception.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="provider">
        /// The provider.
        /// </param>
        public UnsupportedServerVersionException(Type type, ProviderType provider)
            : base(type, "Server for {0} is unsupported. Minimum supported version of this server is {1}.", provider, CommonDatabase.GetMinimumSupportedServerVersion(provider)) {
        }

        /// <summary>
        /// The unsupported server version exception.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected UnsupportedServerVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion
    }
}
