/*
 * Exception for a database provider whose driver could not be loaded; it names the provider in its
 * message and keeps it in the Provider property.
 */
using System;
using System.Runtime.Serialization;

using ZalneZa.Common.Database;

namespace ZalneZa.Common.Exceptions
{
    [Serializable]
    public class DatabaseDriverNotFoundException : CommonException
    {
        public DatabaseDriverNotFoundException(Type type, ProviderType provider, Exception innerException)
            : base(type, 30, innerException, "Failed to load database driver for {0}.", provider)
        {
            Provider = provider;
        }

        protected DatabaseDriverNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Provider = (ProviderType)info.GetInt32("Provider");
        }

        public ProviderType Provider { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stored as an int under "Provider", the same key and type that the serialization
            // constructor reads back.
            info.AddValue("Provider", (int)Provider);
            base.GetObjectData(info, context);
        }
    }
}
