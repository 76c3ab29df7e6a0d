using System;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Exceptions
{
    using ZalneZa.Common.Exceptions;

    /// <summary>
    /// The exception that is thrown when a unsupported server version is used.
    /// </summary>
    [Serializable]
    public class UnsupportedServerVersionException : CommonException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedServerVersionException"/> class.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="version">The version.</param>
        /// <param name="provider">The provider.</param>
        public UnsupportedServerVersionException(Type type, Version version, ProviderType provider) : base(type, "Version of {0} ({1}) is not supported. Minimum supported version of this server is {2}.", provider.Caption(), version, CommonDatabase.GetMinimumSupportedServerVersion(provider)) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedServerVersionException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected UnsupportedServerVersionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
