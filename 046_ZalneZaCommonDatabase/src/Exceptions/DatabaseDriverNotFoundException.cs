using System;
using System.Runtime.Serialization;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Database.Exceptions
{
    /// <summary>
    /// This type of exception is throw when driver is not available.
    /// Not all database providers are available on all platforms and the exception is thrown when
    /// user trying to use database access factory.
    /// </summary>
    [Serializable]
    public class DatabaseDriverNotFoundException : CommonException
    {
        /// <summary>
        /// Uses error code 30. The message depends on the inner exception, so pass the load failure
        /// rather than null to get the platform hint.
        /// </summary>
        public DatabaseDriverNotFoundException(Type type, ProviderType provider, Exception innerException)
            : base(type, 30, innerException, GetMessage(provider, innerException))
        {
            Provider = provider;
        }

        protected DatabaseDriverNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Stored as an int, so the value round-trips as its numeric value rather than its
            // name.
            Provider = (ProviderType)info.GetInt32("Provider");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Provider", (int)Provider);
            base.GetObjectData(info, context);
        }

        public ProviderType Provider { get; set; }

        #region Private Methods

        private static string GetMessage(ProviderType provider, Exception exception)
        {
            // BadImageFormatException comes from loading a driver built for the other bitness, so
            // the message names the missing platform: x64 in a 64-bit process, x86 otherwise.
            if(exception is BadImageFormatException)
            {
                var platform = Environment.Is64BitProcess ? "x64" : "x86";
                return string.Format("Failed to load database driver for '{0}'. Driver for {1} platform is not installed.",
                    provider.Caption(), platform);
            }

            return string.Format("Failed to load database driver for '{0}'.", provider.Caption());
        }

        #endregion
    }
}
