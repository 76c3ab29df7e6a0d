/*
 * Wraps a failure to load a database driver for one provider in a CommonException under the
 * FailedToLoadDatabaseDriver event id. The message is built from the provider's caption. The
 * provider travels through binary serialization under the key "Provider".
 */
namespace ZalneZa.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;
    using ZalneZa.Common.Database;

    [Serializable]
    public class DatabaseDriverNotFoundException : CommonException
    {
        public DatabaseDriverNotFoundException(Type type, ProviderType provider, Exception innerException)
            : base(type, (int)EventId.FailedToLoadDatabaseDriver, innerException, GetMessage(provider, innerException))
        {
            Provider = provider;
        }

        protected DatabaseDriverNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Provider is stored as its Int32 value. This key must match the one written in
            // GetObjectData.
            Provider = (ProviderType)info.GetInt32("Provider");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Provider is written before the base data. The deserialization constructor reads it
            // back by key, so order does not matter.
            info.AddValue("Provider", (int)Provider);
            base.GetObjectData(info, context);
        }

        public ProviderType Provider { get; set; }

        private static String GetMessage(ProviderType provider, Exception exception)
        {
            // For a BadImageFormatException the message also names the current process platform as
            // the one whose driver is missing. For example, a 64-bit process gives "x64".
            if (exception is BadImageFormatException)
            {
                var platform = Environment.Is64BitProcess ? "x64" : "x86";
                return String.Format("Failed to load database driver for '{0}'. Driver for {1} platform is not installed.", provider.Caption(), platform);
            }

            return String.Format("Failed to load database driver for '{0}'.", provider.Caption());
        }
    }    
}
